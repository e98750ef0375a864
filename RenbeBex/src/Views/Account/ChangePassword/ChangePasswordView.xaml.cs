/*
 * Code-behind for a XAML-compiled Xamarin.Forms page that adds no behavior beyond loading its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.ChangePassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordView : ContentPage
    {
        public ChangePasswordView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until
            // then.
            InitializeComponent();
        }
    }
}
