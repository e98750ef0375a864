/*
 * Sets up a Taarrof landing panel that, once its binding context is set, checks the shared Taarrof
 * user's nominator record. The result decides whether the Qiyas result button is shown and also
 * sets the shared teacher-nomination flag. With no user set, it pops the current page instead. Its
 * buttons open Taarrof registration or push the Qiyas request page.
 */
using System;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services;
using RenbeBex.Services.General;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.Qiyas;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaarrofLandingView : StackLayout
    {
        public TaarrofLandingView()
        {
            InitializeComponent();
            // The handler is attached before the assignment below, so setting the binding context
            // in the constructor runs the nominator check right away.
            BindingContextChanged += TaarrofLandingView_BindingContextChanged;
            BindingContext = "New";
        }

        private async void TaarrofLandingView_BindingContextChanged(object sender, EventArgs e)
        {
            await ServiceCaller.CallServiceFunction(async () =>
             {
                 UserService userService = new UserService();
                 if (Services.SharedStatuses.Taarrof.TaarrofUser != null)
                 {
                     // The button shows only when the nominator response check returns false.
                     bool showQiyasResultButton = !await SharedCommands.CheckApiResponse<NominatorData>(await userService.GetNominatorByUserId(Services.SharedStatuses.Taarrof.TaarrofUser.ID));
                     // The shared flag is always the opposite of the button's visibility.
                     Services.SharedStatuses.Taarrof.IsTeacherNomination = !showQiyasResultButton;
                     OpenQiyasResultButton.IsVisible = showQiyasResultButton;
                     return 0;
                 }
                 else
                     await Services.SharedStatuses.NavigationService.PopAsync();
                 return 0;
             }, true, TranslateExtension.Translate("Login to the service"));
        }

        private void OpenTaarrofRegistration(object sender, EventArgs e)
        {
            SharedCommands.OpenServiceCommand(ServiceType.TaarrofService).Execute(null);
        }

        private async void OpenQiyasResultPage(object sender, EventArgs e)
        {
            await Services.SharedStatuses.NavigationService.PushAsync(new QiyasRequstPage());
        }
    }
}
