/*
 * Hosts the app's start screen. The constructor assigns a string binding context, which raises the
 * handler that sets the authentication header, swaps the loading indicator for the tab container,
 * opens the home tab and, when a user name is cached but no user is loaded, signs in with the
 * cached credentials. Each time the page appears it asks the version service whether this build is
 * current and shows the update page when the answer is false. Login stores the returned user in
 * the shared status and current-user fields, then either sends an unverified iOS user back to the
 * login page or runs identity confirmation. A failed login clears the stored password.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Views.Account.ConfirmationViews;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Service;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        private readonly UserService _userService = new UserService();
        public HomePage()
        {
            try
            {
                InitializeComponent();
                // The handler is attached before the assignment so that the assignment raises it;
                // the handler only checks that the context is a string.
                BindingContextChanged += HomePage_BindingContextChanged;
                BindingContext = "Changed";
            }
            catch (System.Exception ex)
            {
                // The exception is logged and then rethrown, so construction still fails.
                System.Console.WriteLine(ex);
                throw;
            }
        }

        protected override async void OnAppearing()
        {
            try
            {
                AppVersionClient client = new AppVersionClient();
                // Any platform other than iOS is treated as android.
                string os = Device.RuntimePlatform == "iOS" ? "ios" : "android";
                string appNumber = Device.RuntimePlatform == "iOS" ? AppConstants.IOSAppNumber : AppConstants.AndroidAppNumber;
                ApiResultG<bool> versionDataResponse = await client.GetVersionInfoByOSAsync(os, appNumber);
                // The update page replaces everything only when a result code exists, the response
                // passes the check, and the result is false.
                if (versionDataResponse.ResultCode != null && await SharedCommands.CheckApiResponse
                    (versionDataResponse, "OPP00|RES00|RES-1|RES02", null, null, true, true, null, null) && !versionDataResponse.ResultObject)
                {
                    Application.Current.MainPage = new UpdatePage();
                    // Later navigation goes through the new main page's stack.
                    SharedStatuses.NavigationService = Application.Current.MainPage.Navigation;
                }
            }
            catch (System.Exception ex)
            {
                // Errors are reported and then dropped, so base.OnAppearing still runs.
                Crashes.TrackError(ex);
            }

            base.OnAppearing();
        }

        private async void HomePage_BindingContextChanged(object sender, System.EventArgs e)
        {
            // If the header can't be set, the page keeps its current content.
            if (!await SharedStatuses.SetAuthenticationHeader())
                return;

            // Show Tabs Container if the BindingContext has changed
            if (BindingContext is string && Content is ActivityIndicator)
            {
                // Content is replaced below, so the check above lets this swap happen only while
                // the activity indicator is still shown.
                var tabsContainer = new _TabsContainer();

                await Task.Delay(150);

                Content = tabsContainer;

                await Task.Delay(70);

                // Change to Home Tab by default
                if (SharedStatuses.TabsContainer != null)
                    await SharedStatuses.TabsContainer?.ChangeCurrentTabTo(new HomeTab { FlowDirection = AppSettings.FlowDirection }, (int)Enums.Tabs.Home);

                // The cached sign-in is skipped once a user is loaded, so a login that has already
                // run is not repeated.
                if (AppSettings.UserName != null && SharedStatuses.Ibda.IbdaUser == null)
                    await Login();
            }
        }

        /// <summary>
        /// Sign in from Cache
        /// </summary>
        public async Task Login()
        {
            // After a failed attempt below clears the password, this call gets a null password
            // while the user name stays.
            var loginResponse = await _userService.Login(AppSettings.UserName, AppSettings.Password);
            // This page is only used on the unverified iOS path.
            var LoginPage = new LoginPage();

            // The RES01 status is not treated as a validation failure; on failure the translated
            // error message is shown.
            if (await SharedCommands.CheckApiResponse
           (loginResponse,
           ignoredValidationStatuses: "RES01",
           errorMessage: TranslateExtension.Translate("Can’t log in currently."), showErrorMessage: true,
           serviceDisplayName: TranslateExtension.Translate("Sign in")))
            {
                SharedStatuses.AddStatus(SharedStatuses.Keys.UserData, loginResponse.ResultObject);
                SharedStatuses.Taarrof.TaarrofUser = loginResponse.ResultObject;
                SharedStatuses.Taarrof.OldTaarrofRegistration = null;
                SharedStatuses.Ibda.IbdaUser = loginResponse.ResultObject;
                CurrentAppUser.ID = loginResponse.ResultObject.ID;
                CurrentAppUser.NationalID = loginResponse.ResultObject.IdNumber;
                // IsSaudi is true only when VerificationType equals 2; a value of 1, for example,
                // gives false.
                CurrentAppUser.IsSaudi = loginResponse.ResultObject.VerificationType == 2;

                (App.Current as App).InitiateSignalR();

                // Android users, and iOS users whose identity is confirmed, go on to identity
                // confirmation.
                if (Device.RuntimePlatform == Device.iOS && !loginResponse.ResultObject.IsIdentityConfirmed)
                {
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("The current user’s identity isn’t verified. Please verify your identity."),
                                                             TranslateExtension.Translate("Verify Identity"),
                                                             TranslateExtension.Translate("OK"));

                    // This replaces the top page instead of pushing a new one.
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, LoginPage);
                }
                else
                {
                    await IdentityConfirmationPage.ConfirmIdentity();
                }
            }
            else
            {
                // Clearing the password keeps a rejected password from being sent again on the
                // next cached sign-in.
                AppSettings.Password = null;

                await UiHelper.SetMainPage(SharedStatuses.NavigationService, new LoginPage());
            }
        }

        #region Override OnBackButtonPressed

        protected override bool OnBackButtonPressed()
        {
            // The open menu is closed first. The profile container steps back next, but only when
            // it holds more than one view.
            if (SharedStatuses.TabsContainer != null && SharedStatuses.TabsContainer.IsMenuShown)
            {
                SharedStatuses.TabsContainer.HideMenuAction();
                return true;
            }
            else if (SharedStatuses.CompleteProfileTabsContainer != null && SharedStatuses.CompleteProfileTabsContainer.StackUiViewsCount > 1)
            {
                SharedStatuses.CompleteProfileTabsContainer.GoBackCommand.Execute(null);
                return true;
            }
            else
            {
                // If nothing was closed, the content is blanked before the default back handling
                // runs.
                Content = new Frame { BackgroundColor = Color.White };
            }
            return base.OnBackButtonPressed();
        }

        #endregion
    }
}
