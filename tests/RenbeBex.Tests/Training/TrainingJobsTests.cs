// The training part's jobs from the app's start: home -> "البرامج التدريبية" -> landing menu "Tracks"
// -> the track cards, then the pages their buttons open, on the host stand-in (Screen) and the backend stand-in.
// The seed student (ID 1) is nominated in tracks 1 and 2 (data/training-nominations.json); seed user 40
// (data/Users.training.json, Passport verification) holds a track-1 registration that asked for an exemption and
// a report the staff accepted. Courses, programs and switches come from data/training-lookups.json. Bills stay
// unpaid; the tests that need a paid one mark it paid themselves.
using System.Linq;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Views.Training.CancelCourse;
using RenbeBex.Views.Training.CourseDetails;
using RenbeBex.Views.Training.NewExemptionRequest;
using RenbeBex.Views.Training.Registration;
using RenbeBex.Views.Training.StudentRequests;
using RenbeBex.Views.WebViews.Payment;
using Xunit;

namespace RenbeBex.Tests.Training
{
    public class TrainingJobsTests : System.IDisposable
    {
        private const string Passport = "passport-trainee@portal.example";
        private Screen _s;
        private PortalBackend B => _s.Backend;
        private string Shown => string.Join("\n", B.Calls.TakeLast(12)) + "\n" + _s.Render() + string.Join("\n", Stand.Dialogs().Select(d => d.ToString()));

        /// <summary>Leaves no dialog or popup open (payment, relocation, loading) for the tests that come next.</summary>
        public void Dispose()
        {
            if (_s == null) return;
            for (var i = 0; i < 3; i++) // a dialog still open holds a flow that may show more when answered
            {
                foreach (var d in Stand.Dialogs()) Dispatcher.Run(() => d.Answer(d.Buttons?.FirstOrDefault() ?? ""), false);
                Until(() => !Stand.Dialogs().Any() && Stand.Loading() == null && !Stand.Popups().OfType<RenbeBex.UserControls.LoadingPopup>().Any(), 1);
                while (Stand.Popups().Any()) { Stand.PopPopup(); _s.Settle(); }
                System.Threading.Thread.Sleep(300); // what the answers and closings started runs out here, not in the next test
                _s.Settle();
            }
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }

        /// <summary>The signed-in app, from home to the track cards (the landing menu's "Tracks").</summary>
        private void Tracks(string user = AppFixture.SeedUser)
        {
            _s = AppFixture.SignedIn(user);
            while (Stand.Popups().Any()) { Stand.PopPopup(); _s.Settle(); }
            Tap("البرامج التدريبية", "plus_icon");
            Tap(N(@"tap: \(image \S*plus_icon"), "Tracks"); // the menu button
            _s.Tap("Tracks");
            See("Browse courses", "not");
        }

