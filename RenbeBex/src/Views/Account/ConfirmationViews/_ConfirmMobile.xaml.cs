/*
 * Code-behind for a StackLayout whose XAML is compiled at build time; its constructor only loads
 * that markup.
 */
using FFImageLoading.Transformations;
using RenbeBex.CustomRender;
using RenbeBex.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.ConfirmationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ConfirmMobile : StackLayout
    {
        public _ConfirmMobile()
        {
            // Builds the child views declared in the XAML.
            InitializeComponent();

        }
    }
}
