/*
 * Builds the Xamarin.Forms application and keeps its root page and live connection in step with
 * network state, sign-in state and app lifecycle. The constructor loads settings, creates the
 * local database helper and alert popup, and then chooses a first page from network access, the
 * first-use flag and the stored user name. Connectivity events swap in a no-internet page and
 * rerun that choice when access returns. OnStart and OnResume run a five-second timer that creates
 * and starts the shared SignalR client once a user is known. OnResume also asks a version service
 * whether the app is current and may swap in an update page. Static helpers close popups and send
 * analytics events tagged with the ID held in CurrentAppUser.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.SignalR;
using RenbeBex.Views.Home;
using RenbeBex.Views.Intro;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Service;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using RenbeBex.LocalDB;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Qiyas;
using RenbeBex.Views.WebViews;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using User = RenbeBex.Services.General.Contracts.User;

namespace RenbeBex
{
    public partial class App : Application
    {
        /// <summary>
        /// Shared by the whole app and null until InitiateSignalR or the UpdateSignalRClient timer
        /// creates it, which is why OnSleep and OnResume test for null first.
        /// </summary>
        public static SignalRClient CurrentSignalRClient;
        /// <summary>
        /// Assigned once in the constructor, after settings are loaded.
        /// </summary>
        public static LocalDBHelper CurrentDb;
        public static QiyasAnnounceViewModel CurrentQyiasDegreeModel { get; set; }

        private readonly UserService _userService;

        public App()
        {
            // Used by LoadCurrentUser to log in with the stored credentials.
            _userService = new UserService();
            InitializeComponent();
            try
            {
                // Any exception from setting the culture is swallowed, so startup continues with
                // the platform default.
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            }
            catch (Exception)
            {
                // ignored
            }
            // Must run before SetStartupPage, which reads UserName, SecretUserName and IsFirstUse
            // from AppSettings.
            AppSettings.LoadAppVariables();
            CurrentDb = new LocalDBHelper();
            AppSettings.AlertPopup = new AlertPopup();
            SetStartupPage();
            // Subscribed after MainPage is set, so the handler's check of the current root page
            // always has a page to inspect.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private void SetStartupPage()
        {
            NavigationPage startupPage;
            // Constrained internet counts as offline, the same as no access at all.
            bool isOffline = Connectivity.NetworkAccess == NetworkAccess.None ||
                             Connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet;
            bool isLoggedIn = !string.IsNullOrWhiteSpace(AppSettings.UserName);
            bool isLoggedInAsSecret = !string.IsNullOrWhiteSpace(AppSettings.SecretUserName);
            // Checks run in priority order: offline beats first use, and first use beats sign-in.
            // For example, a first launch with no network shows NoInternetPage and skips the
            // intro.
            if (isOffline)
                startupPage = new NavigationPage(new NoInternetPage());
            else if (AppSettings.IsFirstUse)
            {
                startupPage = new NavigationPage(new OneTimeIntro());
                // CurrentVersionDate is only set on the intro path.
                AppConstants.CurrentVersionDate = DateTime.Today;
            }
            else
            {
                // Signed in means a non-blank stored user name, which leads to the home page with
                // black bar text. Whether or not a secret user name is stored, every other case
                // lands on LoginPage.
                if (isLoggedIn)
                    startupPage = new NavigationPage(new HomePage())
                    {
                        BarTextColor = Color.Black
                    };
                else if (isLoggedInAsSecret)
                    startupPage = new NavigationPage(new LoginPage());
                else
                    startupPage = new NavigationPage(new LoginPage());
            }


            MainPage = startupPage;
            // Keeps SharedStatuses.NavigationService on the new root. The Popped hook makes every
            // page popped from this root get published.
            SharedStatuses.NavigationService = startupPage?.Navigation;
            ((NavigationPage)MainPage).Popped += Page_Popped;
        }
        private void Page_Popped(object sender, NavigationEventArgs e)
        {
            // Publishes a tuple of the popped page and the "PagePopped" tag on the default hub, so
            // subscribers can match on the tag.
            PubSub.Hub.Default.Publish((e.Page, "PagePopped"));
        }
        private async Task SetTestPage()
        {
            try
            {
                SharedStatuses.Ibda.IbdaUser = new User()
                {
                    ID = 1354525
                };
                await LoadCurrentUser();
                MainPage = new NavigationPage(new TestPage());
                SharedStatuses.NavigationService = MainPage?.Navigation;
                ((NavigationPage)MainPage).Popped += Page_Popped;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// When access drops, the root is replaced outright. When access returns, only a
        /// no-internet root is replaced, by rerunning SetStartupPage. For example, offline shows
        /// NoInternetPage, and coming back online with a stored user name shows HomePage, while any
        /// other page is left alone.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.None ||
                Connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet)
            {
                MainPage = new NavigationPage(new NoInternetPage());
            }
            else if (MainPage is NavigationPage && ((NavigationPage)MainPage).CurrentPage is NoInternetPage)
            {
                SetStartupPage();
            }
        }
        protected override void OnStart()
        {
            // Starts the polling timer that brings the SignalR client up once a user exists.
            UpdateSignalRClient();
        }
        protected override void OnSleep()
        {
            if (CurrentSignalRClient != null)
            {
                // Only the connection is closed; the client object stays so OnResume can restart
                // it.
                CurrentSignalRClient.CloseConnection();
            }
        }
        protected override void OnResume()
        {
            if (CurrentSignalRClient != null)
            {
                CurrentSignalRClient.Start();
            }
            // Each resume starts another timer, which stops on its first tick that finds the
            // client connected or connecting.
            UpdateSignalRClient();
            // Runs on the main thread because the code below reassigns MainPage.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    AppVersionClient appVersionClient = new AppVersionClient();
                    // Every platform that is not iOS is reported as android.
                    string deviceOS = Device.RuntimePlatform == "iOS" ? "ios" : "android";
                    string appCode = Device.RuntimePlatform == "iOS" ?
                        AppConstants.IOSAppNumber : AppConstants.AndroidAppNumber;

                    ApiResultG<bool> versionDataResponse =
                        await appVersionClient.GetVersionInfoByOSAsync(deviceOS, appCode);

                    // A null ResultCode short-circuits, so CheckApiResponse is only called on a
                    // response that carries a code. The pipe-separated string lists the codes
                    // passed to it.
                    bool success = versionDataResponse.ResultCode != null && await SharedCommands.CheckApiResponse(
                        versionDataResponse,
                        "OPP00|RES00|RES-1|RES02");

                    if (success)
                    {
                        // A false result means the installed version is not accepted, and a bare
                        // UpdatePage replaces the whole root. A true result only restores the home
                        // page when the update page is currently showing; any other page is left
                        // as it is.
                        if (!versionDataResponse.ResultObject)
                        {
                            MainPage = new UpdatePage();
                            SharedStatuses.NavigationService = MainPage?.Navigation;
                        }
                        else
                        {
                            if (MainPage.GetType() == typeof(UpdatePage))
                            {
                                MainPage = new NavigationPage(new HomePage());
                                SharedStatuses.NavigationService = MainPage?.Navigation;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are reported to App Center and not rethrown, so a failed version
                    // check leaves the current page in place.
                    Crashes.TrackError(ex);
                }
            });
        }
        /// <summary>
        /// On an accepted login, the user is stored both in SharedStatuses and as Ibda.IbdaUser. A
        /// non-null IbdaUser is what lets the UpdateSignalRClient timer create the SignalR client.
        /// </summary>
        public async Task LoadCurrentUser()
        {
            ApiResultG<User> loginResponse = await _userService.Login(AppSettings.UserName, AppSettings.Password);

            if (await SharedCommands.CheckApiResponse(loginResponse, "RES01", null,
                "Can’t log in currently.".Translate(), true, true, "Sign in".Translate(), null))
            {
                SharedStatuses.AddStatus(SharedStatuses.Keys.UserData, loginResponse.ResultObject);
                SharedStatuses.Ibda.IbdaUser = loginResponse.ResultObject;
            }
        }

        public void InitiateSignalR()
        {
            // Replaces any existing client without closing it, then starts the timer that connects
            // it.
            CurrentSignalRClient = new SignalRClient();
            CurrentSignalRClient.OnMessageReceived += SignalRClient_OnMessageReceived;
            UpdateSignalRClient();
        }
        public void UpdateSignalRClient()
        {
            // Device.StartTimer repeats while the callback returns true. Trace: with no user and
            // no client it keeps polling. Once a user exists, a client is created and started on
            // the same tick, and the timer continues. On the next tick it finds the client
            // connected or connecting and returns false, which stops the timer.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                if (CurrentSignalRClient == null && SharedStatuses.Ibda.IbdaUser != null)
                {
                    CurrentSignalRClient = new SignalRClient();
                    CurrentSignalRClient.OnMessageReceived += SignalRClient_OnMessageReceived;
                }
                if (CurrentSignalRClient == null)
                {
                    return true;
                }
                if (!CurrentSignalRClient.IsConnectedOrConnecting)
                {
                    CurrentSignalRClient.Start();
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Marks local data for reload and shows the raw message text in an alert, on the main
        /// thread because the handler may be raised off it.
        /// </summary>
        private void SignalRClient_OnMessageReceived(string message)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                AppSettings.IsReloadLocalInfoRequired = true;
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(message);
            });
        }
        /// <summary>
        /// Pops only the top popup, and only when the stack is non-empty. Exceptions are swallowed
        /// so callers never fail here.
        /// </summary>
        public static async Task ClosePopupAsync()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack != null && PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        /// <summary>
        /// Same guard as ClosePopupAsync, but it empties the whole popup stack.
        /// </summary>
        public static async Task CloseAllPopupAsync()
        {

            try
            {
                if (PopupNavigation.Instance.PopupStack != null && PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAllAsync();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// UserId comes from CurrentAppUser.ID, which reads 0 until something sets it. The Details
        /// key is added only for a non-empty details string. Any failure is swallowed, so logging
        /// never throws into the caller.
        /// </summary>
        public static void LogEvent(string eventText, string details = "")
        {
            try
            {
                if (string.IsNullOrEmpty(details))
                {
                    Analytics.TrackEvent(eventText,
                        new Dictionary<string, string>
                        {
                            { "UserId" , CurrentAppUser.ID.ToString() }
                        }
                        );
                }
                else
                {
                    Analytics.TrackEvent(eventText,
                    new Dictionary<string, string>
                    {
                        { "UserId" , CurrentAppUser.ID.ToString() },
                        { "Details", details
                        }
                    }
                    );
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
    /// <summary>
    /// Fixed analytics event names, grouped by flow. They are public static fields that are not
    /// readonly, so any code can reassign them.
    /// </summary>
    public static class LoginEventsNames
    {
        public static string IbdaOpened = "Ibda - User Open Registeration";
        public static string IbdaSuccess = "Ibda - User Registered using Mobile App";
        public static string IbdaFailed = "Ibda - User NOT Registered";
        public static string IbdaSurveyFailed = "Ibda - SURVEY NOT SENT";
        public static string IbdaSaveProject = "Ibda - User Saved Project";
        public static string IbdaSendProject = "Ibda - User Sent Project For Arbitration";

        public static string MawhoobOpened = "Mawhoob - User Open Exams using Mobile App";
        public static string MawhoobSuccess = "Mawhoob - User Registered using Mobile App";
        public static string MawhoobFailed = "Mawhoob - User NOT Registered";
        public static string MawhoobSurveyFailed = "Mawhoob - SURVEY NOT SENT";

        public static string TamayozOpened = "Tamayoz - User Open Exams using Mobile App";
        public static string TamayozSuccess = "Tamayoz - User Registered using Mobile App";
        public static string TamayozFailed = "Tamayoz - User NOT Registered";
        public static string TamayozSurveyFailed = "Tamayoz - SURVEY NOT SENT";

        public static string TrainingSuccess = "Training - User Registered using Mobile App";
        public static string TrainingFailed = "Training - User NOT Registered";
        public static string YassirIssue = "Talvavia Issue";

        public static string ConfirmationPageConfirm = "Data Confirmation Page - User Confirmed";
        public static string ConfirmationPageEdit = "Data Confirmation Page - User Edit";
        public static string ConfirmationPageEditSaved = "Data Confirmation Page - User Edit Saved Successfully";
        public static string ConfirmationPageEditError = "Data Confirmation Page - User Edit Failed";

        public static string BebrasOpened = "Bebras - User Open Exams using Mobile App";
        public static string BebrasSuccess = "Bebras - User Registered using Mobile App";
        public static string BebrasFailed = "Bebras - User NOT Registered";
        public static string BebrasSurveyFailed = "Bebras - SURVEY NOT SENT";
    }
    /// <summary>
    /// Static holder for the signed-in user. LogEvent reads ID from here. MawhoobConditionsAccepted
    /// starts as true and CurrentMawhoobExam starts at 0.
    /// </summary>
    public static class CurrentAppUser
    {
        public static long ID { get; set; }
        public static string NationalID { get; set; }
        public static bool IsSaudi { get; set; }
        public static bool MawhoobConditionsAccepted { get; set; } = true;
        public static int CurrentMawhoobExam { get; set; } = 0;
    }
}
