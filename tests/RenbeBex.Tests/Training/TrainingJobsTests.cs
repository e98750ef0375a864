// The training part's jobs (issue 8) from the app's start: home -> "البرامج التدريبية" -> landing menu "Tracks"
// -> the track cards, then the pages their buttons open, on the host stand-in (Screen) and the backend stand-in.
// The seed user (ID 1) is nominated in tracks 1 and 2 (data/training-nominations.json); courses, programs and
// switches come from data/training-lookups.json.
using System.Linq;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.ViewModels.Training;
using RenbeBex.Views.Training.CourseDetails;
using RenbeBex.Views.Training.NewExemptionRequest;
using RenbeBex.Views.Training.StudentRequests;
using RenbeBex.Views.WebViews.Payment;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Training
{
    public class TrainingJobsTests : System.IDisposable
    {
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
        private void Tracks(PortalBackend backend = null, int verificationType = 0)
        {
            _s = AppFixture.SignedIn(backend: backend);
            if (verificationType != 0) SharedStatuses.Ibda.IbdaUser.VerificationType = verificationType;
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

        /// <summary>The number of the first shown target whose line matches <paramref name="pattern"/>.</summary>
        private string N(string pattern) => System.Text.RegularExpressions.Regex.Match(_s.Render(), @"\[(\d+)\] " + pattern).Groups[1].Value;
        private void Exec(System.Windows.Input.ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); _s.Settle(); System.Threading.Thread.Sleep(300); _s.Settle(); }
        private JObject Last(string table) => B.Store.Table(table).Last();

        /// <summary>A registration in track 1 and one course in it (101), as the backend holds them.</summary>
        private static PortalBackend Registered(bool paid = false, string status = null, bool exempt = false)
        {
            var b = new PortalBackend();
            var reg = b.Store.Insert("TrainingRegistrations", new JObject { ["UserId"] = 1, ["ProgramTrackID"] = 1, ["NominationStudentID"] = 501, ["IsRequestingExemption"] = exempt, ["User"] = new JObject { ["UserId"] = 1 } });
            var sc = b.Store.Insert("TrainingStudentCourses", new JObject { ["UserId"] = 1, ["RegistrationID"] = reg, ["CourseID"] = 101, ["ProgramID"] = 11,
                ["ProgramTrackID"] = 1, ["StatusCode"] = status ?? (paid ? "CRS01" : "CRS02"), ["FeesWhenRegistered"] = 1000m, ["NeedTransportation"] = false });
            if (paid) b.Store.Insert("TrainingBills", new JObject { ["ServicesID"] = 3, ["UserId"] = 1, ["SystemUniqueID"] = sc, ["Amount"] = 1000m, ["Paid"] = true });
            return b;
        }

        /// <summary>Track 1's "Requests to participate", then the course's "Details".</summary>
        private CourseDetailsWithPaymentViewModel Details(PortalBackend backend)
        {
            Tracks(backend);
            Tap("Requests to participate", "Details");
            Tap("Details", "Back");
            Assert.True(_s.Page is ViewMyCourseDetails, Shown);
            return (CourseDetailsWithPaymentViewModel)_s.Page.BindingContext;
        }

        /// <summary>The survey step, when the wizard shows it: one answer, then "Next".</summary>
        private void Survey()
        {
            if (See("كيف عرفت", "Filtering courses") != "كيف عرفت") return;
            _s.Tap("كيف عرفت");
            Exec(((TrainingViewCoursesVm)((ContentPage)_s.Page).Content.BindingContext).SubmitSurveyCommand); // "Next"
            Assert.True(See("Filtering courses") != null, Shown);
        }

        [Fact] // training-1, training-2
        public void RegisterInATrackThenInACourseAndPay()
        {
            Tracks();
            Assert.Contains("Enrichment programs", _s.Render());
            Tap("Browse courses", "Confirm");
            _s.Tick(N(@"check \[ \]"));
            Tap("Confirm", "Filter");
            Assert.Equal(501, (int)Last("TrainingRegistrations")["NominationStudentID"]);
            Survey();
            Tap("Filter", "Physics camp");
            Tap("Physics camp", "1150");
            _s.Tick(N(@"check \[ \]"));
            Tap("Participation", "HybridWebViewPopup");
            Assert.Equal("CRS02", (string)Last("TrainingStudentCourses")["StatusCode"]);
            Assert.False((bool)Last("TrainingBills")["Paid"]);
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Stand.PopPopup(); // closed unpaid
            Assert.True(See("My sharing requests") != null && _s.Page is ParticipationRequests && _s.Render().Contains("Physics camp"), Shown);
        }

        [Fact]
        public void WithoutANominationNoTrackIsShown()
        {
            var b = new PortalBackend();
            b.Store.Table("training-nominations").Clear();
            Tracks(b);
            Assert.True(((TrainingLandingVm)((ContentPage)_s.Page).Content.BindingContext).IsTracksNotExist, Shown);
        }

        [Fact] // training-3
        public void AProgramNeedingApprovalAsksForTheReport()
        {
            Tracks(Registered());
            Tap("Browse courses", "Filter");
            Survey();
            Tap("Filter", "Research online");
            Tap("Research online", "Participation");
            _s.Tick(N(@"check \[ \]"));
            Tap("Participation", "Upload Report File");
            _s.Answer("OK");
            See("UploadReportPage");
            var report = (UploadReportVm)_s.Page.BindingContext;
            report.AgreementRequest.FileUrl = "/TrainingCourses/report.pdf";
            Exec(report.SaveCommand);
            See("Alert");
            _s.Answer("OK");
            Assert.Equal(1, (int)Last("TrainingReports")["ApprovalStatus"]["Id"]);
            Assert.DoesNotContain(B.Store.Table("TrainingStudentCourses"), s => (int)s["CourseID"] == 103);
        }

        [Fact] // training-4
        public void MyParticipationRequestsAreListed()
        {
            Tracks(Registered());
            Tap("Requests to participate", "Physics camp");
            Assert.IsType<ParticipationRequests>(_s.Page);
        }

        [Fact]
        public void RequestsBeforeRegisteringAskToRegisterFirst()
        {
            Tracks();
            Tap("Requests to participate", "Register first");
        }

        [Fact] // training-5, training-6
        public void CourseDetailsOfferPaymentThenTheInvoice()
        {
            Details(Registered());
            Assert.DoesNotContain("Invoice Information", _s.Render());
            Tap("Payment", "HybridWebViewPopup");
            Assert.False((bool)Last("TrainingBills")["Paid"]);
            Stand.PopPopup(); // closed unpaid: back to the requests
            Assert.NotNull(See("My sharing requests"));
            Tap("Details", "Invoice Information");
            Assert.DoesNotContain("\"Payment\"", _s.Render());
            Tap("Invoice Information", "pay/1");
            Assert.Single(B.Store.Table("TrainingBills"));
        }

        [Fact] // training-7
        public void CancelACourseAwaitingPayment()
        {
            var vm = Details(Registered());
            Tap("Cancel registration", "CancelCoursePopup");
            Exec(vm.CancelCourseCommand);
            Assert.Equal("CRS02", (string)Last("TrainingStudentCourses")["StatusCode"]); // no reason, nothing sent
            vm.CancelReason = "Schedule";
            Exec(vm.CancelCourseCommand);
            Assert.True(Until(() => (string)Last("TrainingStudentCourses")["StatusCode"] == "CRS05"), Shown);
            Assert.Empty(B.Store.Table("TrainingRefunds"));
        }

        [Fact] // training-8
        public void AskForTheRefundOfACancelledPaidCourse()
        {
            var b = Registered(paid: true, status: "CRS04");
            b.Store.Insert("UserBankAccounts", new JObject { ["UserID"] = 1, ["IBAN"] = "SA00" });
            b.Store.Insert("TrainingRefunds", new JObject { ["StudentCourseID"] = 1, ["UserId"] = 1, ["ProgramTrackID"] = 1, ["TotalRefund"] = 1000m, ["IsRefundRequestAdded"] = false });
            var vm = Details(b);
            Tap("Request a refund", "RefundCourseView");
            vm.RefundReason = vm.RefundReasons[0];
            Exec(vm.RefundCourseExecuteCommand);
            Assert.True(Until(() => (bool)Last("TrainingRefunds")["IsRefundRequestAdded"]), Shown);
        }

        [Fact] // training-9
        public void MoveMyCourseToAnother()
        {
            var b = Registered();
            b.Store.Insert("UserBankAccounts", new JObject { ["UserID"] = 1, ["IBAN"] = "SA00" });
            Details(b);
            Tap("Relocate Request", "Chemistry camp");
            Assert.True(Stand.Popups().LastOrDefault() is RealocatePopup, Shown);
            _s.Tap("Chemistry camp");
            var move = (CoursesRealocationVm)((RealocatePopup)Stand.Popups().Last()).FindByName<StackLayout>("LytContent").Children[0].BindingContext;
            Exec(move.MoveToNext);
            Exec(move.MoveToNext);
            Assert.True(Until(() => (string)B.Store.Table("TrainingStudentCourses")[0]["StatusCode"] == "CRS07"), Shown);
            Assert.Equal(102, (int)Last("TrainingStudentCourses")["CourseID"]);
        }

        [Fact] // training-10
        public void RequestAFeeExemption()
        {
            Tracks(Registered(), (int)RenbeBex.ViewModels.Training.Enums.VerificationType.Passport);
            Tap("Requests to participate", "Partial Exemption");
            Tap("Partial Exemption", "ExemptionView");
            var page = (ExemptionView)_s.Page;
            page.ExemptModel.IsFamiliesRegisteredInSocialSecurity = true;
            page.ExemptModel.FamiliesRegisteredInSocialSecurityReportURL = "/x.pdf";
            page.ExemptModel.IsRelatedToCharities = page.ExemptModel.IsSonsOfMartyrs = page.ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument = false;
            Exec(page.SubmitExemptionCommand);
            Assert.True(Until(() => B.Store.Table("TrainingExemptions").Any(x => (string)x["ExemptionStatusCode"] == "ESC01")), Shown);
        }

        [Fact] // training-11
        public void TrackRegistrationWizard()
        {
            Tracks();
            Tap((int.Parse(N("button \"Requests to participate\"")) + 2).ToString(), "Register first"); // track 2's
            _s.Answer("OK");
            Assert.True(Until(() => ((ContentPage)_s.Page).Content?.BindingContext is TrainingRegistrationVm), Shown);
            var vm = (TrainingRegistrationVm)((ContentPage)_s.Page).Content.BindingContext;
            Exec(vm.MoveToNext);
            Exec(vm.MoveToNext);
            Assert.True(See("Track recording successful.") != null, Shown);
            Assert.Equal(2, (int)Last("TrainingRegistrations")["ProgramTrackID"]);
        }

        [Fact] // training-13: a registration that asked for an exemption whose request was never sent
        public void AnUnsentExemptionRequestOpensANewOne()
        {
            Tracks(Registered(exempt: true));
            Tap("Browse courses", "Upload another request");
            _s.Answer("Upload another request");
            Assert.True(See("AddRequestForExemption") != null && _s.Page is RenbeBex.Views.Training.Registration.AddRequestForExemption, Shown);
        }

        [Fact]
        public void APendingExemptionRequestCanBeCancelledBeforeBrowsing()
        {
            var b = Registered(exempt: true);
            b.Store.Insert("TrainingExemptions", new JObject { ["UserId"] = 1, ["ProgramTrackID"] = 1, ["RegistrationID"] = 1, ["ExemptionStatusCode"] = "ESC01" });
            Tracks(b);
            Tap("Browse courses", "Cancelling order");
            _s.Answer("Cancelling order");
            Assert.True(Until(() => (string)Last("TrainingExemptions")["ExemptionStatusCode"] == "ESC05"), Shown);
        }

        [Fact] // training-12
        public void TransportationRequestOpensItsWebPage()
        {
            Details(Registered(paid: true));
            _s.Tap("Transportation");
            Assert.True(Until(() => Xamarin.Essentials.DeviceRequests.All.Any(u => u.Contains("registration.portal.example/TrainingCourses/#/Courses/TransportationRequest/1/101/1"))), Shown);
        }
    }
}
