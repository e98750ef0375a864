/*
 * Code-behind for a stack layout whose content is defined in build-time compiled XAML.
 */
using RenbeBex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.RecoverAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ResetPassword : StackLayout
    {
        public _ResetPassword()
        {
            // Builds the child views declared in the paired XAML; without it the layout stays
            // empty.
            InitializeComponent();
        }
    }
}
