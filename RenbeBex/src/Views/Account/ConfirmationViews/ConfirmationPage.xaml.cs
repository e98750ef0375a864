/*
 * Shows a confirmation view inside ContentPart that matches a content type string, then starts
 * sending the matching code and returns whether that send succeeded. For Email and Mobile it sets
 * the title bar, creates the view, puts an optional new value on that view's ConfirmDataVm and
 * asks the view model to send the code.
 */
using System.Threading.Tasks;
using RenbeBex.ViewModels.Account;
using RenbeBex.ViewModels.Registration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.Account.ConfirmationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        public ConfirmationPage()
        {
            InitializeComponent();
        }
        public async Task<bool> SetContentView(string contentType, RegistrationVm vm = null, string newValueToConfirm = "")
        {
            switch (contentType)
            {
                case "Email":
                    TitleBar.Title = Translate("Email verification");
                    this.ContentPart.Content = new _ConfirmEmail();
                    // The view model is read from the BindingContext of the view just created, so
                    // the view must set it before this line runs; if it is not a ConfirmDataVm,
                    // the method returns false.
                    var bindingContextVm = ContentPart.Content.BindingContext as ConfirmDataVm;
                    if (bindingContextVm != null && !string.IsNullOrEmpty(newValueToConfirm))
                        bindingContextVm.Email = newValueToConfirm;
                    // The && stops early, so SendEmailCode runs only when the view model exists.
                    return bindingContextVm != null && await bindingContextVm.SendEmailCode();
                case "Identity":
                    await IdentityConfirmationPage.ConfirmIdentity();
                    // Identity always returns false, even after ConfirmIdentity has completed.
                    return false;
                case "Mobile":
                    TitleBar.Title = Translate("Verify your mobile number");
                    this.ContentPart.Content = new _ConfirmMobile();
                    var confirmMobileVm = ContentPart.Content.BindingContext as ConfirmDataVm;
                    if (confirmMobileVm != null && !string.IsNullOrEmpty(newValueToConfirm))
                        confirmMobileVm.MobileNumber = newValueToConfirm;
                    return confirmMobileVm != null && await confirmMobileVm.SendSmsCode(null);
                default:
                    // Unknown types return true and leave the title and content as they were.
                    return true;
            }
        }
    }
}
