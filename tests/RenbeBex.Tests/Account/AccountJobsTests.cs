// The account part's jobs from the app's start on the host's Screen and the backend stand-in.
// User 1 is data/Users.json's student; 100 (identity not verified) and 101 (identity request pending) are in data/Users.account.json.
using System.Linq;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Common;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.Account;
using RenbeBex.ViewModels.Home;
using RenbeBex.ViewModels.Login;
using RenbeBex.Views.Account.BankData;
using RenbeBex.Views.Account.ChangeEmail;
using RenbeBex.Views.Account.ConfirmationViews;
using RenbeBex.Views.Account.EditUserData;
using RenbeBex.Views.Home;
using RenbeBex.Views.Intro;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews.Payment;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Account
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it. The app state these
    /// tests use is static (AppSettings, SharedStatuses, Stand), so whatever one test leaves open
    /// would still be there in the next.
    /// </summary>
    public class AccountJobsTests : System.IDisposable
    {
        // What a job leaves open (a dialog, a popup) is closed, so no handler of this test runs on into the next.
        public void Dispose() => CloseWhatIsLeftOpen();
        void CloseWhatIsLeftOpen()
        {
            // This runs at most five rounds, so a dialog or popup that keeps coming back cannot
            // hold the test. Each round answers the newest dialog with its first button; if there
            // is no dialog, it pops the top popup and settles.
            for (int i = 0; i < 5 && S != null && (Stand.Dialogs().Any() || Stand.Popups().Any()); i++)
                if (Stand.Dialogs().LastOrDefault() is Dialog d) S.Answer(d.Buttons.FirstOrDefault() ?? ""); else { Stand.PopPopup(); S.Settle(); }
            S?.Settle();
        }
        /// <summary>
        /// S stays null until a test starts a screen, which is why the cleanup checks it.
        /// </summary>
        Screen S;
        PortalBackend B => S.Backend;
        /// <summary>
        /// This looks up user 1's row again on every use, so an assert sees what the backend calls
        /// wrote after that point.
        /// </summary>
        JObject Me => B.Store.Find("Users", "ID", 1);
        /// <summary>
        /// This is the failure message for the asserts: the rendered screen, then the open dialogs,
        /// then the last six backend calls.
        /// </summary>
        string Shown => S.Render() + string.Join("\n", Stand.Dialogs()) + "\n" + string.Join("\n", B.Calls.TakeLast(6));

        Screen AtLogin()
        {
            // Storage is cleared and the first-use flag turned off before the start, so the app
            // skips the intro and finds no saved credentials to sign in with. The assert below
            // checks that it opens on the login page.
            Stand.ClearStorage();
            AppSettings.IsFirstUse = false;
            S = Screen.Start(keepStorage: true);
            Assert.True(S.Page is LoginPage, Shown);
            return S;
        }

        void SignIn(string user, string password)
        {
            S.Type("ID number or email", user);
            S.Type("Password", password);
            S.Tap("Sign in");
        }

        /// <summary>
        /// SharedStatuses.NavigationService is pointed at this screen's navigation, so app code
        /// that navigates through it moves this screen.
        /// </summary>
        Screen Home() { S = AppFixture.SignedIn(); SharedStatuses.NavigationService = S.App.MainPage.Navigation; return S; }

        // The numbers the screen gives the shown elements whose line holds the text.
        System.Collections.Generic.List<string> Numbers(string text) =>
            System.Text.RegularExpressions.Regex.Matches(S.Render(), @"\[(\d+)\][^\n]*" + System.Text.RegularExpressions.Regex.Escape(text)).Select(m => m.Groups[1].Value).ToList();

        void MyAccount(string button) { S.Tap("My Account"); S.Tap(button); }

        [Fact]
        public void FirstRunShowsTheIntroThenTheLoginPage()
        {
            S = Screen.Start();
            Assert.IsType<OneTimeIntro>(S.Page);
            S.Tap("Skip");
            Assert.IsType<LoginPage>(S.Page);
            // Skip ends the intro for good, because the first-use flag is left off.
            Assert.False(AppSettings.IsFirstUse);
        }

        [Fact]
        public void SignInOpensHomeAndTheNextStartSignsInFromTheSavedCredentials()
        {
            AtLogin();
            SignIn(AppFixture.SeedUser, AppFixture.SeedPassword);
            Assert.IsType<HomePage>(S.Page);
            Assert.Equal(AppFixture.SeedUser, AppSettings.UserName);

            // The in-memory user is cleared before the second start, so reaching home proves the
            // sign-in came from the saved credentials.
            SharedStatuses.Ibda.IbdaUser = null;
            S = Screen.Start(keepStorage: true);
            Assert.IsType<HomePage>(S.Page);
            Assert.Equal(1, SharedStatuses.Ibda.IbdaUser.ID);
        }

        [Fact] // a wrong password keeps the login page and saves nothing
        public void AWrongPasswordIsRefused()
        {
            AtLogin();
            SignIn(AppFixture.SeedUser, "wrong");
            // This dismisses the refusal dialog.
            S.Answer("OK");
            Assert.IsType<LoginPage>(S.Page);
            Assert.Null(AppSettings.UserName);
        }

        [Fact] // a user whose identity is not verified verifies it after sign-in, then reaches home
        public void ConfirmTheIdentityAfterSignIn()
        {
            AtLogin();
            SignIn("unverified@portal.example", AppFixture.SeedPassword);
            // This picks item 0 of the first list on the screen; the Gulf-citizen test picks item
            // 3 of the same list.
            S.Item(Numbers("list (")[0], 0);
            foreach (var (field, text) in new[] { ("First Name", "محمد"), ("Second name", "عبدالله"), ("Third name", "سعد"), ("Fourth name", "القحطاني"),
                         ("English First Name", "Mohammed"), ("English Second Name", "Abdullah"), ("English Third Name", "Saad"), ("English Fourth Name", "Alqahtani"),
                         ("ID/Residence Number", "1100000100") })
                S.Type(field, text);
            S.Tap("Residence City");
            S.Item(Numbers("list (")[0], 0);
            S.Tap("Verification");
            S.Answer("OK");
            Assert.Equal(2, (int)B.Store.Find("Users", "ID", 100)["VerificationType"]);
            Assert.True(S.Page is HomePage, Shown);
        }

        [Fact] // a Gulf citizen's request goes with his birth date and the Gulf nationality he picks, then he reaches home
        public void SendAGulfCitizensIdentityRequest()
        {
            AtLogin();
            SignIn("unverified@portal.example", AppFixture.SeedPassword);
            S.Item(Numbers("list (")[0], 3);
            foreach (var (field, text) in new[] { ("First Name", "محمد"), ("Second name", "عبدالله"), ("Third name", "سعد"), ("Fourth name", "القحطاني"),
                         ("English First Name", "Mohammed"), ("English Second Name", "Abdullah"), ("English Third Name", "Saad"), ("English Last Name", "Alqahtani") })
                S.Type(field, text);
            S.Tap("Nationality");
            S.Item(Numbers("list (")[0], 0);
            S.Type(Numbers("entry \"\"")[0], "784123456");
            S.Type(Numbers("entry \"\"")[1], "https://files.example/id.png");
            S.Type(Numbers("date:")[0], "2030-01-01");
            S.Tap("Verification");
            S.Answer("OK");
            // Single fails unless exactly one request row exists for registration 100.
            var request = B.Store.Table("RegistrationIdentityVerificationRequests").Single(r => (long)r["RegistrationID"] == 100);
            // The nationality picked as item 0 of the list is stored together with its Arabic
            // name.
            Assert.Equal("إماراتي", (string)request["Nationality"]["ArabicName"]);
            Assert.True(S.Page is HomePage, Shown);
        }

        [Fact] // an identity request still pending sends the user back to the login page
        public void APendingIdentityRequestSignsTheUserOut()
        {
            AtLogin();
            SignIn("pending@portal.example", AppFixture.SeedPassword);
            // This answers the dialog about the pending request, after which the app signs the
            // user out.
            S.Answer("OK");
            Assert.IsType<LoginPage>(S.Page);
            Assert.Null(AppSettings.UserName);
        }

        [Fact] // identity number, data, e-mail code, SMS code, identity check; then the new account signs in
        public void CreateAnAccount()
        {
            AtLogin();
            S.Tap("Create a new account");
            S.Type("Civil Registration/ Residency No.", "1023456789");
            S.Tap("Verification");
            S.Type("E-mail", "new@portal.example");
            S.Type("Confirm e-mail", "new@portal.example");
            S.Type("Password", "NewPass@12345");
            S.Type("Confirm password", "NewPass@12345");
            S.Type("Mobile number", "0551234567");
            S.Pick("Gender", 0);
            S.Tap("Yes");
            // This ticks every check box on the sign-up form, in screen order.
            Numbers("check [").ForEach(S.Tick);
            S.Tap("Sign up");
            S.Answer("OK");
            S.Type("Verification Code", (string)B.Store.Table("Emails").Last()["Code"]);
            S.Tap("Verification");
            S.Type("Verification Code", (string)B.Store.Table("SMS").Last()["Code"]);
            S.Tap("Mobile Number Verification");
            foreach (var (field, text) in new[] { ("First Name", "سالم"), ("Second name", "أحمد"), ("Third name", "علي"), ("Fourth name", "الشهري"),
                         ("English First Name", "Salem"), ("English Second Name", "Ahmed"), ("English Third Name", "Ali"), ("English Fourth Name", "Alshehri") })
                S.Type(field, text);
            S.Tap("Residence City");
            S.Item(Numbers("list (")[0], 0);
            S.Tap("Verification");
            S.Answer("OK");
            var user = B.Store.Table("Users").Single(u => (string)u["Email"] == "new@portal.example");
            Assert.True((bool)user["EmailActivation"] && (bool)user["MobileActivation"], Shown);
            Assert.Equal("1023456789", (string)user["NationalID"]);
            // After the identity step the app goes back to the login page rather than signing in,
            // so the test signs in itself.
            Assert.IsType<LoginPage>(S.Page);
            SignIn("new@portal.example", "NewPass@12345");
            Assert.IsType<HomePage>(S.Page);
        }

        [Fact] // recover by e-mail code, reset the password, then sign in with it
        public void RecoverTheAccountByEmailCode()
        {
            StartRecovery(0);
            S.Type("Verification code", (string)B.Store.Table("Emails").Last()["Code"]);
            S.Tap("Check");
            // The new password and its confirmation are the first two entries on the form.
            S.Type(Numbers("entry")[0], "NewPass@99");
            S.Type(Numbers("entry")[1], "NewPass@99");
            S.Tap("Change Password");
            S.Answer("OK");
            Assert.Equal("NewPass@99", (string)Me["Password"]);
            Assert.Empty(Stand.Dialogs()); // the new login page keeps the user name and signs in by itself only with a password
            SignIn(AppFixture.SeedUser, "NewPass@99");
            Assert.IsType<HomePage>(S.Page);
        }

        /// <summary>From the login page, the seed student's account recovery by the given method, up to its form.</summary>
        void StartRecovery(int method)
        {
            AtLogin();
            S.Tap("I cannot log in to my account");
            S.Pick("Identity type", 0);
            S.Type("ID Number", "1010101010");
            S.Tap("Check");
            S.Pick("Recovery Method", method);
            S.Tap("Next");
        }

        [Fact] // an identity number already registered cannot open a second account; one unknown cannot be recovered
        public void AKnownIdentityCannotRegisterAndAnUnknownOneCannotRecover()
        {
            AtLogin();
            S.Tap("Create a new account");
            S.Type("Civil Registration/ Residency No.", "1010101010");
            S.Tap("Verification");
            Assert.Contains("You already have an account", Shown);
            S.Answer("OK");
            Assert.Contains("Enter identity", S.Render());
            S.Back();
            // Going back raises a dialog; answering Yeah returns to the login page.
            S.Answer("Yeah");
            S.Tap("I cannot log in to my account");
            S.Pick("Identity type", 0);
            S.Type("ID Number", "1999999999");
            S.Tap("Check");
            S.Answer("OK");
            // For an unknown identity the recovery method picker never appears and no e-mail code
            // is sent.
            Assert.DoesNotContain("picker \"Recovery Method\"", S.Render());
            Assert.Empty(B.Store.Table("Emails"));
        }

        [Fact] // without e-mail or mobile: an identity request, refused without the ID copy, sent with the copy the user picks
        public void RecoverTheAccountByAnIdentityRequest()
        {
            // The copy must be a real file, but its content is never checked; only the .jpg ending
            // of the stored URL is.
            var copy = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "id-copy.jpg");
            System.IO.File.WriteAllText(copy, "ID");
            StartRecovery(2);
            foreach (var (field, text) in new[] { ("First Name", "محمد"), ("Second name", "عبدالله"), ("Third name", "سعد"), ("Fourth name", "القحطاني"),
                         ("ID Number", "1010101010"), ("E-mail", AppFixture.SeedUser), ("Mobile number", "0500000001") })
                S.Type(field, text);
            S.Type(Numbers("date:")[0], "2008-05-01");
            S.Tap("Send");
            // Sending before a copy is picked is refused with this dialog, and nothing is stored.
            Assert.Contains("Please select select ID card copy.", Shown);
            S.Answer("OK");
            S.File(copy);
            S.Tap("A copy of the national identity");
            S.Tap("Send");
            S.Answer("OK");
            Assert.IsType<LoginPage>(S.Page);
            Assert.EndsWith(".jpg", (string)B.Store.Table("IdentityVerificationRequests").Single()["IdentityCopyUrl"]);
        }

        [Fact] // every service of the services list opens its landing page; a banner opens its service
        public void EveryServiceOpensItsLandingPageAndMenu()
        {
            Home();
            var services = B.Store.Table("Services");
            S.Tap("All Services");
            var types = new System.Collections.Generic.List<ServiceType>();
            foreach (var name in services.Select(s => (string)s["ServiceName"]).ToList())
            {
                S.Tap(name);
                Assert.True(SharedStatuses.NavigationService.NavigationStack.Last() is LandingPage, name + Shown);
                Assert.Contains(name, S.Render());
                types.Add(SharedStatuses.CurrentServiceType);
                // Up to three dialogs raised by a landing page are answered with their first
                // button before going back.
                for (int i = 0; i < 3 && Stand.Dialogs().Any(); i++) S.Answer(Stand.Dialogs().Last().Buttons[0]);
                S.Back();
            }
            // Each of these service types must be reached exactly once by the eleven services; no
            // other type may appear.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 10, 11, 99 }, types.Select(t => (int)t).OrderBy(t => t));

            S.Tap("أولمبياد إبداع");
            // The first plus icon on that landing page leads to the Winners page. After two Backs,
            // a banner under Main opens the Ibda registration ServicePage.
            S.Tap(Numbers("plus_icon")[0]);
            Assert.Contains("Winners", S.Render());
            S.Back(); S.Back();
            S.Tap("Main");
            S.Tap("التسجيل في إبداع مفتوح");
            Assert.IsType<ServicePage>(S.Page);
            Assert.Equal(ServiceType.IbdaRegistration, SharedStatuses.CurrentServiceType);
        }

        [Fact] // a service without a ServicePage case, opened by its type, reaches its landing page
        public void OpenServiceByTypeReachesTheLandingPage()
        {
            Home();
            // IbdaServiceId has no ServicePage case, so it stops at its landing page;
            // ConsultationServiceId has one and opens ServicePage.
            S.Exec(RenbeBex.Helpers.SharedCommands.OpenServiceCommand(ServiceType.IbdaServiceId));
            Assert.IsType<LandingPage>(S.Page);
            S.Back();
            S.Exec(RenbeBex.Helpers.SharedCommands.OpenServiceCommand(ServiceType.ConsultationServiceId));
            Assert.IsType<ServicePage>(S.Page);
        }

        [Fact]
        public void MyAccountShowsTheUserAndTheServicesUsed()
        {
            S = AppFixture.SignedIn();
            S.Tap("More");
            S.Tap("Welcome");
            Assert.Contains("محمد عبدالله سعد القحطاني", S.Render());
            // Single fails unless the seed student shows exactly one service used.
            Assert.Equal("المسابقة العلمية", ((AccountDataVm)((ContentPage)S.Page).Content.BindingContext).Services.Single().Name);
        }

        [Fact]
        public void ChangeThePasswordThenSignInAgain()
        {
            Home();
            MyAccount("Change Password");
            S.Type("Old password", AppFixture.SeedPassword);
            S.Type("New password", "Changed@123");
            S.Type("confirm password", "Changed@123");
            S.Tap("Change Password");
            S.Answer("OK");
            Assert.Equal("Changed@123", (string)Me["Password"]);
            // After a password change the app goes back to the login page.
            Assert.IsType<LoginPage>(S.Page);
        }

        [Fact] // the new address is stored and waits for its confirmation; a wrong code is refused, the code sent confirms it
        public void ChangeTheEmailThenVerifyIt()
        {
            Home();
            MyAccount("Change email");
            Assert.IsType<ChangeEmailView>(S.Page);
            S.Type("New e-mail", "new@portal.example");
            S.Type("Email confirmation", "new@portal.example");
            S.Tap("Change email");
            S.Answer("OK");
            Assert.Equal("new@portal.example", (string)Me["Email"]);
            Assert.False((bool)Me["EmailActivation"]);
            MyAccount("Edit Personal Information");
            S.Tap("Verify e-mail");
            S.Answer("OK");
            // A one-digit code is refused without changing the activation flag.
            S.Type("Verification Code", "1");
            S.Tap("Verification");
            Assert.Contains("Please enter the four-digit code sent to you.", Shown);
            S.Answer("OK");
            Assert.False((bool)Me["EmailActivation"]);
            S.Type("Verification Code", (string)B.Store.Table("Emails").Last()["Code"]);
            S.Tap("Verification");
            S.Answer("OK");
            Assert.True((bool)Me["EmailActivation"], Shown);
            Assert.IsType<EditUserDataView>(S.Page);
        }

        [Fact] // a wrong current password and an address another account uses change nothing
        public void AWrongPasswordOrAnAddressInUseChangesNothing()
        {
            Home();
            MyAccount("Change Password");
            S.Type("Old password", "Wrong@1234");
            S.Type("New password", "Changed@123");
            S.Type("confirm password", "Changed@123");
            S.Tap("Change Password");
            S.Answer("OK");
            Assert.Equal(AppFixture.SeedPassword, (string)Me["Password"]);
            S.Back();
            S.Tap("Change email");
            S.Type("New e-mail", "unverified@portal.example");
            S.Type("Email confirmation", "unverified@portal.example");
            S.Tap("Change email");
            S.Answer("OK");
            Assert.Equal(AppFixture.SeedUser, (string)Me["Email"]);
        }

        [Fact]
        public void EditPersonalData()
        {
            Home();
            MyAccount("Edit Personal Information");
            Assert.IsType<EditUserDataView>(S.Page);
            S.Type("English First Name", "Mohamed");
            S.Pick("Country of residence", 0);
            // City item 2 is the city the render check expects to see when the form reopens.
            S.Pick("City", 2);
            S.Tap("Save");
            S.Answer("OK");
            Assert.Equal("Mohamed", (string)Me["EnglishFirstName"]);
            Assert.True((bool)Me["Gender"], Shown); // the untouched gender stays
            MyAccount("Edit Personal Information");
            Assert.Contains("picker \"City\": \"جدة\"", S.Render());
        }

        [Fact] // the code sent to the new mobile number confirms it
        public void VerifyTheMobileNumber()
        {
            Home();
            MyAccount("Edit Personal Information");
            S.Type("Mobile number", "0559999999");
            S.Tap("Verify mobile number");
            S.Answer("OK");
            Assert.IsType<ConfirmationPage>(S.Page);
            S.Type("Verification Code", (string)B.Store.Table("SMS").Last()["Code"]);
            S.Tap("Mobile Number Verification");
            Assert.Contains("Mobile number has been verified.", Shown);
            // The number is compared without its leading 0, so the check holds whatever prefix the
            // stored recipient carries.
            Assert.EndsWith("559999999", (string)B.Store.Table("SMS").Last()["To"]);
        }

        [Fact] // two confirmations, then the thank-you page (the original code sends no delete call)
        public void RequestTheDeletionOfTheAccount()
        {
            Home();
            MyAccount("حذف الحساب");
            S.Answer("Cancel registration");
            S.Answer("Cancel registration");
            // This waits 4.5 s of real time before settling, so the thank-you page is shown by the
            // time the page type is checked.
            System.Threading.Thread.Sleep(4500);
            S.Settle();
            Assert.IsType<ThankYouPage>(S.Page);
            // The user row is still there after the flow.
            Assert.NotNull(Me);
            S.Back();
            Assert.IsType<HomePage>(S.Page);
        }

        [Fact] // a paid registration (Bebras) left unpaid ends with the rating; a low one opens the feedback form, stored with the rating
        public void RateTheAppAtTheEndOfARegistration()
        {
            Home();
            S.Tap("مسابقة بيبراس");
            S.Tap(Numbers("plus_icon")[0]);
            S.Tap("التسجيل");
            S.Tick(Numbers("check [ ]")[0]);
            S.Tap("Confirm");
            S.Tap("المدرسة");
            S.Tick(Numbers("check [ ]")[0]);
            S.Tap("إرسال");
            Assert.True(Stand.Popups().LastOrDefault() is HybridWebViewPopup, Shown);
            S.Back(); // the user leaves the payment page unpaid
            Assert.True(Stand.Popups().LastOrDefault() is ThankYouWithRatingPopup, Shown);
            // Img2 is the second rating image; the stored RatingValue is 2, which is low enough to
            // open the feedback form.
            S.Tap("Img2");
            System.Threading.Thread.Sleep(800);
            S.Settle();
            S.Type("Notes", "الخدمة بطيئة");
            S.Tap("Send");
            // Sending the feedback closes the rating popup, leaving no popup open.
            Assert.Empty(Stand.Popups());
            var row = B.Store.Table("UserFeedbacks").Single();
            Assert.Equal(2, (int)row["RatingValue"]);
            Assert.Equal("الخدمة بطيئة", (string)row["Feedback"]);
        }

        [Fact] // the portal's transfers show with the account they were paid into; a saved account comes back when Bank data reopens
        public void SeeTheTransactionsThenSaveABankAccount()
        {
            Home();
            MyAccount("Bank data");
            S.Tap("Bank transactions");
            Assert.IsType<UserBankTransactionsView>(S.Page);
            var shown = S.Render();
            Assert.Contains("Bank transaction number 4411", shown);
            Assert.Contains("SA4420000001234567891234", shown);
            S.Back();
            // Bank type item 0 is the local bank, as the render check at the end expects.
            S.Pick("Bank type", 0);
            S.Type("Bank name", "بنك الرياض");
            S.Type("IBAN", "SA0380000000608010167519");
            S.Tap("Save");
            Assert.Equal("SA0380000000608010167519", (string)B.Store.Table("UserBankAccounts").Single(r => (long)r["UserID"] == 1)["IBAN"]);
            S.Tap("Bank data");
            // The quoted IBAN in the render shows that the reopened form's entry holds the saved
            // account.
            Assert.Contains("\"SA0380000000608010167519\"", S.Render());
            Assert.Contains("picker \"Bank type\": \"Local Bank", S.Render());
        }

        [Fact] // a message without an e-mail is refused; with one it reaches the portal
        public void ContactUs()
        {
            AtLogin();
            S.Tap("Contact Us");
            S.Pick("Type", 1);
            S.Type("Name", "زائر");
            S.Type("Message", "استفسار");
            S.Tap("send");
            // The message without an e-mail is refused with a dialog, and no row is stored.
            S.Answer("OK");
            Assert.Empty(B.Store.Table("ContactUsMessages"));
            S.Type("E-Mail", "guest@portal.example");
            S.Tap("send");
            Assert.Equal("استفسار", (string)B.Store.Table("ContactUsMessages").Single()["MessageBody"]);
        }

        [Fact] // an about page, then sign out
        public void AboutAndSignOutFromTheMenu()
        {
            Home();
            S.Tap("More");
            S.Tap("About Evvalix App");
            Assert.IsType<AboutAppView>(S.Page);
            S.Back();
            S.Tap("Sign out");
            // Signing out asks for confirmation and then clears the saved user name.
            S.Answer("Confirm");
            Assert.IsType<LoginPage>(S.Page);
            Assert.Null(AppSettings.UserName);
        }
    }
}
