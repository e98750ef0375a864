// Stand-in for Rg.Plugins.Popup's navigation: a real stack of open popups; pushing sends Appearing, removing Disappearing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation : IPopupNavigation
    {
        public static IPopupNavigation Instance { get; set; } = new PopupNavigation();

        private readonly List<PopupPage> _stack = new List<PopupPage>();

        /// <summary>Open popups, the top one last.</summary>
        public IReadOnlyList<PopupPage> PopupStack { get { lock (_stack) return _stack.ToList(); } }

        // Failures come back in the task, as from an awaited call.
        private static Task Run(Action action)
        {
            try { action(); return Task.CompletedTask; }
            catch (Exception e) { return Task.FromException(e); }
        }

        /// <summary>
        /// animate is ignored here, whereas Rg.Plugins.Popup animates the popup in and out when it
        /// is true.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true) => Run(() =>
        {
            lock (_stack)
            {
                if (_stack.Contains(page)) throw new InvalidOperationException("The page has been pushed already.");
                _stack.Add(page);
            }
            if (page.Parent == null) page.Parent = Application.Current;
            page.SendAppearing();
        });

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (_stack) top = _stack.LastOrDefault();
            return top == null ? Task.FromException(new InvalidOperationException("No page in the popup stack.")) : RemovePageAsync(top, animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in PopupStack.Reverse())
                await RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true) => Run(() =>
        {
            lock (_stack)
                if (!_stack.Remove(page)) throw new InvalidOperationException("The page is not in the popup stack.");
            page.SendDisappearing();
            if (page.Parent == Application.Current) page.Parent = null;
        });
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);
        public static Task PopPopupAsync(this INavigation navigation, bool animate = true) => PopupNavigation.Instance.PopAsync(animate);
        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true) => PopupNavigation.Instance.PopAllAsync(animate);
    }
}
