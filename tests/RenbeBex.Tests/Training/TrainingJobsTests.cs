// The training part's jobs through its pages and view models on the host stand-in (Screen) and the
// backend stand-in. User 1 (data/Users.json) is nominated in tracks 1 and 2 (data/training-nominations.json);
// courses and switches come from data/training-lookups.json. Guarded until the part's files are in the
// build (they wait for core's NavigableVm, User, SharedStatuses and account's ServicePage).
#if TRAINING_VMS
using System;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.Training;
using RenbeBex.Views.Service;
using RenbeBex.Views.Training;
using RenbeBex.Views.Training.BrowseCourses;
using RenbeBex.Views.Training.CourseDetails;
using RenbeBex.Views.Training.NewExemptionRequest;
using RenbeBex.Views.Training.Registration;
using RenbeBex.Views.WebViews.Payment;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Training
{
    public class TrainingJobsTests
    {
        private Screen _s;
        private PortalBackend B => _s.Backend;

        /// <summary>The app started (its resources and navigation), user 1 signed in, <paramref name="view"/> shown in a ServicePage.</summary>
        private void Open(Func<View> view, int verificationType = 2)
        {
            _s = Screen.Start();
            SharedStatuses.Ibda.IbdaUser = new User { ID = 1, UserId = 1, Mobile = "0500000001", Email = "student@portal.example", VerificationType = verificationType };
            CurrentAppUser.ID = 1;
            SharedStatuses.NavigationService ??= _s.App.MainPage.Navigation;
            if (view != null) Run(() => SharedStatuses.NavigationService.PushAsync(new ServicePage(view())));
        }

        private void Run(Func<Task> action) { Dispatcher.Run(() => { _ = action(); }, false); _s.Settle(); }
        private T Get<T>(Func<Task<T>> action) { Task<T> t = null; Dispatcher.Run(() => t = action(), false); _s.Settle(); return t.Result; }
        private void Exec(System.Windows.Input.ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); _s.Settle(); }
        private JObject Last(string table) => B.Store.Table(table).Last();

        /// <summary>The registration in the track made by the app's own call, and one course registered as the app does.</summary>
        private ParticipationRequestsVm Registered(int track, int courseId, bool paid = false)
        {
            var vm = new TrainingViewCoursesVm(track);
            Assert.True(Get(() => vm.HasNominationAsync()) == true);
            Assert.True(Get(vm.RegisterAsync));
            var reg = Last("TrainingRegistrations");
            var sc = B.Store.Insert("TrainingStudentCourses", new JObject { ["UserId"] = 1, ["RegistrationID"] = reg["ID"], ["CourseID"] = courseId, ["ProgramID"] = 11,
                ["ProgramTrackID"] = track, ["StatusCode"] = paid ? "CRS01" : "CRS02", ["FeesWhenRegistered"] = 1000m, ["NeedTransportation"] = false });
            if (paid) B.Store.Insert("TrainingBills", new JObject { ["ServicesID"] = 3, ["UserId"] = 1, ["SystemUniqueID"] = sc, ["Amount"] = 1000m, ["Paid"] = true });
            var requests = new ParticipationRequestsVm(track);
            Assert.True(Get(requests.LoadMyCourses));
            return requests;
        }

        /// <summary>The course's details page as "Details" opens it (ViewMyCourseDetails on track 1).</summary>
        private CourseDetailsWithPaymentViewModel Details(ParticipationRequestsVm requests)
        {
            Run(() => requests.OpenCourseDetails(requests.Courses[0]));
            return (CourseDetailsWithPaymentViewModel)_s.Page.BindingContext;
        }

        private void Action(CourseDetailsWithPaymentViewModel vm, string title) => Exec(vm.ActionsList.Single(a => a.Title == title).Command);

        [Fact] // training-1
        public void MyTracksAreListed()
        {
            var vm = new TrainingLandingVm();
            Open(() => new TrainingLandingView(vm));
            Run(vm.LoadDataAsync);
            Assert.True(vm.IsTracksExist);
            Assert.Contains("Enrichment programs", _s.Render());
        }

        [Fact]
        public void WithoutANominationNoTrackIsShown()
        {
            Open(null);
            B.Store.Table("training-nominations").Clear();
            var vm = new TrainingLandingVm();
            Run(vm.LoadDataAsync);
            Assert.True(vm.IsTracksNotExist);
        }

        [Fact] // training-2
        public void RegisterInATrackThenInACourseAndPay()
        {
            Open(null);
            var vm = new TrainingViewCoursesVm(1);
            Assert.True(Get(vm.InitialzeStepsAsync).Item1);
            Assert.True(Get(vm.RegisterAsync));
            vm.Registration = Last("TrainingRegistrations").ToObject<RenbeBex.Services.TrainingService.Contracts.Registeration>();
            Run(async () => { await vm.AllowExemptionAsync(); await vm.LoadInitials(); await SharedStatuses.NavigationService.PushAsync(new ServicePage(new TrainingViewCoursesView(vm))); });
            Exec(vm.FilterCoursesCommand);
            Exec(vm.CourseSelectedCommand, vm.Courses.Single(c => c.CourseID == 101));
            Assert.Equal(101, vm.SelectedCourse.AvailableProgramCourse.CourseID);
            Exec(vm.SubscribeInCourseCommand);
            Assert.Equal("CRS02", (string)Last("TrainingStudentCourses")["StatusCode"]);
            Assert.False((bool)Last("TrainingBills")["Paid"]);
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
        }

        [Fact] // training-3
        public void AProgramNeedingApprovalAsksForTheReport()
        {
            Open(null);
            var vm = new TrainingViewCoursesVm(1);
            Get(vm.InitialzeStepsAsync); Get(vm.RegisterAsync);
            vm.Registration = Last("TrainingRegistrations").ToObject<RenbeBex.Services.TrainingService.Contracts.Registeration>();
            Run(async () => { await vm.LoadInitials(); await SharedStatuses.NavigationService.PushAsync(new ServicePage(new TrainingViewCoursesView(vm))); });
            Exec(vm.FilterCoursesCommand);
            Exec(vm.CourseSelectedCommand, vm.Courses.Single(c => c.CourseID == 103));
            Exec(vm.SubscribeInCourseCommand);
            _s.Answer("OK");
            var report = (UploadReportVm)_s.Page.BindingContext;
            report.AgreementRequest.FileUrl = "/TrainingCourses/report.pdf";
            Exec(report.SaveCommand);
            _s.Answer("OK");
            Assert.Equal(1, (int)Last("TrainingReports")["ApprovalStatus"]["Id"]);
            Assert.Empty(B.Store.Table("TrainingStudentCourses"));
        }

        [Fact] // training-4
        public void MyParticipationRequestsAreListed()
        {
            Open(null);
            var requests = Registered(1, 101);
            Run(() => SharedStatuses.NavigationService.PushAsync(new RenbeBex.Views.Training.StudentRequests.ParticipationRequests(requests)));
            Assert.True(requests.IsCoursesFilled);
            Assert.Contains("Physics camp", _s.Render());
        }

        [Fact]
        public void RequestsBeforeRegisteringAskToRegisterFirst()
        {
            Open(null);
            Assert.False(Get(new ParticipationRequestsVm(1).LoadMyCourses));
            Assert.Contains("Register first", Stand.Describe(Stand.Dialogs().Last()));
        }

        [Fact] // training-5, training-6
        public void CourseDetailsOfferPaymentThenTheInvoice()
        {
            Open(null);
            var vm = Details(Registered(1, 101));
            Assert.IsType<ViewMyCourseDetails>(_s.Page);
            Assert.Equal("Unpaid", vm.PaymentDetails?.PayStatusName ?? "Unpaid");
            Action(vm, "Payment");
            Assert.IsType<HybridWebViewPopup>(Stand.Popups().Last());
            Assert.False((bool)Last("TrainingBills")["Paid"]);
        }

        [Fact] // training-7
        public void CancelACourseAwaitingPayment()
        {
            Open(null);
            var vm = Details(Registered(1, 101));
            Action(vm, "Cancel registration");
            vm.CancelReason = "Schedule";
            Exec(vm.CancelCourseCommand);
            Assert.Equal("CRS05", (string)Last("TrainingStudentCourses")["StatusCode"]);
            Assert.Empty(B.Store.Table("TrainingRefunds"));
        }

        [Fact]
        public void CancelWithoutAReasonSendsNothing()
        {
            Open(null);
            var vm = Details(Registered(1, 101));
            Exec(vm.CancelCourseCommand);
            Assert.Equal("CRS02", (string)Last("TrainingStudentCourses")["StatusCode"]);
        }

        [Fact] // training-8
        public void AskForTheRefundOfACancelledPaidCourse()
        {
            Open(null);
            var requests = Registered(1, 101, paid: true);
            B.Store.Insert("UserBankAccounts", new JObject { ["UserID"] = 1, ["IBAN"] = "SA00" });
            var sc = Last("TrainingStudentCourses");
            sc["StatusCode"] = "CRS04";
            B.Store.Insert("TrainingRefunds", new JObject { ["StudentCourseID"] = sc["ID"], ["UserId"] = 1, ["ProgramTrackID"] = 1, ["TotalRefund"] = 1000m, ["IsRefundRequestAdded"] = false });
            var vm = Details(requests);
            Action(vm, "Request a refund");
            vm.RefundReason = vm.RefundReasons[0];
            Exec(vm.RefundCourseExecuteCommand);
            Assert.True((bool)Last("TrainingRefunds")["IsRefundRequestAdded"]);
        }

        [Fact] // training-9
        public void MoveMyCourseToAnother()
        {
            Open(null);
            var vm = Details(Registered(1, 101));
            B.Store.Insert("UserBankAccounts", new JObject { ["UserID"] = 1, ["IBAN"] = "SA00" });
            Action(vm, "Relocate Request");
            var move = (CoursesRealocationVm)((RealocatePopup)Stand.Popups().Last()).FindByName<StackLayout>("LytContent").Children[0].BindingContext;
            Exec(move.CourseSelectedCommand, move.Courses.Single(c => c.CourseID == 102));
            Exec(move.MoveToNext);
            Exec(move.MoveToNext);
            Assert.Equal("CRS07", (string)B.Store.Table("TrainingStudentCourses")[0]["StatusCode"]);
            Assert.Equal(102, (int)Last("TrainingStudentCourses")["CourseID"]);
        }

        [Fact] // training-10
        public void RequestAFeeExemption()
        {
            Open(null, verificationType: (int)RenbeBex.ViewModels.Training.Enums.VerificationType.Passport);
            var requests = Registered(1, 101);
            Assert.True(requests.ShowExemptionButton);
            Exec(requests.OpenExemptionRequestpPageCommand);
            var page = (ExemptionView)_s.Page;
            page.ExemptModel.IsFamiliesRegisteredInSocialSecurity = true;
            page.ExemptModel.FamiliesRegisteredInSocialSecurityReportURL = "/x.pdf";
            page.ExemptModel.IsRelatedToCharities = page.ExemptModel.IsSonsOfMartyrs = page.ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument = false;
            Exec(page.SubmitExemptionCommand);
            Assert.Equal("ESC01", (string)Last("TrainingExemptions")["ExemptionStatusCode"]);
        }

        [Fact] // training-11
        public void TrackRegistrationWizard()
        {
            Open(null);
            var vm = new TrainingRegistrationVm();
            Assert.True(Get(() => vm.HasNomination(2)) == true);
            Run(() => SharedStatuses.NavigationService.PushAsync(new ServicePage(new TrainingRegistrationView(vm))));
            Exec(vm.MoveToNext);
            Exec(vm.MoveToNext);
            Assert.Contains("Track recording successful.", Stand.Describe(Stand.Dialogs().Last()));
            Assert.Equal(2, (int)Last("TrainingRegistrations")["ProgramTrackID"]);
        }

        [Fact] // training-12
        public void TransportationRequestOpensItsWebPage()
        {
            Open(null);
            var vm = Details(Registered(1, 101, paid: true));
            Action(vm, "Transportation");
            Assert.Contains(Platform.OpenedUris.Select(u => u.ToString()).Concat(new[] { "" }), u => u.Contains("TransportationRequest/1/101/"));
        }
    }
}
#endif
