using RenbeBex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.LoginView
{
    /// <summary>The sign-in form that LoginPage shows once the authentication header is set; LoginVm binds it.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPageContent
    {
        public LoginPageContent()
        {
            InitializeComponent();
            // Back is offered only when the login page was pushed over another page (menu "Sign in").
            BackButton.IsVisible = SharedStatuses.NavigationService?.NavigationStack.Count > 1;
            BackButton.TappedCommand = new Command(async () => await SharedStatuses.NavigationService.PopAsync());
        }
    }
}
