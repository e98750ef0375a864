// The competition's jobs on the signed-in app (host and backend stand-ins), as a user goes through
// them: the seed student registers from the home list and through the older wizard of the home banner; the Ibda
// seed users of data/Users.ibda.json (a student with a release, one at the completion stage, the committee
// member, the exhibition evaluator, the head judge and the judges) take the landing page's commands. One
// user's work feeds the next one's job in the same run (they sign out and in).
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Ibda.CentralExhibitions;
using RenbeBex.Views.Home;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Service;
using RenbeBex.Views.LandingView;
using Xunit;
using static RenbeBex.Tests.AppFixture;

namespace RenbeBex.Tests.Ibda
{
    public class IbdaJobsTests : IDisposable
    {
        public void Dispose() { while (Stand.Popups().Any()) { Stand.PopPopup(); S?.Settle(); } }

        Screen S;
        PortalBackend B => S.Backend;

        /// <summary>The landing page's menu for the user, signed in.</summary>
        void Menu(string user = SeedUser) { S ??= SignedIn(user); S.Tap("أولمبياد إبداع"); S.Tap("2"); }

        /// <summary>Back to home, sign out, and sign in as the user.</summary>
        void SignInAs(string user)
        {
            while (!(S.Page is HomePage)) S.Back();
            S.Tap("More"); S.Tap("Sign out"); S.Answer("Confirm");
            S.Type("1", user); S.Type("2", SeedPassword); S.Tap("Sign in");
        }

        /// <summary>Runs the host's commands in turn; a command the screen refuses fails the test.</summary>
        void Do(params string[] commands)
        {
            foreach (var c in commands) { var shown = S.Do(c); Assert.False(shown.StartsWith("??"), c + ": " + shown + S.Render()); }
        }

        /// <summary>Settles until the page shows the text: a load that the page starts without waiting (the saved project, the menu) ends later.</summary>
        void Until(string text) { for (var i = 0; i < 50 && !S.Render().Contains(text); i++) { Thread.Sleep(100); S.Settle(); } Assert.Contains(text, S.Render()); }

        /// <summary>The start date, picked as a user picks it: the year (its label shows the form's unset year 1) searched, September, then Select.</summary>
        void PickStartDate() => Do("tap Project start Date", "tap 5", "type Search 2024", "item 43 0", "tap January", "item 42 8", "tap Select");

        static string Pdf(string name) { var path = Path.Combine(Path.GetTempPath(), name + ".pdf"); File.WriteAllText(path, "%PDF-1.4 " + name); return path; }
        static string Words(int n) => string.Join(" ", Enumerable.Repeat("خلية", n));
        JObject Project(int id) => B.Store.Find("ibda-projects", "ProjectID", id);

        [Fact] // from home: the data confirmation, the terms and the survey (with its other way typed), then the landing offers the project
        public void Register()
        {
            Menu();
            S.Tap("Registration");
            S.Tick("AgreementCheckBox"); S.Tap("Confirm");
            Assert.IsType<StartRegistrationView>(S.Page);
            S.Tick("AgreeCheckBox"); S.Tap("المدرسة"); S.Tap("أخرى"); S.Type("Write here", "نشرة المعلم");
            S.Tap("إرسال");
            Assert.NotNull(B.Store.Find("ibda-registrations", "UserID", 1));
            var answers = B.Store.Table("SurveyAnswers").Single(a => (int)a["UserId"] == 1 && (int)a["ServiceId"] == (int)ServicesEnum.Ibdaa)["UserAnswerDetails"];
            Assert.Equal("نشرة المعلم", (string)answers.Single(d => (int)d["AnswerId"] == 17)["Other"]);   // the other way, as typed
            Assert.Contains(Stand.Popups(), p => p is ThankYouWithRatingPopup);
            Stand.PopPopup(); S.Settle(); S.Tap("2");
            Assert.Contains("تسجيل المشروع", S.Render());
        }

