// The excellence program's and the scholarship's jobs (issue 7) from the home page's service tile and the
// landing menus, through the pages and view models they open, on the host and backend stand-ins.
// The seed user (data/Users.json, ID 1) is a Saudi student of 18 whose mother is Saudi.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views.Service;
using RenbeBex.Views.LandingView;
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Views.Scholarship;
using RenbeBex.Views.Scholarship.Registration;
using RenbeBex.Views.Scholarship.Requirements;
using RenbeBex.Views.Tamyouz.AdvisorySessions;
using RenbeBex.Views.Tamyouz.Alerts;
using RenbeBex.Views.Tamyouz.CourseRequirements;
using RenbeBex.Views.Tamyouz.ProgramHandouts;
using RenbeBex.Views.Tamyouz.UniversityScholarship;
using RenbeBex.Views.Tamyouz.Interviews;
using RenbeBex.Views.Tamyouz.Payments;
using RenbeBex.Views.Tamyouz.Registration;
using RenbeBex.Views.Tamyouz.UploadDeletedFiles;
using RenbeBex.Views.WebViews.Payment;
using Xamarin.Forms;
using Xunit;
using static RenbeBex.Tests.AppFixture;

namespace RenbeBex.Tests.Tamayuz
{
    public class TamayuzJobsTests : IDisposable
    {
        private Screen _s;
        private PortalBackend B => _s.Backend;
        private Page Top => SharedStatuses.NavigationService.NavigationStack.Last();
        private string Shown => string.Join("\n", B.Calls.TakeLast(12)) + "\n" + string.Join("\n", Microsoft.AppCenter.Crashes.Crashes.Errors.TakeLast(2)) + "\n"
            + string.Join(",", Stand.Popups().Select(p => p.GetType().Name)) + "\n" + _s.Render() + string.Join("\n", Stand.Dialogs().Select(d => d.ToString()));
        private void Run(Func<Task> action) { Dispatcher.Run(() => { _ = action(); }, false); _s.Settle(); }

        /// <summary>Signed in, the program opened from its tile on home; the menu's items by title.</summary>
        private void Open(string service = "برنامج التميز", bool again = false, int status = 0, Action<JObject> reg = null, Action<PortalBackend> seed = null, string user = SeedUser)
        {
            var backend = again ? B : new PortalBackend();
            seed?.Invoke(backend);
            if (status > 0)
            {
                var r = new JObject { ["User"] = new JObject { ["ID"] = 1, ["UserID"] = 1 }, ["RegisterationStatus"] = new JObject { ["Id"] = status, ["Name"] = "تم التسجيل" },
                    ["SystemPeriodID"] = "2", ["Major"] = "Computer Science", ["University"] = "MIT", ["HasInvoice"] = false, ["IsSaudiMother"] = true };
                reg?.Invoke(r);
                backend.Store.Insert("TamayuzRegistrations", r);
            }
            _s = AppFixture.SignedIn(user, backend: backend);
            Dispose();
            SharedStatuses.NavigationService = _s.App.MainPage.Navigation;
            _s.Tap(service);
            Landing = (LandingPage)Top;
        }
        private LandingPage Landing;
        /// <summary>Opens the landing menu ([2], its plus button) and taps its item of that title.</summary>
        private void Menu(string title) { _s.Tap("2"); _s.Tap(title); }
        /// <summary>Chooses the file in the phone's picker and taps the file field (by its number as shown).</summary>
        private void Attach(string field) { var f = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "proof.pdf"); System.IO.File.WriteAllText(f, "%PDF-1.4"); _s.File(f); _s.Tap(field); }
        private List<JObject> Rows(string table, long user) => B.Store.Table(table).Where(x => (long?)x["CreatedBy"] == user).ToList();

        /// <summary>Popups the jobs leave open (thank-you, payment, alert details) are closed for the tests that follow.</summary>
        public void Dispose() { while (Stand.Popups().Any()) { Stand.PopPopup(); _s?.Settle(); } }
        private T PageVm<T>() where T : class => Vm<T>(_s.Page);
        private T Get<T>(Func<Task<T>> f) { Task<T> t = null; Dispatcher.Run(() => t = f(), false); _s.Settle(); return t.Result; }
        private void Until(Func<bool> done) { for (var i = 0; i < 50 && !done(); i++) { System.Threading.Thread.Sleep(100); _s.Settle(); } }
        private static T Find<T>(Element e) where T : Element => e as T ?? ((IElementController)e).LogicalChildren.Select(Find<T>).FirstOrDefault(x => x != null);
        private JObject Reg => B.Store.Table("TamayuzRegistrations").LastOrDefault();