        /// <summary>Waits (a loaded machine is slow) until the screen, its popups or dialogs show one of the texts; returns it, or null.</summary>
        private string See(params string[] texts)
        {
            string hit = null;
            Until(() => (hit = texts.FirstOrDefault((_s.Render() + string.Join("\n", Stand.Dialogs().Select(d => d.ToString()))).Contains)) != null);
            return hit;
        }
        private bool Until(System.Func<bool> done, int seconds = 20)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds) { System.Threading.Thread.Sleep(250); _s.Settle(); }
            return done();
        }
        /// <summary>Taps <paramref name="target"/>, then waits for <paramref name="expect"/> to show.</summary>
        private void Tap(string target, string expect) { try { _s.Tap(target); } catch (System.ArgumentException e) { Assert.Fail(e.Message + "\n" + Shown); } Assert.True(See(expect) != null, "no \"" + expect + "\":\n" + Shown); }

        /// <summary>The number of the <paramref name="i"/>th shown target (from the end when negative) whose line matches <paramref name="pattern"/>.</summary>
        private string N(string pattern, int i = 0)
        {
            var hits = System.Text.RegularExpressions.Regex.Matches(_s.Render(), @"\[(\d+)\] " + pattern);
            return hits[i < 0 ? hits.Count + i : i].Groups[1].Value;
        }
        private JObject Last(string table) => B.Store.Table(table).Last();

        /// <summary>A file on the phone for the file pickers.</summary>
        private static string Pdf()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "training-proof.pdf");
            System.IO.File.WriteAllText(path, "%PDF-1.4\n%%EOF\n");
            return path;
        }
        /// <summary>Chooses the file for the picker shown as <paramref name="picker"/>.</summary>
        private void Choose(string picker) { _s.File(Pdf()); Tap(picker, "training-proof.pdf"); }

        /// <summary>The survey step, when the wizard shows it: one answer, then "Next".</summary>
        private void Survey(string next = "Filtering courses")
        {
            if (See("ماهي الوسائل", next) != "ماهي الوسائل") return;
            _s.Tap("المدرسة");
            Tap("Next", next);
        }

        /// <summary>Track 1's "Browse courses" (confirming the data on the first visit) to the course's "Participation".</summary>
        private void Register(string course, string expect, int track = 1)
        {
            _s.Tap(N("button \"Browse courses\"", track - 1));
            if (See("Confirm", "Filter courses") == "Confirm") { _s.Tick(N(@"check \[ \]")); Tap("Confirm", "Filter courses"); }
            Survey();
            Tap("Filter", course);
            Tap(course, "Participation");
            _s.Tick(N(@"check \[ \]"));
            Tap("Participation", expect);
        }

        /// <summary>Physics camp (fees 1000) registered, its payment popup closed unpaid: back on the requests.</summary>
        private void PhysicsCamp()
        {
            Tracks();
            Register("Physics camp", "HybridWebViewPopup");
            Stand.PopPopup();
            Assert.True(See("My sharing requests") != null && _s.Page is ParticipationRequests, Shown);
        }

        /// <summary>The course's "Details" from the requests (ViewMyCourseDetails on track 1).</summary>
        private void Details() { Tap("Details", "Back"); Assert.True(_s.Page is ViewMyCourseDetails, Shown); }

        /// <summary>The bank-account form (its own popup, or the relocation's last step), filled and saved.</summary>
        private void BankData(string then)
        {
            _s.Pick(N("picker \"Bank type\""), 0);
            _s.Type("Bank name", "National bank");
            _s.Type("IBAN", "SA0380000000608010167519");
            Tap("Save", then);
        }

        [Fact]
        public void RegisterInATrackThenInACourseAndPay()
        {
            Tracks();
            Assert.Contains("Enrichment programs", _s.Render());
            Register("Physics camp", "HybridWebViewPopup");
            Assert.Equal(501, (int)B.Store.Table("TrainingRegistrations").Single(r => (int)r["UserId"] == 1)["NominationStudentID"]);
            Assert.Equal("CRS02", (string)Last("TrainingStudentCourses")["StatusCode"]);
            Assert.False((bool)Last("TrainingBills")["Paid"]);
            Stand.PopPopup(); // closed unpaid
            Assert.True(See("My sharing requests") != null && _s.Page is ParticipationRequests && _s.Render().Contains("Physics camp"), Shown);
        }

        [Fact] // the report is asked for, saved, then read back as awaiting the staff's decision
        public void AProgramNeedingApprovalAsksForTheReport()
        {
            Tracks();
            Register("Research online", "Upload Report File");
            _s.Answer("OK");
            See("UploadReportPage");
            Choose("The file");
            Tap("Save", "saved");
            _s.Answer("OK");
            Assert.Equal(1, (int)Last("TrainingReports")["ApprovalStatus"]["Id"]);
            Tap("Participation", "still suspended");
            Assert.DoesNotContain(B.Store.Table("TrainingStudentCourses"), s => (int)s["CourseID"] == 103);
        }

        [Fact]
        public void CourseDetailsShowTheInvoice()
        {
            PhysicsCamp();
            Details();
            Assert.DoesNotContain("رقم طلب الاسترجاع", _s.Render());   // no refund asked for
            Tap("Invoice Information", "pay/1");
            Assert.Single(B.Store.Table("TrainingBills"));
        }

        [Fact] // no reason, nothing sent; with one, the course awaiting payment is cancelled
        public void CancelACourseAwaitingPayment()
        {
            PhysicsCamp();
            Details();
            Tap("Cancel registration", "CancelCoursePopup");
            Tap(N("button \"Cancel registration\"", -1), "must be written");
            _s.Answer("OK");
            Assert.Equal("CRS02", (string)Last("TrainingStudentCourses")["StatusCode"]);
            _s.Type(N("editor"), "The dates do not suit me");
            _s.Tap(N("button \"Cancel registration\"", -1));
            Assert.True(Until(() => (string)Last("TrainingStudentCourses")["StatusCode"] == "CRS05"), Shown);
            Assert.Empty(B.Store.Table("TrainingRefunds"));
        }

        [Fact] // a paid course cancelled (bank data first), then its refund asked for
        public void AskForTheRefundOfACancelledPaidCourse()
        {
            PhysicsCamp();
            Last("TrainingBills")["Paid"] = true; // the student pays the bill
            Details();
            Tap("Cancel registration", "AddBankDataViewPopup");
            BankData("CancelCoursePopup");
            _s.Type(N("editor"), "The dates do not suit me");
            Tap(N("button \"Cancel registration\"", -1), "تم إلغاء التسجيل بنجاح");
            _s.Answer("حسناً");
            Assert.Equal("CRS04", (string)Last("TrainingStudentCourses")["StatusCode"]);
            Details();
            Tap("Request a refund", "RefundCourseView");
            Tap("Course refund", "The reason for retrieval must be chosen.");   // no reason picked yet: nothing is sent
            _s.Answer("OK");
            Tap("سبب الإسترجاع", "Schedule conflict");
            _s.Item(N("list"), 0);
            Tap("Course refund", "في إنتظار الموافقة");
            _s.Answer("OK");
            Assert.True(Until(() => (bool)Last("TrainingRefunds")["IsRefundRequestAdded"]), Shown);
            _s.Back(); Details();
            Assert.Contains("رقم طلب الاسترجاع", _s.Render());   // the refund asked for shows with the course
        }

        [Fact] // route B: the move's bank step raises no other popup; a move first left at that step is sent once
        public void MoveMyCourseToAnother()
        {
            PhysicsCamp();
            Details();
            void ToTheBankStep()
            {
                Tap("Relocate Request", "Chemistry camp");
                Assert.True(Stand.Popups().LastOrDefault() is RealocatePopup, Shown);
                Tap("Chemistry camp", "Relocate request");
                Assert.Contains("القيمة المطلوب سدادها", _s.Render());   // nothing was paid, so nothing is refunded
                _s.Tick(N(@"check \[ \]"));
                Tap(N(@"tap:\s*\n\s*""Relocate request"""), "IBAN");
            }
            ToTheBankStep();
            _s.Back(); _s.Back(); Details();   // closed at the bank step, then opened again
            ToTheBankStep();
            BankData("تم تقديم طلب النقل");
            Assert.DoesNotContain(Stand.Popups(), p => p is CancelCoursePopup);
            Assert.Equal("CRS07", (string)B.Store.Table("TrainingStudentCourses")[0]["StatusCode"]);
            Assert.Equal(102, (int)Last("TrainingStudentCourses")["CourseID"]);
            Assert.Single(B.Calls, c => c.Contains("RelocateStudentCourse"));
        }

        [Fact] // route A (Local programs): the relocation wizard opens past the answered survey
        public void MoveALocalCourseToAnother()
        {
            Tracks();
            Register("Math club", "My sharing requests", track: 2);
            Tap("Details", "Relocate Request");
            Tap("Relocate Request", "Filtering courses");
            Tap("Filter", "Statistics camp");
            Tap("Statistics camp", "Relocate request");
            _s.Tick(N(@"check \[ \]"));
            Tap("Relocate request", "Transfer completed successfully.");
            Assert.Equal("CRS07", (string)B.Store.Table("TrainingStudentCourses")[0]["StatusCode"]);
            Assert.Equal(202, (int)Last("TrainingStudentCourses")["CourseID"]);
        }

        [Fact] // a Passport-verified user's exemption, then the pending request cancelled before browsing
        public void RequestAFeeExemption()
        {
            Tracks(Passport);
            Tap("Requests to participate", "Partial Exemption");
            Tap("Partial Exemption", "ExemptionView");
            Assert.Contains("The request has not yet been sent", _s.Render());
            Tap(N("tap: \"Yes\""), "Identification files");
            Choose("Identification files");
            foreach (var i in new[] { 1, 2, 3 }) _s.Tap(N("tap: \"No\"", i));
            _s.Tap(N("tap: \"Yes\"", -1)); // a partial fee waiver
            Tap("Save", "Exemption Request sent successfully");
            _s.Answer("Ok");
            Assert.Equal("ESC01", (string)Last("TrainingExemptions")["ExemptionStatusCode"]);
            _s.Back();
            Tap("Browse courses", "Cancelling order");
            _s.Answer("Cancelling order");
            Assert.True(Until(() => (string)Last("TrainingExemptions")["ExemptionStatusCode"] == "ESC05"), Shown);
        }

        [Fact] // the exemption for a Fund-verified user: the browse wizard's Partial Exemption step sends the request
        public void TheBrowseWizardAsksAFundUserForTheExemption()
        {
            Tracks("fund-trainee@portal.example");
            _s.Tap("Browse courses");
            Survey("Request for exemption");
            Tap(N("tap: \"Yes\""), "Identification files");
            Choose("Identification files");
            foreach (var i in new[] { 1, 2, 3 }) _s.Tap(N("tap: \"No\"", i));
            _s.Tap(N("tap: \"Yes\"", -1)); // a partial fee waiver
            Tap("Next", "تم تقديم طلب إعفاء بنجاح");
            Assert.Equal(41, (int)Last("TrainingExemptions")["RegistrationID"]);
        }

        [Fact] // the track registration wizard, on both tracks
        public void TrackRegistrationWizard()
        {
            Tracks();
            Tap(N("button \"Requests to participate\"", -1), "Register first"); // Local programs
            _s.Answer("OK");
            Tap("Next", "Track recording successful.");
            _s.Answer("OK");
            Tap(N("button \"Requests to participate\""), "Register first"); // Enrichment programs
            _s.Answer("OK");
            Tap("Next", "School");
            _s.Tap("School");
            Tap("Next", "Track recording successful.");
            Assert.Equal(new[] { 1, 2 }, B.Store.Table("TrainingRegistrations").Where(r => (int)r["UserId"] == 1).Select(r => (int)r["ProgramTrackID"]).OrderBy(t => t));
        }

        [Fact] // the transportation request of a paid course opens its web page
        public void TransportationRequestOpensItsWebPage()
        {
            PhysicsCamp();
            Last("TrainingBills")["Paid"] = true; // the student pays the bill
            Details();
            _s.Tap("Transportation");
            Assert.True(Until(() => Xamarin.Essentials.DeviceRequests.All.Any(u => u.Contains("registration.portal.example/TrainingCourses/#/Courses/TransportationRequest/1/101/1"))), Shown);
        }

        [Fact] // a registration that asked for an exemption whose request was never sent
        public void AnUnsentExemptionRequestOpensANewOne()
        {
            Tracks(Passport);
            Tap("Browse courses", "Upload another request");
            _s.Answer("Upload another request");
            Assert.True(See("AddRequestForExemption") != null && _s.Page is AddRequestForExemption, Shown);
            Assert.Matches("\"ID Number\"\\s*\"4040404040\"", _s.Render());   // his ID number (seed user 40's YakeenID)
            foreach (var picker in new[] { "Proof file", "Student ID", "The identity of a guardian" })
            {
                _s.File(Pdf());
                _s.Tap(picker);
            }
            Tap("Send the request", "Exemption Request sent successfully");
            Assert.Equal(40, (int)Last("TrainingExemptions")["RegistrationID"]);
        }
    }
}