        [Fact] // the registered student fills the project form and saves it, then sends it from the saved form
        public void FillSaveAndSendTheProject()
        {
            Menu("projectstudent@portal.example");
            Until("تسجيل المشروع"); S.Tap("تسجيل المشروع"); Until("Project start Date");
            PickStartDate();
            Do("type 3 خلية شمسية مرنة", "tap اختر مجال المشروع", "item 3 0", "tap اختر المجال الفرعي", "item 3 0", "tap Arabic", "tap Next",
               "type 2 " + Words(90), "tap Next", "file " + Pdf("plan"), "tap ملف تفاصيل المشروع", "tap Next",
               "tap 3", "type 4 جامعة الملك سعود", "tap 6", "tap 8", "tap 10", "tap 12", "tap Next",
               "type 2 أحمد المشرف", "type 5 966500000002", "type 6 supervisor@portal.example", "type 7 ثانوية الملك فهد", "tap Next",
               "type 3 ملف التجربة", "file " + Pdf("attachment"), "tap اختر ملف", "tap 5", "tap تحميل");
            Assert.Equal(File.ReadAllBytes(Pdf("attachment")), S.Opened());   // the attachment just added opens the uploaded file
            Do("tap Next", "tap ممتازة", "tap حفظ");
            Assert.IsType<ThankYouPage>(S.Page);
            var saved = B.Store.Table("ibda-projects").Single(p => p.Value<int>("userId") == 38);
            Assert.False(saved.Value<bool>("IsSend"));

            Do("tap العودة", "tap 2");
            Until("Project Details"); S.Tap("Project Details"); Until(saved.Value<string>("ProjectCode"));
            Assert.Contains("الطاقة المتجددة", S.Render());   // the sub-field, read back
            Do("tap Next", "tap Next", "tap Next", "tap Next", "tap Next", "tap تحميل");
            Assert.Equal(File.ReadAllBytes(Pdf("attachment")), S.Opened());   // the saved attachment opens the uploaded file
            Do("tap Next", "tap ممتازة", "tap حفظ وإرسال المشروع", "answer موافق");
            Assert.True(Project(saved.Value<int>("ProjectID")).Value<bool>("IsSend"));
        }

        [Fact] // the student amends the title under the release the staff opened, sends, and then prints the card
        public void AmendUnderAReleaseThenPrintTheCard()
        {
            Menu("releasestudent@portal.example");
            S.Tap("تعديل نموذج المشروع");
            Do("type 3 خلية شمسية معدلة", "tap 14", "tap 5", "tap ملف تفاصيل المشروع", "tap Delete", "file " + Pdf("plan-amended"), "tap ملف تفاصيل المشروع",   // the release opens the plan
               "tap 6", "tap 14", "tap 14", "tap 7", "tap 6", "answer موافق");   // the sent project's survey stays as answered
            Assert.Contains("تم إرسال المشروع للتحكيم بنجاح", S.Render());
            Assert.Equal(2, B.Store.Find("ibda-releases", "Id", 1).Value<int>("ReleaseState"));
            Assert.Equal("خلية شمسية معدلة", Project(1).Value<string>("ProjectName"));
            Assert.Contains("plan-amended", Project(1).Value<string>("ProjectPlanFile"));

            Do("tap 2", "tap 2");   // the landing's menu, without the release
            Until("Project Details"); S.Tap("Project Details"); Until("IB00001");
            Do("tap 14", "tap 5", "tap 6", "tap 14", "tap 14", "tap 7", "tap 6");   // [6]: print the card
            Assert.Contains(Platform.OpenedUris, u => u.ToString().Contains("frmPrintCard.aspx?ProID="));
        }

        [Fact] // the student uploads the files, the committee returns one, the student uploads it again
        public void CompleteTheFilesThenTheCommitteeReturnsOneThenItIsUploadedAgain()
        {
            Menu("completionstudent@portal.example");
            S.Tap("إستكمال بيانات المشروع");
            Do("tap 2", "tap 5", "tap 7", "tap 10");   // human experiments, not published, a robot: five files
            foreach (var (file, n) in new[] { ("info", 6), ("supervisor", 10), ("plan", 14), ("robot", 18), ("institution", 22) }) Do("file " + Pdf(file), "tap " + n);
            Do("tap 24");
            Assert.Contains("تم رفع الملفات", S.Render());
            Assert.Equal(5, B.Store.Table("ibda-user-files").Count);
            Assert.Equal(14, Project(2).Value<int>("ProjectStatusID"));

            Do("answer حسناً");
            SignInAs("committee@portal.example"); Menu();
            S.Tap("مراجعة نماذج المشاريع");
            Do("type 2 IB00002", "tap 4");
            Assert.Contains("list (1 items)", S.Render()); Assert.Contains("الإدارة العامة للتعليم بمنطقة الرياض (بنين)", S.Render());   // found by its code, with its administration
            Do("item 2 0", "tap 10", "tap 10", "type 26 التوقيع غير واضح", "tap 27", "answer حسناً");
            S.Tap("إرجاع الملفات للطالب"); Do("answer OK");
            Assert.Equal(15, Project(2).Value<int>("ProjectStatusID"));

            SignInAs("completionstudent@portal.example"); Menu();
            S.Tap("إستكمال بيانات المشروع");
            Do("tap 10");
            Assert.Contains("التوقيع غير واضح", S.Render());
            Do("tap رابط النموذج"); Assert.Contains(Xamarin.Essentials.DeviceRequests.All, u => u.EndsWith("/files/ibda/1-ar.pdf"));   // the file type's template
            Do("file " + Pdf("supervisor-signed"), "tap 9", "tap 20");
            Assert.Contains("تم رفع الملفات", S.Render());
            Assert.Contains(B.Store.Table("ibda-user-files"), f => f.ToString().Contains("supervisor-signed"));
            Assert.Equal(14, Project(2).Value<int>("ProjectStatusID"));
        }

