// The contests' jobs (issue 12) through the landing pages' commands and the view models of the pages
// they open, on the host stand-in (Screen) and the backend stand-in. User 1 (data/Users.json) is a
// student; 90 is a parent (data/contests-kangaroo-usertypes.json). Guarded until the part's files are
// in the build (they wait for core's SharedStatuses, ServiceCaller, User, LookupService, NavigableVm and
// training's HybridWebViewPopup): define CONTESTS_VMS in the tests csproj then.
#if CONTESTS_VMS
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
using RenbeBex.ViewModels.Mawhoob;
using RenbeBex.ViewModels.Qiyas;
using RenbeBex.Views.Bebras;
using RenbeBex.Views.Kangaroo;
using RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Mawhoob;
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

        private void Open(long user = 1)
        {
            _s = Screen.Start();
            SharedStatuses.Ibda.IbdaUser = new User { ID = user, UserId = user, Mobile = "0500000001", Gender = true, VerificationType = 2 };
            CurrentAppUser.ID = user;
            SharedStatuses.NavigationService = _s.App.MainPage.Navigation;
        }
        private void Run(Func<Task> action) { Dispatcher.Run(() => { _ = action(); }, false); _s.Settle(); }
        private void Exec(System.Windows.Input.ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); _s.Settle(); }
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
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Assert.False((bool)Bill(7)["Paid"]);
            Assert.Contains("Registration Data", Commands(new KangarooServiceLandingPage()).Select(c => c.Title));
        }

        [Fact] // contests-3, contests-5
        public void KangarooMyRegistrationInvoiceAndResult()
        {
            Open();
            B.Store.Insert("KangarooRegistrations", new JObject { ["UserID"] = 1, ["ExamsSchoolID"] = 1, ["TypeOfExamPremises"] = 2 });
            var landing = new KangarooServiceLandingPage();
            Assert.Equal(new[] { "Registration Data", "Result" }, Commands(landing).Select(c => c.Title));
            Exec(landing.OpenRegistrationDataCommand);
            var vm = (KangarooViewViewModel)_s.Page.BindingContext;
            Assert.Equal("بانتظار السداد", vm.CurrentRegistration.RegistrationsStatusName);
            Exec(vm.StartPaymentCommand);
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Stand.PopPopup(); _s.Settle();
            Assert.True(vm.CurrentRegistration.HasInvoice == true);
            Exec(vm.ViewPaymentCommand);
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Stand.PopPopup(); _s.Settle();
            Exec(landing.OpenResultCommand);
            Assert.IsType<RenbeBex.Views.Kangaroo.ResultView>(_s.Page);
        }

        [Fact] // contests-6, contests-7
        public void KangarooParentSeesTheStudentsHeRegistered()
        {
            Open(90);
            var landing = new KangarooServiceLandingPage();
            Assert.Equal(new[] { "Registration", "Registered students" }, Commands(landing).Select(c => c.Title));
            B.Store.Insert("KangarooRegistrations", new JObject { ["UserID"] = 1, ["CreatedBy"] = 90, ["ExamsSchoolID"] = 2, ["TypeOfExamPremises"] = 2 });
            Exec(landing.OpenStudentsListCommand);
            var list = (RenbeBex.Views.Kangaroo.ParentRegistration.StudentsListView)_s.Page;
            Assert.Single(list.Students);
            Exec(list.StudentSelectedCommand, list.Students[0]);
            Assert.IsType<RenbeBex.Views.Kangaroo.RegistrationDataView>(_s.Page);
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
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Stand.PopPopup(); _s.Settle();
            Assert.Equal(new[] { "استعراض طلب التسجيل" }, Commands(landing = new BebrasServiceLandingPage()).Select(c => c.Title));
            Exec(landing.ViewRegistrationCommand);
            var data = (BebrasRegistrationVm)_s.Page.BindingContext;
            Assert.True(data.CurrentRegistration.HasInvoice == true);
            Assert.False((bool)Bill(11)["Paid"]);
        }

        [Fact] // contests-10
        public void BebrasIssuesTheBillAsAnInvoice()
        {
            Open();
            B.Store.Insert("BebrasRegistrations", new JObject { ["User"] = new JObject { ["UserId"] = 1 } });
            var vm = new BebrasRegistrationVm();
            Run(() => vm.InitializeDataAsync(null));
            Exec(vm.OpenInvoiceCommand);
            var invoice = (RenbeBex.Views.Bebras.Invoice.InvoiceView)_s.Page;
            Assert.Equal("غير مدفوعة", invoice.Bill.BillsStatusName);
        }

        private MawhoobVm Mawhoob()
        {
            var vm = new MawhoobVm();
            _s.Settle();
            return vm;
        }

        [Fact] // contests-11, contests-12, contests-13, contests-16
        public void MawhoobBrowsesRegistersAPaidExamAndPays()
        {
            Open();
            Assert.Equal(new[] { "الإختبارات" }, Commands(new MawhoobServiceLandingPage()).Select(c => c.Title));
            var vm = Mawhoob();
            Assert.Equal(3, vm.Competitions.Exams.Count);
            Exec(vm.ExamSelectedCommand, vm.Competitions.Exams.First(e => e.Id == 1));
            Assert.True(vm.IsNew);
            Exec(vm.MoveToNext);   // the checks pass: registration step
            Exec(vm.MoveToNext);   // registration saved; a paid exam goes to payment
            Assert.NotNull(B.Store.Table("MawhoobRegistrations").SingleOrDefault());
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Assert.False((bool)Bill(17)["Paid"]);
        }

        [Fact] // contests-14, contests-15
        public void MawhoobCancelsAPendingRegistrationAndChangesTheExam()
        {
            Open();
            B.Store.Insert("MawhoobRegistrations", new JObject { ["UserId"] = 1, ["ExamId"] = 1 });
            var vm = Mawhoob();
            Exec(vm.ExamSelectedCommand, vm.Competitions.Exams.First(e => e.Id == 1));
            Assert.True(vm.IsPending);
            Exec(vm.StartChangeSpecialityCommand);
            Exec(vm.CompleteChangeSpecialityCommand, vm.Competitions.Exams.First(e => e.Id == 2));
            _s.Answer("تغيير التخصص");
            Assert.Equal(2, (int)B.Store.Table("MawhoobRegistrations").Single()["ExamId"]);
            B.Store.Table("MawhoobRegistrations").Single()["ExamId"] = 3;
            vm = Mawhoob();
            Exec(vm.ExamSelectedCommand, vm.Competitions.Exams.First(e => e.Id == 3));
            Exec(vm.DeleteDraftCommand);
            _s.Answer("إلغاء التسجيل");
            Assert.Empty(B.Store.Table("MawhoobRegistrations"));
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
            Assert.IsType<QiyasResultPage>(_s.Page);
            Assert.Equal("1845", vm.QiyasGrade);
        }
    }
}
#endif
