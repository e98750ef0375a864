// The excellence program's and the scholarship's jobs from the home page's service tile and the
// landing menus, through the pages and view models they open, on the host and backend stand-ins.
// The seed user (data/Users.json, ID 1) is a Saudi student of 18 whose mother is Saudi.
using System;
using System.Linq;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.MarkupExtension;
using RenbeBex.Views.Service;
using RenbeBex.Views.LandingView;
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Views.Tamyouz.Alerts;
using RenbeBex.Views.Tamyouz.Registration;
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

        /// <summary>Signed in, the program opened from its tile on home; the menu's items by title.</summary>
        private void Open(string service = "برنامج التميز", Action<PortalBackend> seed = null, string user = SeedUser)
        {
            var backend = new PortalBackend();
            seed?.Invoke(backend);
            _s = AppFixture.SignedIn(user, backend: backend);
            Dispose();
            SharedStatuses.NavigationService = _s.App.MainPage.Navigation;
            _s.Tap(service);
            Landing = (LandingPage)Top;
        }
        private const string Advisory = "tamayuz.advisory@portal.example";
        private LandingPage Landing;
        /// <summary>Opens the landing menu ([2], its plus button) and taps its item of that title.</summary>
        private void Menu(string title) { _s.Tap("2"); _s.Tap(title); }
        /// <summary>Chooses the file in the phone's picker and taps the file field (by its number as shown).</summary>
        private void Attach(string field) { var f = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "proof.pdf"); System.IO.File.WriteAllText(f, "%PDF-1.4"); _s.File(f); _s.Tap(field); }
        private List<JObject> Rows(string table, long user) => B.Store.Table(table).Where(x => (long?)x["CreatedBy"] == user).ToList();

        /// <summary>Popups the jobs leave open (thank-you, payment, alert details) are closed for the tests that follow.</summary>
        public void Dispose() { while (Stand.Popups().Any()) { Stand.PopPopup(); _s?.Settle(); } }
        private JObject Reg => B.Store.Table("TamayuzRegistrations").LastOrDefault();

        [Fact] // a draft saved, then completed (the attachments step saves its files) and sent
        public void RegisterForTheProgram()
        {
            Open();
            Menu("Register");
            _s.Tick("AgreementCheckBox");
            _s.Tap("Confirm".Translate());
            _s.Type("5", "Computer Science");
            _s.Type("6", "MIT");
            _s.Tap("حفظ");
            _s.Answer("Yeah".Translate());
            Assert.Equal(1, (int)Reg["RegisterationStatus"]["Id"]);
            _s.Tap("الرجوع للرئيسية");
            Menu("Register");
            Assert.Contains("\"MIT\"", _s.Render());
            _s.Tap("Next");
            _s.Tap("اختر الشهادة");
            _s.Item("3", 1);   // TOEFL
            _s.Type("الدرجة", "100");
            _s.Tap("7");       // add the degree to the list
            _s.Type("13", "3.9");
            _s.Type("16", "3.8");
            _s.Tap("18");      // next: the attachments
            Attach("3");       // the ID
            _s.Tap("10");      // next: the terms, the attachments step saved with its files
            Assert.Contains(Reg["UserAttachmentList"], a => (string)a["AttachmentTypeCode"] == "AFT02");
            _s.Tick("3");
            _s.Tap("المدرسة");   // how I knew of the program
            _s.Tap("Send");
            Assert.Equal(2, (int)Reg["RegisterationStatus"]["Id"]);
            Assert.Equal("100", (string)Reg["TOEFLScore"]);
            Assert.Contains(Stand.Popups(), p => p is ThankYouWithRatingPopup);
        }
    
        /// <summary>Types the code into the verification popup and taps its button ([12]).</summary>
        private void TypeTheCode(string code) { _s.Type("Verification Code", code); _s.Tap("12"); }
        private string CodeSent => B.Sent.Last().Text.Split(' ').Last();

        [Fact] // a new mobile and e-mail verified by the code sent (a wrong one refused), the guardian's and bank data corrected from the confirmation page, then the wizard opens with them
        public void CorrectMyProfileBeforeRegistering()
        {
            Open();
            Menu("Register");
            _s.Tap("Edit");
            _s.Tap("Communication data");
            _s.Type("Mobile Number", "0555123456");
            _s.Tap("Mobile Number Verification");
            TypeTheCode("1");
            Assert.Contains("كود التحقق غير صحيح", Shown);
            _s.Answer("Error");
            var me = B.Store.Find("Users", "ID", 1);
            Assert.Equal("0500000001", (string)me["Mobile"]);
            TypeTheCode(CodeSent);
            Assert.True((string)me["Mobile"] == "0555123456" && (bool)me["MobileActivation"], Shown);
            _s.Type("E-Mail", "mohammed.q@portal.example");
            _s.Tap("Email verification");
            TypeTheCode(CodeSent);
            Assert.True((string)me["Email"] == "mohammed.q@portal.example" && (bool)me["EmailActivation"], Shown);
            _s.Tap("Cancel");
            _s.Tap("Guardian data");
            _s.Type("Guardian Email", "father@portal.example");
            _s.Tap("save");
            Assert.Equal("father@portal.example", (string)B.Store.Find("Users", "ID", 1)["userGuardian"]["GuardianEmail"]);
            _s.Tap("Bank data");
            _s.Tap("Bank type");
            Assert.Contains("list (2 items)", _s.Render());
            _s.Item("13", 1);      // international: its country asked, no bank
            _s.Type("IBAN", "GB82WEST12345698765432");
            _s.Tap("Country");
            _s.Item("13", 5);      // المملكة المتحدة
            _s.Tap("save");
            Assert.Equal("المملكة المتحدة", (string)B.Store.Table("UserBankAccounts").Last()["Country"]["ArabicName"]);   // the country sent
            _s.Tap("Bank data");   // read back from the profile
            Assert.Contains("\"المملكة المتحدة\"", _s.Render());
            _s.Tap("Bank type");
            _s.Item("13", 0);      // local: its bank from the banks list
            _s.Tap("4");
            _s.Item("13", 2);
            _s.Type("IBAN", "SA3210000000000000123456");
            _s.Tap("save");
            _s.Tap("Bank data");   // read back from the profile
            Assert.Contains("\"SA3210000000000000123456\"", _s.Render());
            Assert.Contains("\"بنك محلي\"", _s.Render());
            Assert.Contains("\"بنك الرياض\"", _s.Render());
            _s.Tap("Cancel");
            _s.Back();
            _s.Tick("AgreementCheckBox");
            _s.Tap("Confirm".Translate());
            Assert.Equal("father@portal.example", Vm<TamyouzRegistrationVm>(_s.Page).Registration.GurdianEmailAddress);
        }

        [Fact] // a registered student (seed user 54) opens the registration from My requests
        public void ViewMyRegistration()
        {
            Open(user: "tamayuz.mother@portal.example");
            Menu("طلب الإعفاء");
            _s.Tap("تفاصيل الطلب");
            Assert.Contains("\"جامعة الملك سعود\"", _s.Render());
        }

        [Fact] // every returned file must be uploaded again before sending (seed user 50, files returned by the staff)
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
            _s.Tap("2");   // its link opens the new file
            Assert.Equal("%PDF-1.4", System.Text.Encoding.ASCII.GetString(_s.Opened()));
            _s.Tap("Send");
            Assert.IsType<ThankYouPage>(Top);
            var reg = B.Store.Find("TamayuzRegistrations", "ID", 50);
            Assert.NotEqual("/files/transcript-old.pdf", (string)reg["UserAttachmentList"][0]["AttachmentURL"]);
            Assert.Equal(5, (int)reg["RegisterationStatus"]["Id"]);
        }

        [Fact] // book an interview (a second booking refused), then change it to another slot (seed user 51, nominated for interview)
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
            _s.Tap("Book An Appointment");   // one interview at a time
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("more that one appointment"));
            _s.Answer("OK".Translate());
            _s.Tap("A change");
            _s.Tap("Interview Day");
            _s.Item("3", 0);
            _s.Tick("4");
            _s.Tap("Book");
            _s.Answer("OK".Translate());
            _s.Answer("OK".Translate());
            Assert.Equal(12, (long)Rows("TamayuzUserInterviews", 51).Single()["SlotID"]);
        }

        [Fact] // the fees of a finally accepted student (seed user 52) shown and a bill issued; it stays unpaid
        public void SeeTheFeesAndPay()
        {
            Open(user: "tamayuz.accepted@portal.example");
            Menu("الرسوم");
            Assert.Contains("1150", _s.Render());
            Assert.Contains("غير مدفوع", _s.Render());
            _s.Tap("الدفع");
            Assert.IsType<HybridWebViewPopup>(Assert.Single(Stand.Popups())); // no loading popup left under it
            Assert.False((bool)B.Store.Table("TamayuzBills").Single()["Paid"]);
            _s.Back();   // closed unpaid: the bill issued is shown again
            _s.Tap("إستعراض الفاتورة");
            Assert.IsType<HybridWebViewPopup>(Assert.Single(Stand.Popups()));
        }

        [Fact] // book an advisory session, then excuse the past one (seed user 53)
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
            Assert.DoesNotContain("Apology", _s.Render());   // excused once only
        }
    
        [Fact] // the essay, the files, then a required prerequisite's value (seed user 53, accepted by a university)
        public void SendTheCourseRequirements()
        {
            Open(user: Advisory);
            Menu("متطلبات البرنامج");
            _s.Tap("Next");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("Essay"));
            _s.Answer("OK".Translate());
            Attach("Essay");
            _s.Tap("Next");
            _s.Tap("Save and Next");
            Assert.NotNull((string)B.Store.Table("TamayuzCourseRequirements").Single()["EssayURL"]);
            Assert.Contains("\"ساعات العمل التطوعي\"", _s.Render());
            _s.Tap("2");   // the required prerequisite
            _s.Type("2", "120");
            _s.Tap("Keeping the requirement");
            _s.Answer("OK".Translate());
            Assert.Equal("120", (string)B.Store.Table("TamayuzUserPrerequisits").Single()["Value"]);
        }

        [Fact] // the alert the staff sent (seed user 53) listed, then its details opened
        public void ReadMyAlerts()
        {
            Open(user: Advisory);
            Menu("التنبيهات");
            Assert.Contains("\"موعد الجلسة الاستشارية غداً\"", _s.Render());
            _s.Tap("3");   // the alert
            Assert.Contains(Stand.Popups(), p => p is AlertDetailsPopup);
        }

        [Fact] // the handouts of the registration's period (seed user 53)
        public void ProgramHandouts()
        {
            Open(user: Advisory);
            Menu("مطبوعات البرنامج");
            Assert.Contains("\"دليل الطالب\"", _s.Render());
            Assert.Contains("\"جدول البرنامج\"", _s.Render());
        }

        [Fact] // applied to, accepted by (with its letter), chosen (with a major), then a scholarship ordered (seed user 53)
        public void ReportUniversitiesAndOrderAScholarship()
        {
            Open(user: Advisory);
            Menu("الجامعات والابتعاث");
            _s.Tick("2");
            _s.Tap("Next");
            _s.Tick("2");
            Attach("Acceptance Letter");
            _s.Tap("6");
            _s.Tick("2");
            _s.Tap("Specialization");
            _s.Item("6", 1);
            _s.Tap("5");
            _s.Tap("Choose a mission");
            _s.Item("6", 0);
            _s.Tap("Send");
            _s.Answer("OK".Translate());
            Assert.Equal("الهندسة", (string)B.Store.Table("TamayuzDesiredUniversities").Single()["Specialization"]);
            Assert.Single(B.Store.Table("TamayuzScholarshipOrders"));
        }

        [Fact] // a registered student whose mother is Saudi (seed user 54) sends her data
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

        [Fact] // a request returned by the staff (seed user 55) edited, then cancelled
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

        [Fact] // a registered student (seed user 54) asks to cancel, with a reason
        public void CancelTheRegistration()
        {
            Open(user: "tamayuz.mother@portal.example");
            Menu("طلب الإعفاء");
            _s.Tap("Cancellation/refund");
            _s.Answer("ظروف عائلية");
            _s.Answer("OK".Translate());
            Assert.Equal("ظروف عائلية", (string)B.Store.Table("TamayuzCancelRequests").Single()["RefundReason"]);
            Assert.Contains("\"مقدم الطلب\"", _s.Render());
            Assert.Contains("\"2054545454\"", _s.Render());
            Assert.DoesNotContain("Cancellation/refund", _s.Render());
        }
    
        private const string Scholarship = "ابتعاث الموهوبين";

        [Fact] // register for the scholarship (the guardian's mobile asked first), then update the registration
        public void RegisterForTheScholarshipThenUpdate()
        {
            Open(Scholarship);
            Menu("Registration".Translate());
            _s.Tap("I agree to the registration terms");
            _s.Tap("3");   // next: the student's data
            foreach (var field in new[] { "Country", "City of Residence", "School Administrative Region", "education management", "Educational level", "Current grade", "School Type", "School" })
            {
                _s.Tap(field);
                _s.Item("3", 0);
            }
            _s.Tap("Save");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("guardian"));
            _s.Answer("OK".Translate());
            _s.Type("Parent Mobile Number", "0551234567");
            _s.Tap("Save");
            _s.Answer("OK".Translate());
            Assert.Equal("0551234567", (string)B.Store.Table("ScholarshipRegistrations").Last()["GurdianMobile"]);
            Assert.DoesNotContain(Stand.Dialogs(), d => d.ToString().Contains("Do you want to complete?".Translate()));   // asked of earlier registrations only
            Menu("Registration".Translate());   // the form with the registration read back
            _s.Tap("I agree to the registration terms");
            _s.Tap("3");
            _s.Type("Parent Mobile Number", "0557654321");
            _s.Tap("Save");
            _s.Answer("OK".Translate());
            Assert.Equal("0557654321", (string)B.Store.Table("ScholarshipRegistrations").Last()["GurdianMobile"]);
        }

        [Fact] // asked on the landing page (seed user 57); "No" asks the reason and retires the registration
        public void SayIDoNotContinueTheScholarship()
        {
            Open(Scholarship, user: "scholarship.undecided@portal.example");
            _s.Answer("No".Translate());
            _s.Type("Write here", "التحقت بجامعة محلية");
            _s.Tap("Send");
            var row = B.Store.Find("ScholarshipRegistrations", "ID", 2);
            Assert.Equal(2, (int)row["WishToContinue"]);
            Assert.Equal("التحقت بجامعة محلية", (string)row["RetireReason"]);
        }

        [Fact] // the obligatory aptitude test refused without its mark and file, saved with them, then the requirements sent (seed user 56, registered for the scholarship)
        public void FillAndSendTheScholarshipRequirements()
        {
            Open(Scholarship, user: "scholarship.student@portal.example");
            Menu("Raise requirements".Translate());
            _s.Tap("Send");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("obligatory"));
            _s.Answer("OK".Translate());
            _s.Tap("3");   // the aptitude test
            _s.Tap("save");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("A file must be attached") && d.ToString().Contains("A value must be introduced"));
            _s.Answer("OK".Translate());
            _s.Type("Value", "95");
            Attach("3");
            _s.Tap("save");
            _s.Tap("3");   // read back
            Assert.Contains("\"95\"", _s.Render());
            _s.Back();
            _s.Tap("Send");
            _s.Answer("OK".Translate());
            Assert.Equal(2, (int)B.Store.Table("ScholarshipParticipations").Single()["Status"]);
        }
    
        [Fact] // a university admission pairs the university with a specialty of its own
        public void AChangedUniversityDropsTheOtherUniversitysSpecialty()
        {
            Open(Scholarship, user: "scholarship.student@portal.example");
            Menu("Raise requirements".Translate());
            _s.Tap("5");   // the university admission
            _s.Tap("2"); _s.Item("3", 0);   // King Saud University
            _s.Tap("3"); _s.Item("3", 0);   // one of its specialties
            _s.Tap("2"); _s.Item("3", 1);   // then KFUPM
            Attach("4");
            _s.Tap("5");
            Assert.Equal(-1, (int)B.Store.Table("ScholarshipAdmissions").Single()["SpecializationName"]["Id"]);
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
            Open(user: "tamayuz.exemption@portal.example");
            Menu("بيانات الأم السعودية");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("الأم السعودية"));
            Assert.Same(Landing, Top);
        }
    }
}
