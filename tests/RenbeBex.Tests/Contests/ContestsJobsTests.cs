// The contests' jobs (issue 12) through the landing pages' commands and the view models of the pages
// they open, on the host stand-in (Screen) and the backend stand-in. User 1 (data/Users.json) is a
// student; 90 is a parent (data/contests-kangaroo-usertypes.json).
using System;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.Bebras;
using RenbeBex.ViewModels.Kangaroo;
using RenbeBex.ViewModels.Qiyas;
using RenbeBex.Views.Bebras;
using RenbeBex.Views.Kangaroo;
using RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Qiyas;
using RenbeBex.Views.WebViews.Payment;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Contests
{
    public class ContestsJobsTests
    {
        private Screen _s;
        private PortalBackend B => _s.Backend;

        private void Open(int user = 1)
        {
            _s = AppFixture.SignedIn();
            SharedStatuses.Ibda.IbdaUser = new User { ID = user, UserId = user, Mobile = "0500000001", Email = "student@portal.example", Gender = true, VerificationType = 2, FirstName = "محمد", FamilyName = "القحطاني" };
            CurrentAppUser.ID = user;
            SharedStatuses.NavigationService ??= _s.App.MainPage.Navigation;
            ClosePopups();
        }
        private void ClosePopups() { while (Stand.Popups().Any()) { Stand.PopPopup(); _s.Settle(); } }
        private Page Top => SharedStatuses.NavigationService.NavigationStack.Last();
        private string Shown => string.Join("\n", B.Calls.TakeLast(12)) + "\n" + string.Join(",", Stand.Popups().Select(p => p.GetType().Name)) + "\n" + _s.Render() + string.Join("\n", Stand.Dialogs().Select(d => d.ToString()));
        private void Run(Func<Task> action) { Dispatcher.Run(() => { _ = action(); }, false); _s.Settle(); }
        // Settle again after a pause: the payment steps wait on Task.Delay before issuing the bill.
        private void Exec(System.Windows.Input.ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); _s.Settle(); System.Threading.Thread.Sleep(400); _s.Settle(); }
        private System.Collections.Generic.List<CommandData> Commands(ServiceLandingPageBase landing)
        {
            System.Collections.Generic.List<CommandData> list = null;
            Run(async () => list = await landing.LoadCommandsFunction());
            return list;
        }
        private JObject Row(string table, string key, object value) => B.Store.Find(table, key, value);
        private JObject Bill(long service) => B.Store.Table("ContestBills").Last(b => (long)b["ServicesID"] == service);

        [Fact] // contests-1, contests-2
        public void KangarooStudentRegistersAndPays()
        {
            Open();
            Assert.Equal(new[] { "Registration" }, Commands(new KangarooServiceLandingPage()).Select(c => c.Title));
            var vm = new SubmitRegistrationViewModel();
            Run(() => vm.InitializeDataAsync());
            if (vm.HasQuestions) vm.HowKnowAnswers.First().IsSelected = true;
            vm.IsChecked = true;
            Exec(vm.SendRequestCommand);
            var reg = Row("KangarooRegistrations", "UserID", 1);
            Assert.NotNull(reg);
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            Assert.False((bool)Bill(7)["Paid"]);
            Assert.Contains("Registration Data", Commands(new KangarooServiceLandingPage()).Select(c => c.Title));
        }

        [Fact] // contests-1 (a registered student), contests-3
        public void KangarooMyRegistrationInvoiceAndResult()
        {
            Open();
            B.Store.Insert("KangarooRegistrations", new JObject { ["UserID"] = 1, ["ExamsSchoolID"] = 1, ["TypeOfExamPremises"] = 2 });
            var landing = new KangarooServiceLandingPage();
            Assert.Equal(new[] { "Registration Data", "Result" }, Commands(landing).Select(c => c.Title));
            Exec(landing.OpenRegistrationDataCommand);
            var vm = (KangarooViewViewModel)Top.BindingContext;
            Assert.Equal("بانتظار السداد", vm.CurrentRegistration.RegistrationsStatusName);
            Exec(vm.StartPaymentCommand);
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups();
            Assert.True(vm.CurrentRegistration.HasInvoice == true);
            Exec(vm.ViewPaymentCommand);
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups();
        }

        [Fact] // contests-6, contests-7
        public void KangarooParentSeesTheStudentsHeRegistered()
        {
            Open(90);
            var landing = new KangarooServiceLandingPage();
            Assert.Equal(new[] { "Registration", "Registered students" }, Commands(landing).Select(c => c.Title));
            B.Store.Insert("KangarooRegistrations", new JObject { ["UserID"] = 1, ["CreatedBy"] = 90, ["ExamsSchoolID"] = 2, ["TypeOfExamPremises"] = 2 });
            Exec(landing.OpenStudentsListCommand);
            var list = (RenbeBex.Views.Kangaroo.ParentRegistration.StudentsListView)Top;
            Assert.Single(list.Students);
            Exec(list.StudentSelectedCommand, list.Students[0]);
            Assert.IsType<RenbeBex.Views.Kangaroo.RegistrationDataView>(Top);
        }

        [Fact] // contests-8, contests-9
        public void BebrasRegistersPaysAndShowsTheRegistration()
        {
            Open();
            var landing = new BebrasServiceLandingPage();
            Assert.Equal(new[] { "التسجيل" }, Commands(landing).Select(c => c.Title));
            var vm = new AfterConfirmationBebrasRegVm();
            Run(() => vm.InitializeDate());
            if (vm.HasQuestions) vm.HowKnowAnswers.First().IsSelected = true;
            vm.IsChecked = true;
            Exec(vm.SendRequest);
            Assert.NotNull(B.Store.Table("BebrasRegistrations").SingleOrDefault());
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups();
            Assert.Equal(new[] { "استعراض طلب التسجيل" }, Commands(landing = new BebrasServiceLandingPage()).Select(c => c.Title));
            Exec(landing.ViewRegistrationCommand);
            var data = (BebrasRegistrationVm)Top.BindingContext;
            Assert.True(data.CurrentRegistration.HasInvoice == true);
            Assert.False((bool)Bill(11)["Paid"]);
        }

        [Fact] // contests-17
        public void QiyasGradeByTheCodeSent()
        {
            Open();
            Run(() => SharedStatuses.NavigationService.PushAsync(new QiyasRequstPage()));
            var vm = (QiyasRequestPageVm)_s.Page.BindingContext;
            Exec(vm.RequestQiyasResultCommand);
            Assert.IsType<QiyasVerificationCodePage>(_s.Page);
            vm.SmsCode = (string)B.Store.Table("QiyasCodes").Last()["Code"];
            Exec(vm.ShowQiyasResultCommand);
            Assert.True(_s.Page is QiyasResultPage, Shown);
            Assert.Equal("1845", vm.QiyasGrade);
        }
    }
}