        [Fact] // tamayuz-1: a draft saved, then completed and sent
        public void RegisterForTheProgram()
        {
            Open();
            Menu("Register");
            _s.Tick("AgreementCheckBox");
            _s.Tap("Confirm".Translate());
            var vm = PageVm<TamyouzRegistrationVm>();
            Assert.True(vm != null, Shown);
            vm.Registration.Major = "Computer Science";
            vm.Registration.University = "MIT";
            _s.Exec(vm.StepSaveCommand);
            _s.Answer("Yeah".Translate());
            Assert.Equal(1, (int)Reg["RegisterationStatus"]["Id"]);
            Assert.IsType<ThankYouPage>(Top);

            Open(again: true);
            Menu("Register");
            vm = PageVm<TamyouzRegistrationVm>();
            Assert.Equal("MIT", vm.Registration.University);
            _s.Exec(vm.EducationalDataGoNext);
            vm.SelectedEnglishDegree = new LookupValue { Id = 2, Name = "TOEFL" };
            vm.SelectedEnglishDegreeScore = 100;
            _s.Exec(vm.AddDegreeToList);
            vm.Registration.GradeGPAOf9TH = 3.9;
            vm.Registration.GradeGPAOf10TH = 3.8;
            _s.Exec(vm.GradesGoNext);
            _s.Exec(vm.AttachmentsGoNext);
            if (vm.HasQuestions) vm.HowKnowAnswers[0].IsSelected = true;
            _s.Exec(vm.SendRegistrationCommand);
            Assert.Equal(2, (int)Reg["RegisterationStatus"]["Id"]);
            Assert.Equal("100", (string)Reg["TOEFLScore"]);
            Assert.Contains(Stand.Popups(), p => p is ThankYouWithRatingPopup);
        }
    
        [Fact] // tamayuz-2: the guardian's data corrected from the confirmation page, then the wizard opens with it
        public void CorrectMyProfileBeforeRegistering()
        {
            Open();
            Menu("Register");
            _s.Tap("Edit");
            _s.Tap("Guardian data");
            _s.Type("Guardian Email", "father@portal.example");
            _s.Tap("save");
            Assert.Equal("father@portal.example", (string)B.Store.Find("Users", "ID", 1)["userGuardian"]["GuardianEmail"]);
            _s.Back();
            _s.Tick("AgreementCheckBox");
            _s.Tap("Confirm".Translate());
            Assert.Equal("father@portal.example", PageVm<TamyouzRegistrationVm>().Registration.GurdianEmailAddress);
        }

        [Fact] // tamayuz-3
        public void ViewMyRegistration()
        {
            Open(status: 2);
            Menu("إستعراض التسجيل");
            var vm = PageVm<TamyouzRegistrationVm>();
            Assert.False(vm.IsEditEnabled);
            Assert.Equal("MIT", vm.Registration.University);
            Assert.Contains("MIT", _s.Render());
        }

