using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Common;
using RenbeBex.Services;
using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    public static class UiHelper
    {
        public static Color Red { get; } = Color.FromHex("#dc3545");
        public static Color Green { get; } = Color.FromHex("#28a745");
        public static Color Orange { get; } = Color.FromHex("#fd7e14");

        /// <summary>
        /// Shows the page in place of the top page(s) of the stack: the page is pushed and the
        /// count pages below it are taken out, so Back does not return to them.
        /// </summary>
        public static async Task ReplaceTopPage(INavigation navigation, Page page, int count = 1)
        {
            var before = navigation.NavigationStack.ToList();
            await navigation.PushAsync(page);
            foreach (var old in before.Skip(Math.Max(0, before.Count - count)).Reverse())
                navigation.RemovePage(old);
        }

        /// <summary>Makes the page the root of a new navigation stack, the app's main page.</summary>
        public static Task SetMainPage(INavigation navigation, Page page)
        {
            var main = new NavigationPage(page);
            Application.Current.MainPage = main;
            SharedStatuses.NavigationService = main.Navigation;
            return Task.CompletedTask;
        }

        /// <summary>Runs the setter from start to end over the duration (ms); ends when the animation does.</summary>
        public static Task<bool> AnimateProperty(VisualElement element, double start, double end, Action<double> setter,
            uint duration = 250, Action<double, bool> finished = null)
        {
            var done = new TaskCompletionSource<bool>();
            new Animation(setter, start, end).Commit(element, Guid.NewGuid().ToString(), 16, duration, Easing.Linear,
                (v, cancelled) =>
                {
                    finished?.Invoke(v, cancelled);
                    done.TrySetResult(cancelled);
                });
            return done.Task;
        }

        /// <summary>
        /// Shows the view in the container in place of its current view, sliding it in from the
        /// side of the new index (a higher index comes from the end of the line).
        /// </summary>
        public static async Task ChangeView(Layout<View> container, View view, int index = 0, int selectedIndex = 0)
        {
            var old = container.Children.FirstOrDefault();
            var direction = index >= selectedIndex ? 1 : -1;
            view.TranslationX = AppSettings.FlowDirectionSign * direction * AppSettings.ScreenWidth;
            container.Children.Add(view);
            if (old != null)
                _ = old.TranslateTo(-AppSettings.FlowDirectionSign * direction * AppSettings.ScreenWidth, 0, 250);
            await view.TranslateTo(0, 0, 250);
            if (old != null)
                container.Children.Remove(old);
        }
    }
}