        [Fact] // a judge volunteers; a second sign-up is refused
        public void VolunteerAsAJudge()
        {
            Menu();
            Until("التسجيل كمحكم متطوع"); S.Tap("التسجيل كمحكم متطوع");
            Do("tap Next", "tap الدرجة العلمية", "item 3 1", "type 3 جامعة الملك سعود", "type 4 الفيزياء", "type 5 فيزياء المواد", "tap سنة الحصول على آخر شهادة علمية", "item 8 0", "tap Next",
               "tap المجال الأول", "item 6 0", "tap المجال الثاني", "item 6 2", "tap المجال الثالث", "item 6 2", "tap Next");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("يجب إدخال المجالات"));   // the picker's prompt entry is no domain
            Do("answer OK",
               "tap المجال الأول", "item 6 1", "tap المجال الثاني", "item 6 2", "tap المجال الثالث", "item 6 2", "tap Next",
               "type 2 جامعة الملك سعود", "type 3 أستاذ مشارك", "tap 5", "tap 7", "tap 8", "tap 9", "tap 11", "tap Next",   // Ibda judging before: yes, then no
               "tap 3", "file " + Pdf("cv"), "tap السيرة الذاتية", "tick 5", "tap حفظ");
            Assert.Contains("تم التسجيل بنجاح", S.Render());
            Assert.Single(B.Store.Table("ibda-volunteers"));
            Do("answer الرجوع للرئيسية");
            while (!(S.Page is HomePage)) S.Back();
            Menu(); Until("التسجيل كمحكم متطوع"); S.Tap("التسجيل كمحكم متطوع");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("لايمكنك التسجيل مرتين"));
        }

        [Fact] // the evaluator sends the central exhibition's evaluation of the project the committee passed
        public void EvaluateInTheCentralExhibition()
        {
            Menu("evaluator@portal.example");
            S.Tap("تقييم مشاريع المعرض المركزي");
            Do("type 2 IB99999", "tap 4");
            Assert.IsType<CentralExhibitionsSearch>(S.Page);   // no project of that code
            Do("type 2 IB00003", "tap 4", "item 2 0", "tap 3");
            Assert.Contains("د. خالد العلي", S.Render());   // the judging results: the judge's sent arbitration
            Do("tap 3", "tap 4", "tap 2", "type 4 أحسنت", "type 5 مشروع متميز", "tap 8");
            Assert.Contains("تم إرسال تقييم المشروع بنجاح", S.Render());
            Assert.Equal(18, Project(3).Value<int>("ProjectStatusID"));
            Assert.Equal("مشروع متميز", B.Store.Find("ibda-evaluations", "ProjectID", 3).Value<string>("EvaluatorOfCentralExhibitionNote"));
        }

        [Fact] // the head judge assigns, the judge sees the project and sends his marks
        public void AssignAJudgeWhoSendsHisMarks()
        {
            Menu("headjudge@portal.example");
            S.Tap("Assign projects");
            Do("tap 5", "tick 4", "tap 7", "tap 4", "tick 6", "tap 8");
            Assert.Contains("Projects had been assigned to the juror.", S.Render());
            Assert.Equal(30, B.Store.Find("ibda-assignments", "ProjectID", 1).Value<int>("UserID"));

            Do("answer OK");
            SignInAs("judge@portal.example"); Menu();
            S.Tap("Arbitration");
            Do("tap 5", "item 3 0", "tap 3", "tick 2");
            foreach (var criteria in new[] { 6, 8, 10 }) Do("tap " + criteria, "tap 15", "tap 18");
            Do("type 11 مشروع متقن", "tap 13", "answer OK");
            Assert.Contains("cannot be amended", S.Render());
            Assert.Equal(6, Project(1).Value<int>("ProjectStatusID"));
        }

        [Fact] // the head judge gives an assigned project to another judge
        public void ReassignAProject()
        {
            Menu("headjudge@portal.example");
            S.Tap("Assign projects");
            Do("tap 5", "tick 4", "tap 7", "tap 4", "tick 6", "tap 8", "answer OK", "back", "back", "tap 5", "item 3 0", "tap 3", "tap 4", "tick 7", "tap 8");
            Assert.Equal(31, B.Store.Table("ibda-assignments").Single().Value<int>("UserID"));
        }

        [Fact]
        public void WinnersByYear()
        {
            Menu();
            S.Tap("Winners"); S.Settle();
            var vm = Vm<IbdaWinnersVm>(S.Page);
            Assert.Equal(2024, vm.SelectedYear.YearID);
            Assert.Equal("دواء من الطحالب", vm.Winners.Single().Single().ProjectName);
        }

        /// <summary>From home, the banner's wizard at its school step.</summary>
        void SchoolStep() { Until("التسجيل في إبداع مفتوح"); S.Tap("التسجيل في إبداع مفتوح"); Do("tap Next"); }

        /// <summary>The school step's class, city and phones, the guardian and the terms: registers.</summary>
        void RegisterFromTheSchoolStep(int firstField) => Do("tap Educational level", "item 3 1", "tap Class", "item 3 1", "tap Residence City", "item 3 0",
            $"type {firstField} 0500000001", $"type {firstField + 1} 0110000000", $"tap {firstField + 3}",   // the step's next button, which has no text
            "type 2 عبدالله", "tap Kinship", "item 3 0", "type 4 0500000009", "type 5 father@portal.example", "tap 7", "tick 2", "tap التسجيل");

        [Fact] // the older wizard, from the home banner: the student's school (the school service's, shown, no picker), the guardian, the terms, then the project, saved; it reopens with its start date
        public void RegisterAndSaveTheProjectThroughTheOlderWizard()
        {
            S = SignedIn();
            SchoolStep();
            Assert.Contains("\"ثانوية الملك فهد\"", S.Render());
            Assert.StartsWith("??", S.Do("tap Name of school"));   // the request sends the service's school: nothing to pick
            RegisterFromTheSchoolStep(5);
            Assert.Equal("1", B.Store.Find("ibda-registrations", "UserID", 1).Value<string>("SchoolID"));
            Until("Project start Date"); PickStartDate();
            Do("type 3 خلية شمسية مرنة", "tap اختر مجال المشروع", "item 3 0", "tap اختر المجال الفرعي", "item 3 0", "tap Arabic", "tap Next",
               "type 2 " + Words(90), "tap Next", "file " + Pdf("plan"), "tap ملف تفاصيل المشروع", "tap Next",
               "tap 3", "type 4 جامعة الملك سعود", "tap 6", "tap 8", "tap 10", "tap 12", "tap Next",
               "type 2 أحمد المشرف", "type 5 966500000002", "type 6 supervisor@portal.example", "type 7 ثانوية الملك فهد", "tap Next",
               "tap ممتازة", "tap حفظ");
            Assert.Contains("The project data has been saved", S.Render());
            Assert.Equal("خلية شمسية مرنة", B.Store.Table("ibda-projects").Single(p => p.Value<int>("userId") == 1).Value<string>("ProjectName"));

            Do("tap العودة", "tap أولمبياد إبداع", "tap 2");
            Until("Project Details"); S.Tap("Project Details"); Until("IB0000");
            Assert.Contains("01/09/2024", S.Render());   // the start date the wizard sent (M/d/yyyy), read back
        }

        [Fact] // the older wizard when the school service fails (seed user 39): the schools offered are the picked stage's; the school picked by hand is sent, and shown on reopening
        public void RegisterWithTheSchoolPickedByHandWhenTheSchoolServiceFails()
        {
            S = SignedIn("noregister@portal.example");
            SchoolStep();
            Do("tap Educational level", "item 3 1", "tap Administrative area", "item 3 2", "tap Education Administration", "item 3 0");   // ثانوي، الشرقية
            Assert.Contains("(0 items)", S.Do("tap Name of school"));   // the Eastern region's only school is intermediate
            Do("back", "tap Administrative area", "item 3 1", "tap Education Administration", "item 3 0", "tap Name of school", "item 3 0");   // مكة، جدة، ثانوية جدة النموذجية
            RegisterFromTheSchoolStep(8);
            Assert.Equal("6", B.Store.Find("ibda-registrations", "UserID", 39).Value<string>("SchoolID"));
            Do("back", "answer Yeah");
            SchoolStep();
            var shown = S.Render();
            Assert.True(shown.Contains("\"إدارة تعليم جدة\"") && shown.Contains("\"ثانوية جدة النموذجية\""), shown);
            Assert.StartsWith("??", S.Do("tap Educational level"));   // registered: read only
        }
    }
}
