// The account part's jobs (issue 5) from the app's start on the host's Screen and the backend stand-in.
// User 1 is data/Users.json's student. Guarded until the part's files are in the build (they wait for
// core's SharedStatuses, User, App, NavigableVm and the other parts' landing pages).
#if ACCOUNT_VMS
using System.Linq;
using System.Windows.Input;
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
using RenbeBex.Views.Home;
using RenbeBex.Views.Intro;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Account
{
    public class AccountJobsTests
    {
        Screen S;
        PortalBackend B => S.Backend;
        JObject Me => B.Store.Find("Users", "ID", 1);

        void Exec(ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); S.Settle(); }

        Screen AtLogin()
        {
            Stand.ClearStorage();
            AppSettings.IsFirstUse = false;
            return S = Screen.Start(keepStorage: true);
        }

        void SignIn(string user, string password)
        {
            S.Type("ID number or email", user);
            S.Type("Password", password);
            S.Tap("Sign in");
        }

        [Fact] // ACC-1
        public void FirstRunShowsTheIntroThenTheLoginPage()
        {
            S = Screen.Start();
            Assert.IsType<OneTimeIntro>(S.Page);
            S.Tap("Skip");
            Assert.IsType<LoginPage>(S.Page);
            Assert.False(AppSettings.IsFirstUse);
        }

        [Fact] // ACC-2
        public void SignInOpensHomeAndTheNextStartSignsInFromTheSavedCredentials()
        {
            AtLogin();
            SignIn(AppFixture.SeedUser, AppFixture.SeedPassword);
            Assert.IsType<HomePage>(S.Page);
            Assert.Equal(AppFixture.SeedUser, AppSettings.UserName);

            SharedStatuses.Ibda.IbdaUser = null;
            S = Screen.Start(keepStorage: true);
            Assert.IsType<HomePage>(S.Page);
            Assert.Equal(1, SharedStatuses.Ibda.IbdaUser.ID);
        }

        [Fact] // ACC-2: a wrong password keeps the login page and saves nothing
        public void AWrongPasswordIsRefused()
        {
            AtLogin();
            SignIn(AppFixture.SeedUser, "wrong");
            S.Answer("OK");
            Assert.IsType<LoginPage>(S.Page);
            Assert.Null(AppSettings.UserName);
        }

        [Fact] // ACC-3: an identity request still pending sends the user back to the login page
        public void APendingIdentityRequestSignsTheUserOut()
        {
            AtLogin();
            Me["VerificationType"] = 0;
            B.Store.Insert("RegistrationIdentityVerificationRequests", new JObject { ["RegistrationID"] = 1, ["RegistrationIdentityVerificationRequestsStatus"] = new JObject { ["Id"] = 1 } });
            SignIn(AppFixture.SeedUser, AppFixture.SeedPassword);
            S.Answer("OK");
            Assert.IsType<LoginPage>(S.Page);
            Assert.Null(AppSettings.UserName);
        }

        [Fact] // ACC-5: recover by e-mail code, then sign in with the new password
        public void RecoverTheAccountByEmailCode()
        {
            AtLogin();
            S.Tap("I cannot log in to my account");
            var vm = (AccountRecoveryVm)((ServicePage)S.Page).Content.BindingContext;
            vm.RecoveryMethod.IdentityType = new LookupValue { Id = (int)IdentityType.Citizen };
            vm.RecoveryMethod.IdentityValue = "1010101010";
            Exec(vm.VerifyAccountIsExistCommand);
            vm.RecoveryMethod.SelectedRecoveryMethod = vm.RecoveryMethod.RecoveryMethods.First();
            Exec(vm.HasIdentityMoveNextCommand);
            vm.RecoverySixDigitsCode = (string)B.Store.Table("Emails").Last()["Code"];
            Exec(vm.VerifyCodeCommand);
            vm.NewPassword = vm.NewPasswordRepeat = "NewPass@99";
            Exec(vm.ChangePasswordCommand);
            S.Answer("OK");
            Assert.Equal("NewPass@99", (string)Me["Password"]);
        }

        [Fact] // ACC-6
        public void AHomeServiceOpensItsLandingPage()
        {
            S = AppFixture.SignedIn();
            var info = new ServiceSimpleInfo { ServiceType = ServiceType.ResearchSupportServiceId, Title = "Research support" };
            Dispatcher.Run(() => HomeTabViewModel.NavigateToService(info));
            S.Settle();
            Assert.IsType<LandingPage>(S.Page);
        }

        [Fact] // ACC-8
        public void ChangeThePasswordThenSignInAgain()
        {
            S = AppFixture.SignedIn();
            var vm = new ChangeEmailPasswordVm { Type = "Password", OldInput = AppFixture.SeedPassword, Input = "Changed@123", InputRetype = "Changed@123" };
            Exec(vm.ChangeCommand);
            S.Answer("OK");
            Assert.Equal("Changed@123", (string)Me["Password"]);
            Assert.IsType<LoginPage>(S.Page);
        }

        [Fact] // ACC-9: the new address is stored and waits for its confirmation
        public void ChangeTheEmail()
        {
            S = AppFixture.SignedIn();
            var vm = new ChangeEmailPasswordVm { Type = "Email", Input = "new@portal.example", InputRetype = "new@portal.example" };
            Exec(vm.ChangeCommand);
            S.Answer("OK");
            Assert.Equal("new@portal.example", (string)Me["Email"]);
            Assert.False((bool)Me["EmailActivation"]);
        }

        [Fact] // ACC-14
        public void AddABankAccount()
        {
            S = AppFixture.SignedIn();
            var vm = new AddBankDataVm { BankType = new LookupValue { Id = 1, Name = "محلي" }, BankName = "بنك الرياض", IBAN = "SA0380000000608010167519" };
            vm.Initialized(false);
            Exec(vm.SaveCommand);
            var row = B.Store.Table("UserBankAccounts").Single();
            Assert.Equal(1, (long)row["UserID"]);
            Assert.Equal("SA0380000000608010167519", (string)row["IBAN"]);
        }

        [Fact] // ACC-15: a guest's message reaches the portal; a message without an e-mail does not
        public void ContactUs()
        {
            S = Screen.Show(() => new NavigationPage(new ContactUsView()));
            SharedStatuses.NavigationService = S.App.MainPage.Navigation;
            var vm = (ContactUsVm)S.Page.BindingContext;
            vm.Type = new LookupValue { Id = 2 }; vm.Name = "زائر"; vm.Message = "استفسار";
            Exec(vm.SubmitContactUsCommand);
            S.Answer("OK");
            Assert.Empty(B.Store.Table("ContactUsMessages"));
            vm.Email = "guest@portal.example";
            Exec(vm.SubmitContactUsCommand);
            Assert.Equal("استفسار", (string)B.Store.Table("ContactUsMessages").Single()["MessageBody"]);
        }

        [Fact] // ACC-16
        public void SignOutFromTheMenu()
        {
            S = AppFixture.SignedIn();
            S.Tap("Sign out");
            S.Answer("Confirm");
            Assert.IsType<LoginPage>(S.Page);
            Assert.Null(AppSettings.UserName);
        }
    }
}
#endif
