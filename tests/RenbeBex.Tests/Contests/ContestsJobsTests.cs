// The contests' jobs as the user does them: signed in (AppFixture.SignedIn), the service tapped on home,
// its landing menu, then the pages' own buttons on the host stand-in (Screen) and the backend stand-in.
// User 1 (data/Users.json) is a student; 90 and 91 (data/Users.contests.json) are a Kangaroo parent and teacher
// (data/contests-kangaroo-usertypes.json); the parent registered students 92 and 93 (data/KangarooRegistrations.json).
using System;
using System.Linq;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.Bebras;
using RenbeBex.ViewModels.Kangaroo;
using RenbeBex.ViewModels.Mawhoob;
using RenbeBex.Views.Bebras;
using RenbeBex.Views.Kangaroo;
using RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Qiyas;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews.Payment;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Contests
{
    public class ContestsJobsTests
    {
        private Screen _s;
        private PortalBackend B => _s.Backend;
        private LandingPage _landing;

        private const string Parent = "parent@portal.example", Teacher = "teacher@portal.example";

        /// <summary>Signs in as a seed user (the student by default) and opens the service from home.</summary>
        private LandingPage Open(string service, string user = AppFixture.SeedUser, Action<BackendStore> seed = null)
        {
            var backend = new PortalBackend();
            seed?.Invoke(backend.Store);
            _s = AppFixture.SignedIn(user, AppFixture.SeedPassword, backend);
            ClosePopups();
            _s.Tap(service);
            return _landing = (LandingPage)_s.Page;
        }
        private string[] Menu() => _landing.Actions.Select(a => a.Title).ToArray();
        private void Choose(string title) { var a = _landing.Actions.First(x => x.Title == title); Exec(a.Command, a.CommandParameter); }
        // Closes what the user closes; a loading popup is left to close itself.
        private void ClosePopups() { for (var i = 0; i < 20 && Stand.Popups().Any(); i++) if (Stand.Popups().Last() is RenbeBex.UserControls.LoadingPopup) Pause(300); else { Stand.PopPopup(); _s.Settle(); } }
        private Page Top => SharedStatuses.NavigationService.NavigationStack.Last();
        private string Shown => string.Join("\n", B.Calls.TakeLast(12)) + "\n" + string.Join(",", Stand.Popups().Select(p => p.GetType().Name)) + "\n" + _s.Render() + string.Join("\n", Stand.Dialogs().Select(d => d.ToString()));
        // Settle again after a pause: the payment steps wait on Task.Delay before issuing the bill.
        private void Exec(System.Windows.Input.ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); Pause(); }
        private void Pause(int ms = 400) { _s.Settle(); System.Threading.Thread.Sleep(ms); _s.Settle(); }
        private void Confirm() { Tick(); _s.Tap("Confirm"); Pause(); }
        private void Tick() => _s.Tick(System.Text.RegularExpressions.Regex.Match(_s.Render(), @"\[(\d+)\] check \[ \]").Groups[1].Value);
        /// <summary>Picks an option of the options list on top (its page, or its popup where selectors are popups).</summary>
        private void Option(int index) => _s.Item(System.Text.RegularExpressions.Regex.Matches(_s.Render(), @"\[(\d+)\] list").Last().Groups[1].Value, index);
        private JObject Row(string table, string key, object value) => B.Store.Find(table, key, value);
        private JObject Bill(long service) => B.Store.Table("ContestBills").Last(b => (long)b["ServicesID"] == service);

        /// <summary>From home: the service's only menu item, the data confirmation, the registration page, its survey, terms and send.</summary>
        private void RegisterFromTheMenu(string service, string menuItem, Type page)
        {
            Open(service);
            Assert.Equal(new[] { menuItem }, Menu());
            Choose(menuItem);
            Confirm();
            Assert.True(page.IsInstanceOfType(_s.Page), Shown);
            _s.Tap("المدرسة"); // the survey answer before the terms tick: the answer's own change is counted only at the next change
            Tick();
            _s.Tap("إرسال"); Pause();
        }

        [Fact]
        public void KangarooStudentRegistersAndPays()
        {
            RegisterFromTheMenu("مسابقة الكنغر", "Registration", typeof(SubmitRegistrationView));
            var reg = Row("KangarooRegistrations", "UserID", 1);
            Assert.NotNull(reg);
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            Assert.False((bool)Bill(7)["Paid"]);
            ClosePopups(); _s.Back(); _s.Back();
            Assert.Equal("Registration Data", Menu()[0]);
        }

        [Fact] // a registered student
        public void KangarooMyRegistrationInvoiceAndResult()
        {
            Open("مسابقة الكنغر", seed: b => b.Insert("KangarooRegistrations", new JObject { ["UserID"] = 1, ["ExamsSchoolID"] = 1, ["TypeOfExamPremises"] = 2 }));
            Assert.Equal(new[] { "Registration Data", "Result" }, Menu());
            Choose("Registration Data");
            var vm = (KangarooViewViewModel)Top.BindingContext;
            Assert.Equal("بانتظار السداد", vm.CurrentRegistration.RegistrationsStatusName);
            Exec(vm.StartPaymentCommand);
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups();
            Assert.True(vm.CurrentRegistration.HasInvoice == true);
            Exec(vm.ViewPaymentCommand);
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups(); _s.Back();
            Choose("Result");
            var shown = Shown;
            Assert.True(Top is RenbeBex.Views.Kangaroo.ResultView && !shown.Contains("!!") && shown.Contains("ميدالية فضية"), shown);
            _s.Tap("Medal");
            Assert.EndsWith("/kangaroo/appreciation?userId=MQ==", Xamarin.Essentials.DeviceRequests.All.Last());
        }

        [Fact] // the second student opens her own registration, whose venue is set (the remote one)
        public void KangarooParentSeesTheStudentsHeRegisteredAndSetsTheVenue()
        {
            Open("مسابقة الكنغر", Parent);
            Assert.Equal(new[] { "Registration", "Registered students" }, Menu());
            Choose("Registered students");
            _s.Tap("نورة عبدالله سعد القحطاني"); Pause();
            var shown = Shown;
            Assert.True(Top is RenbeBex.Views.Kangaroo.RegistrationDataView && shown.Contains("الخامس الابتدائي") && shown.Contains("الابتدائية الأولى"), shown);
            _s.Tap("Editing registration data"); Pause();
            while (Stand.Dialogs().Any()) _s.Answer("OK"); // the register has no school for the parent himself
            Tick();
            _s.Tap("Save"); Pause();
            Assert.Equal(3L, (long)Row("KangarooRegistrations", "UserID", 93)["ExamsSchoolID"]); // still the student's
            _s.Tap("Back"); Pause(); // the survey closed: thanks, over the students list showing the new venue
            shown = Shown;
            Assert.True(Stand.Popups().Any(p => p.GetType().Name == "ThankYouPopUp") && shown.Contains("مقر الاختبار: الاختبار عن بعد"), shown);
        }

        [Fact] // a (Saudi) parent registers, through the wizard, a student with no account (a proxy account is added)
        public void KangarooParentRegistersANewStudent()
        {
            Open("مسابقة الكنغر", Parent);
            Choose("Registration");
            _s.Type("Student ID number", "1098765432"); _s.Tap("Search"); Pause();
            _s.Answer("Yeah"); Pause();
            _s.Tap("Nationality"); Pause(); Option(0); Pause();
            foreach (var (f, v) in new[] { ("First Name", "سالم"), ("Second name", "أحمد"), ("Third name", "علي"), ("Fourth name", "الحربي"), ("Civil Registry No.", "1098765432"), ("Mobile Number", "0551234567") }) _s.Type(f, v);
            _s.Tap("11"); Pause(); // Next
            var shown = _s.Render();
            Assert.True(shown.Contains("سالم أحمد علي الحربي") && shown.Contains("1098765432"), Shown); // the student's basic data
            _s.Tap("Next"); Pause();
            foreach (var (f, i) in new[] { ("Educational level", 1), ("Administrative area", 0), ("Education Administration", 0), ("School Type", 0), ("Name of school", 0), ("Class", 0) }) { _s.Tap(f); Pause(); Option(i); Pause(); }
            _s.Type("7", "Al Andalus School"); // the school's English name
            _s.Tap("10"); Pause(); // Next: the venue, the testing body given
            _s.Tap("Save"); Pause();
            var reg = Row("KangarooRegistrations", "UserID", (long)Row("Users", "NationalID", "1098765432")["ID"]);
            Assert.True(reg != null && (long)reg["CreatedBy"] == 90 && (long)reg["SchoolID"] == 2 && (long)reg["EducationalLevelsID"] == 2, Shown);
            Assert.True(_s.Render().Contains("Search with ID number"), Shown); // back to the search, for the next student
        }

        [Fact] // a teacher finds a student who has an account, and goes straight to his basic data
        public void KangarooTeacherFindsAStudentWithAnAccount()
        {
            Open("مسابقة الكنغر", Teacher);
            Choose("Registration");
            _s.Type("Student ID number", "1010101010"); _s.Tap("Search"); Pause();
            var shown = _s.Render();
            Assert.True(shown.Contains("Basic information") && shown.Contains("محمد عبدالله سعد القحطاني"), Shown);
        }

        [Fact]
        public void BebrasRegistersPaysAndShowsTheRegistration()
        {
            RegisterFromTheMenu("مسابقة بيبراس", "التسجيل", typeof(StartRegistrationView));
            Assert.NotNull(B.Store.Table("BebrasRegistrations").SingleOrDefault());
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups(); _s.Back();
            Assert.Equal(new[] { "استعراض طلب التسجيل" }, Menu());
            Choose("استعراض طلب التسجيل");
            var data = (BebrasRegistrationVm)Top.BindingContext;
            Assert.True(data.CurrentRegistration.HasInvoice == true);
            Assert.False((bool)Bill(11)["Paid"]);
        }

        private MawhoobVm Mawhoob(bool confirm)
        {
            Choose("الإختبارات");
            if (confirm) Confirm();
            return (MawhoobVm)Vm(_s.Page, typeof(MawhoobVm));
        }
        private JObject MawhoobReg(long exam) => B.Store.Table("MawhoobRegistrations").SingleOrDefault(r => (long)r["ExamId"] == exam);

        [Fact] // first registration: data confirmed first; a paid exam
        public void MawhoobBrowseAndRegisterForAPaidExam()
        {
            Open("اختبارات موهوب");
            Assert.Equal(new[] { "الإختبارات" }, Menu());
            var vm = Mawhoob(confirm: true);
            Assert.Equal(3, vm.Competitions.Exams.Count);
            _s.Tap("اختبار الرياضيات");
            Assert.Equal("150", vm.SelectedExam.Amount.ToString());
            _s.Tap("بدء التسجيل"); Pause();
            _s.Tap("المدرسة");
            Tick();
            _s.Tap("حفظ و إستكمال"); Pause();
            Assert.NotNull(MawhoobReg(1));
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            Assert.False((bool)Bill(17)["Paid"]);
        }

        [Fact] // a registered user goes straight to the exams
        public void MawhoobPayThenCancelAPendingRegistration()
        {
            Open("اختبارات موهوب", seed: b => b.Insert("MawhoobRegistrations", new JObject { ["UserId"] = 1, ["ExamId"] = 1 }));
            var vm = Mawhoob(confirm: false);
            _s.Tap("اختبار الرياضيات");
            Assert.True(vm.IsPending && vm.IsStartPaymentAllowed, Shown);
            _s.Tap("الدفع"); Pause();
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            Assert.False((bool)Bill(17)["Paid"]);
            ClosePopups(); // the exams list again, on a new page
            vm = (MawhoobVm)Vm(_s.Page, typeof(MawhoobVm));
            _s.Tap("اختبار الرياضيات");
            Assert.True(vm.IsViewPaymentAllowed, Shown);
            _s.Tap("إستعراض الفاتورة"); Pause(1300); // the invoice waits 1 s
            Assert.True(Stand.Popups().Any(p => p is HybridWebViewPopup), Shown);
            ClosePopups(); // back on the exam's details
            _s.Tap("إلغاء الطلب");
            _s.Answer("إلغاء التسجيل"); Pause();
            Assert.Null(MawhoobReg(1));
            Assert.True(Top is ThankYouPage, Shown);
        }

        [Fact] // a free exam
        public void MawhoobRegisterForAFreeExamThenChangeIt()
        {
            Open("اختبارات موهوب");
            var vm = Mawhoob(confirm: true);
            _s.Tap("اختبار التفكير الإبداعي");
            _s.Tap("بدء التسجيل"); Pause();
            _s.Tap("المدرسة");
            Tick();
            _s.Tap("حفظ و إستكمال"); Pause();
            Assert.True(Top is ThankYouPage, Shown);
            _s.Back(); _s.Back();
            vm = Mawhoob(confirm: false);
            _s.Tap("اختبار التفكير الإبداعي");
            Assert.True(vm.IsConfirmed && _s.Render().Contains("مجانية"), Shown);
            _s.Tap("تغيير التخصص");
            _s.Tap("اختبار العلوم المتقدم");
            _s.Answer("تغيير التخصص"); Pause();
            Assert.Equal(3L, (long)B.Store.Table("MawhoobRegistrations").Single()["ExamId"]);
        }

        [Fact] // the grade banner, the code the portal sends by SMS, the grade
        public void QiyasGradeByTheCodeSent()
        {
            _s = AppFixture.SignedIn();
            ClosePopups();
            _s.Item("1", 3); _s.Tap("درجة الاختبار");
            _s.Type("Guardian name", "عبدالله"); _s.Type("Guardian mobile", "0500000003");
            _s.Tap("Send"); Pause();
            Assert.IsType<QiyasVerificationCodePage>(_s.Page);
            _s.Type("2", B.Sent.Last().Text.Split(' ').Last());
            _s.Tap("Show Evvalix Scale Result"); Pause();
            var shown = Shown;
            Assert.True(_s.Page is QiyasResultPage && shown.Contains("1845") && shown.Contains("البرنامج الإثرائي الصيفي"), shown);
        }
        private static object Vm(Element e, Type t) => t.IsInstanceOfType(e.BindingContext) ? e.BindingContext : ((IElementController)e).LogicalChildren.Select(c => Vm(c, t)).FirstOrDefault(x => x != null);
    }
}
