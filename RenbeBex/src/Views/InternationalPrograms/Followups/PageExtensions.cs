using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.InternationalPrograms.Followups
{
    /// <summary>The follow-up item pages tell the list to reload when they are closed.</summary>
    public static class PageExtensions
    {
        /// <summary>Runs the action once, when the page leaves the navigation stack (not when a page is pushed over it).</summary>
        public static void ActionWhenBack(this Page page, Func<Task> action)
        {
            EventHandler handler = null;
            handler = async (s, e) =>
            {
                if (page.Navigation.NavigationStack.Contains(page)) return;
                page.Disappearing -= handler;
                await action();
            };
            page.Disappearing += handler;
        }
    }
}
