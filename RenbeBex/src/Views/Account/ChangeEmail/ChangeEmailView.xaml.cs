/*
 * Backs a Xamarin.Forms page whose XAML is compiled at build time.
 */
namespace RenbeBex.Views.Account.ChangeEmail {
    using global::Xamarin.Forms;

    using global::Xamarin.Forms.Xaml;

    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ChangeEmailView : global::Xamarin.Forms.ContentPage {
        
        public ChangeEmailView() {
            // Creates the XAML-declared controls; named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
