using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.Account.ConfirmationViews
{
    public static class PageExtensions
    {
        /// <summary>Completes the source with false when the page leaves the navigation stack (back)
        /// before anything else completed it.</summary>
        public static void CancelWhenBack(this Page page, TaskCompletionSource<bool> source)
        {
            page.Disappearing += (s, e) =>
            {
                if (!page.Navigation.NavigationStack.Contains(page) && !page.Navigation.ModalStack.Contains(page))
                    source.TrySetResult(false);
            };
        }
    }
}