        [Fact] // tamayuz-4: every returned file must be uploaded again before sending (seed user 50, files returned by the staff)
        public void UploadTheReturnedFilesAgain()
        {
            Open(user: "tamayuz.returned@portal.example");
            Menu("الملفات المرتجعة");
            _s.Tap("Send");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("All deleted files must be uploaded.".Translate()));
            _s.Answer("OK".Translate());
            _s.Tap("3");   // the returned file: delete the old one, then choose another
            _s.Tap("Delete");
            Attach("3");
            _s.Tap("Send");
            Assert.IsType<ThankYouPage>(Top);
            var reg = B.Store.Find("TamayuzRegistrations", "ID", 50);
            Assert.NotEqual("/files/transcript-old.pdf", (string)reg["UserAttachmentList"][0]["AttachmentURL"]);
            Assert.Equal(5, (int)reg["RegisterationStatus"]["Id"]);
        }

        [Fact] // tamayuz-5: book an interview, then change it to another slot (seed user 51, nominated for interview)
        public void BookThenChangeTheInterview()
        {
            Open(user: "tamayuz.interview@portal.example");
            Menu("المقابلة");
            _s.Tap("Book An Appointment");
            _s.Tap("Interview Day");
            _s.Item("3", 0);
            _s.Tick("4");
            _s.Tap("Book");
            _s.Answer("OK".Translate());
            Assert.Equal(11, (long)Rows("TamayuzUserInterviews", 51).Single()["SlotID"]);
            Assert.Contains("From 9: 00 AM To 9: 30 AM", _s.Render());
            _s.Tap("A change");
            _s.Tap("Interview Day");
            _s.Item("3", 0);
            _s.Tick("4");
            _s.Tap("Book");
            _s.Answer("OK".Translate());
            _s.Answer("OK".Translate());
            Assert.Equal(12, (long)Rows("TamayuzUserInterviews", 51).Single()["SlotID"]);
        }

        [Fact] // tamayuz-6: the fees of a finally accepted student (seed user 52) shown and a bill issued; it stays unpaid
        public void SeeTheFeesAndPay()
        {
            Open(user: "tamayuz.accepted@portal.example");
            Menu("الرسوم");
            Assert.Contains("1150", _s.Render());
            Assert.Contains("غير مدفوع", _s.Render());
            _s.Tap("الدفع");
            Assert.Contains(Stand.Popups(), p => p is HybridWebViewPopup);
            Assert.False((bool)B.Store.Table("TamayuzBills").Single()["Paid"]);
        }

        [Fact] // tamayuz-7: book an advisory session, then excuse the past one (seed user 53)
        public void BookAndExcuseAnAdvisorySession()
        {
            Open(user: "tamayuz.advisory@portal.example");
            Menu("الجلسات الاستشارية");
            _s.Tap("Book An Appointment");
            foreach (var picker in new[] { "2", "3", "4" }) { _s.Tap(picker); _s.Item("3", 0); }
            _s.Tick("6");
            _s.Tap("Session reservation");
            _s.Answer("OK".Translate());
            Assert.Contains(Rows("TamayuzUserAdvisory", 53), b => (long)b["SlotID"] == 101);
            _s.Tap("Apology");
            _s.Answer("OK".Translate());
            Assert.True((bool)Rows("TamayuzUserAdvisory", 53).Single(b => (long)b["SlotID"] == 202)["Excused"]);
        }
    
        [Fact] // tamayuz-8: the essay, the files, then a required prerequisite's value
        public void SendTheCourseRequirements()
        {
            Open(status: 17);
            Menu("متطلبات البرنامج");
            var vm = PageVm<TamyouzCourseRequirementsVm>();
            _s.Exec(vm.EssayMoveNextCommand);
            Assert.Equal(0, vm.CurrentIndex);
            _s.Answer("OK".Translate());
            vm.StudentCourseRequirements.EssayURL = "/f/essay.pdf";
            _s.Exec(vm.EssayMoveNextCommand);
            _s.Exec(vm.AttachmentsNextCommand);
            Assert.Equal("/f/essay.pdf", (string)B.Store.Table("TamayuzCourseRequirements").Single()["EssayURL"]);
            _s.Exec(vm.EditPrerequisiteCommand, vm.UserPrerequisites[0]);
            vm.CurrentUserPrerequisit.Value = "120";
            _s.Exec(vm.SavePrerequisiteCommand);
            _s.Answer("OK".Translate());
            Assert.Equal("120", (string)B.Store.Table("TamayuzUserPrerequisits").Single()["Value"]);
            Assert.Equal("120", vm.UserPrerequisites[0].Value);
        }

        [Fact] // tamayuz-9
        public void ReadMyAlerts()
        {
            Open(status: 2);
            B.Store.Insert("TamayuzAlerts", new JObject { ["UserID"] = 1, ["MessageText"] = "موعد المقابلة غداً", ["StatusCode"] = "ASC01", ["Created"] = DateTime.Now });
            Menu("التنبيهات");
            var page = (AlertsPage)Top;
            Assert.Equal("موعد المقابلة غداً", page.Alerts.Single().MessageText);
            _s.Exec(Find<_NotificationList>(page).OpenDetailsCommand, page.Alerts[0]);
            Assert.Contains(Stand.Popups(), p => p is AlertDetailsPopup);
        }

        [Fact] // tamayuz-10: the handouts of the registration's period
        public void ProgramHandouts()
        {
            Open(status: 17);
            Menu("مطبوعات البرنامج");
            var page = (TamyouzProgramHandoutsPage)Top;
            Assert.Equal(new[] { "دليل الطالب", "جدول البرنامج" }, page.HandoutsList.Select(h => h.AdTitle));
        }

        [Fact] // tamayuz-11: applied to, accepted by, chosen (with a major), then a scholarship ordered
        public void ReportUniversitiesAndOrderAScholarship()
        {
            Open(status: 17);
            Menu("الجامعات والابتعاث");
            var vm = PageVm<TamyouzUniversitiesAndScholarshipVm>();
            vm.Universities[0].IsSelected = true;
            _s.Exec(vm.UniversitiesSubmittedInGoNext);
            vm.AllAcceptedUniversities[0].IsSelected = true;
            vm.AllAcceptedUniversities[0].AcceptanceLetterUrl = "/f/letter.pdf";
            _s.Exec(vm.UniversitiesAcceptedInCommand);
            vm.DesiredUniversities[0].IsSelected = true;
            vm.DesiredUniversities[0].Specialization = vm.Specializations[0];
            _s.Exec(vm.UniversitiesWishToCommand);
            vm.SelectedScholarshipType = vm.ScholarshipTypes[0];
            _s.Settle();
            _s.Exec(vm.SendCommand);
            _s.Answer("OK".Translate());
            Assert.Single(B.Store.Table("TamayuzDesiredUniversities"));
            Assert.Single(B.Store.Table("TamayuzScholarshipOrders"));
            Assert.Equal(17, (int)Reg["RegisterationStatus"]["Id"]);
        }

        [Fact] // tamayuz-12: a registered student whose mother is Saudi (seed user 54) sends her data
        public void CompleteTheSaudiMotherData()
        {
            Open(user: "tamayuz.mother@portal.example");
            Menu("بيانات الأم السعودية");
            _s.Tap("Next");
            _s.Type("2", "نورة محمد سعد القحطاني");
            _s.Type("3", "1020304050");
            Attach("5");
            Attach("6");
            _s.Tap("إرسال الطلب");
            Assert.IsType<ThankYouPage>(Top);
            Assert.Equal("ESC01", (string)Rows("TamayuzMotherInfo", 54).Single()["StatusCode"]);
        }

        [Fact] // tamayuz-13: a request returned by the staff (seed user 55) edited, then cancelled
        public void RequestEditAndCancelAFeeExemption()
        {
            Open(user: "tamayuz.exemption@portal.example");
            Menu("طلب الإعفاء");
            Assert.Contains("يرجى إرفاق إثبات الضمان الاجتماعي", _s.Render());
            _s.Tap("4");   // the exemption's details
            _s.Tick("5");
            Attach("6");
            Attach("2");
            _s.Tap("تعديل الطلب");
            _s.Answer("الرجوع للرئيسية");
            var row = Rows("TamayuzExemptRequests", 55).Single();
            Assert.Equal("ESC01", (string)row["ExemptionStatusCode"]);
            Assert.True((bool)row["IsRelatedToCharities"]);
            Assert.NotNull((string)row["FamiliesRegisteredInSocialSecurityReportURL"]);
            _s.Tap("4");
            _s.Tap("إلغاء الطلب");
            _s.Answer("الرجوع للرئيسية");
            Assert.Empty(Rows("TamayuzExemptRequests", 55));
        }

        [Fact] // tamayuz-14
        public void CancelTheRegistration()
        {
            Open(status: 2);
            Menu("طلب الإعفاء");
            var vm = (MyRequestsVm)Top.BindingContext;
            Assert.True(vm.CanCancel);
            _s.Exec(vm.CancelOrRefundCommand);
            _s.Answer("ظروف عائلية");
            _s.Answer("OK".Translate());
            Assert.Equal("ظروف عائلية", (string)B.Store.Table("TamayuzCancelRequests").Single()["RefundReason"]);
            Assert.True(vm.HasCancelRequest);
            Assert.False(vm.CanCancel);
        }
    
        private const string Scholarship = "ابتعاث الموهوبين";
        /// <summary>A scholarship registration of the seed user (WishToContinue 1: the continue question already answered).</summary>
        private static void ScholarshipRegistered(PortalBackend b, int wishToContinue = 1) => b.Store.Insert("ScholarshipRegistrations", new JObject
        {
            ["UserId"] = new JObject { ["UserId"] = 1, ["Email"] = "student@portal.example", ["Mobile"] = "0500000001" }, ["GurdianMobile"] = "0551234567",
            ["RegisterationStatus"] = new JObject { ["Id"] = 1 }, ["AccountStatus"] = new JObject { ["Id"] = 1 }, ["WishToContinue"] = wishToContinue,
            ["Country"] = new JObject { ["Id"] = 1 }, ["SchoolClass"] = new JObject { ["Id"] = 10 }
        });

        [Fact] // tamayuz-15: register for the scholarship, then update the registration
        public void RegisterForTheScholarshipThenUpdate()
        {
            Open(Scholarship);
            Menu("Registration".Translate());
            var vm = PageVm<ScholarshipRegistrationVm>();
            var r = vm.Registration;
            r._Country = r.Countries[0];
            r._City = new LookupValue { Id = 1, Name = "الرياض" };
            r._SchoolArea = r.SchoolAreas[0];
            r._SchoolEducationalRegion = new LookupValue { Id = 1, Name = "تعليم الرياض" };
            r._SchoolEducationalLevel = new LookupValue { Id = 3, Name = "ثانوي" };
            r._SchoolType = r.SchoolTypes[0];
            r._SchoolClass = new LookupValue { Id = 10, Name = "الأول الثانوي" };
            r._SchoolName = new LookupValue { Id = 1, Name = "ثانوية الملك فهد" };
            _s.Exec(vm.UpdateOrSaveRegistrationCommand);
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("guardian"));
            _s.Answer("OK".Translate());
            r.GurdianMobile = "0551234567";
            _s.Exec(vm.UpdateOrSaveRegistrationCommand);
            _s.Answer("OK".Translate());
            var row = B.Store.Table("ScholarshipRegistrations").Last();
            Assert.Equal(10, (int)row["SchoolClass"]["Id"]);
            Open(Scholarship, again: true);
            _s.Answer("Yeah".Translate());   // the continue question opens the form (the registration read back)
            vm = PageVm<ScholarshipRegistrationVm>();
            Assert.True(vm.IsEdit);
            vm.Registration.GurdianMobile = "0557654321";
            _s.Exec(vm.UpdateOrSaveRegistrationCommand);
            _s.Answer("OK".Translate());
            Assert.Equal("0557654321", (string)B.Store.Table("ScholarshipRegistrations").Last()["GurdianMobile"]);
        }

        [Fact] // tamayuz-16: asked on the landing page; "No" asks the reason and retires the registration
        public void SayIDoNotContinueTheScholarship()
        {
            Open(Scholarship, seed: b => ScholarshipRegistered(b, wishToContinue: 0));
            _s.Answer("No".Translate());
            var popup = (CancelRegistrationPopup)Stand.Popups().Last();
            popup.ReasonText = "التحقت بجامعة محلية";
            _s.Exec(popup.SendCommand);
            var row = B.Store.Table("ScholarshipRegistrations").Last();
            Assert.Equal(2, (int)row["WishToContinue"]);
            Assert.Equal("التحقت بجامعة محلية", (string)row["RetireReason"]);
        }

        [Fact] // tamayuz-17: the required exam's mark entered, then the requirements sent (seed user 56, registered for the scholarship)
        public void FillAndSendTheScholarshipRequirements()
        {
            Open(Scholarship, user: "scholarship.student@portal.example");
            Menu("Raise requirements".Translate());
            _s.Tap("Send");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("obligatory"));
            _s.Answer("OK".Translate());
            _s.Tap("3");   // the exam
            _s.Type("Test Score", "95");
            _s.Tap("save");
            _s.Tap("Send");
            _s.Answer("OK".Translate());
            Assert.Equal(2, (int)B.Store.Table("ScholarshipParticipations").Single()["Status"]);
        }
    
        [Fact] // the registration's gates: closed registration without a registration empties the menu; an age outside the range opens no form
        public void RegistrationClosedOrOutOfAgeOpensNoForm()
        {
            Open(seed: b => b.Store.Data("tamayuz-periods")[1]["IsRegistrationOpen"] = false);
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("التسجيل مغلق"));
            Assert.True(Landing.Actions == null || Landing.Actions.Count == 0);
            Open(seed: b => b.Store.Find("Users", "ID", 1)["BirthDate"] = DateTime.Today.AddYears(-30));
            Menu("Register");
            Assert.Empty(_s.App.MainPage.Navigation.ModalStack);
        }

        [Fact] // the mother's data is asked only of a registered student whose mother is Saudi
        public void MotherDataOnlyForASaudiMother()
        {
            Open(status: 2, reg: r => r["IsSaudiMother"] = false);
            Menu("بيانات الأم السعودية");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("الأم السعودية"));
            Assert.Same(Landing, Top);
        }

        [Fact] // one interview at a time: a second booking is refused before the booking page opens
        public void OnlyOneInterviewAtATime()
        {
            Open(status: 3, seed: b => b.Store.Insert("TamayuzUserInterviews", new JObject { ["SlotID"] = 11, ["RegisterationID"] = 1, ["CreatedBy"] = 1 }));
            Menu("المقابلة");
            var view = (InterviewsView)Top;
            _s.Exec(view.OpenBookInterviewPage);
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("more that one appointment"));
            Assert.Same(view, Top);
        }
    }
}
