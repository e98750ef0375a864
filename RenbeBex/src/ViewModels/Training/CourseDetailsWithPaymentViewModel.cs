/*
 * Loads one registered course for the current student and decides which actions its details screen
 * offers. InitializeDataAsync fetches the course by CourseId and RegId and passes it through
 * SetCourseActionButtons. That method asks configuration and allowed-status services, keyed by
 * TrackId, which of cancel, refund, relocate, payment, invoice, transportation and health
 * questionnaire apply, and it also copies refund data onto the course. Terms text and payment
 * details are loaded after that. The commands then use CurrentCourse, _refundId and the shared
 * user to cancel, request refunds, relocate or open payment pages, and most of them navigate back
 * when they succeed.
 */
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using RenbeBex.Services.UserProfileService;
using RenbeBex.UserControls;
using RenbeBex.Views.Account.BankData;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Training.Refund;
using RenbeBex.Views.WebViews.Payment;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Training
{
    /// <summary>
    /// Derives from NavigableVm and overrides its wizard members. The view binds to the boolean
    /// flags and to ActionsList, which SetCourseActionButtons recomputes on each
    /// InitializeDataAsync call.
    /// </summary>
    public class CourseDetailsWithPaymentViewModel : NavigableVm
    {
        /// <summary>
        /// Used only by BankDataViewPopup_SavedAndSent to check whether the user has a bank
        /// account.
        /// </summary>
        UserProfileService userProfileClient;
        /// <summary>
        /// Each constructor creates one popup instance and subscribes SavedAndSent to it once.
        /// ExitCourseCommand pushes this same instance every time, so repeated cancel attempts do
        /// not stack handlers.
        /// </summary>
        AddBankDataViewPopup bankDataViewPopup;

        /// <summary>
        /// SetCourseActionButtons edits this list in place with Clear and Add and does not call the
        /// setter, so those edits raise no change notification through SetProperty.
        /// </summary>
        public List<CommandData> ActionsList
        {
            get => _actionsList;
            set => SetProperty(ref _actionsList, value);
        }

        public PaymentDetails PaymentDetails
        {
            get => _paymentDetails;
            set => SetProperty(ref _paymentDetails, value);
        }

        public List<LookupValue> RefundReasons
        {
            get => _refundReasons;
            set => SetProperty(ref _refundReasons, value);
        }

        public LookupValue RefundReason
        {
            get => _refundReason;
            set => SetProperty(ref _refundReason, value);
        }

        /// <summary>
        /// Each of the Is...Allowed flags starts from a configuration switch or a course field, and
        /// SetCourseActionButtons then narrows it with service checks.
        /// </summary>
        public bool IsRelocateAllowed
        {
            get => _isRelocateAllowed;
            set => SetProperty(ref _isRelocateAllowed, value);
        }

        public bool IsRefundDataVisible
        {
            get => _isRefundDataVisible;
            set => SetProperty(ref _isRefundDataVisible, value);
        }

        public bool HasRefundRequest
        {
            get => _hasRefundRequest;
            set => SetProperty(ref _hasRefundRequest, value);
        }

        public bool IsRefundAllowed
        {
            get => _isRefundAllowed;
            set => SetProperty(ref _isRefundAllowed, value);
        }

        /// <summary>
        /// This is a plain auto-property with no change notification. RefundCourseExecuteCommand
        /// returns immediately while it is true, so a second refund request is never sent from this
        /// screen.
        /// </summary>
        public bool IsRefundRequestAdded
        {
            get;
            set;
        }

        public bool IsCancelAllowed
        {
            get => _isCancelAllowed;
            set => SetProperty(ref _isCancelAllowed, value);
        }

        public bool IsViewPaymentAllowed
        {
            get => _isViewPaymentAllowed;
            set => SetProperty(ref _isViewPaymentAllowed, value);
        }

        public bool IsStartPaymentAllowed
        {
            get => _isStartPaymentAllowed;
            set => SetProperty(ref _isStartPaymentAllowed, value);
        }

        public bool ShowRefundRequestButton
        {
            get => _showRefundRequestButton;
            set => SetProperty(ref _showRefundRequestButton, value);
        }

        /// <summary>
        /// An empty string means the ID has not been fetched yet. EncryptUserIdAsync calls the
        /// service only while the value still equals string.Empty, so the ID is fetched at most
        /// once per instance once a call succeeds.
        /// </summary>
        public string EncryptedUserId { get; set; } = string.Empty;
        public int CourseId { get; set; }
        public int RegId { get; set; }
        /// <summary>
        /// Neither constructor sets TrackId, so it stays 0 unless the caller assigns it before
        /// InitializeDataAsync. Every configuration, allowed-status and lookup query below passes
        /// it.
        /// </summary>
        public int TrackId { get; set; }
        /// <summary>
        /// Reads the shared user on each access, so it always reflects the currently signed-in
        /// user.
        /// </summary>
        public User CurrentUser
        {
            get { return SharedStatuses.Ibda.IbdaUser; }
        }


        /// <summary>
        /// SetCourseActionButtons also creates its own StudentsCoursesClient for the cancel and
        /// relocate queries, while the refund query uses this field.
        /// </summary>
        StudentsCoursesClient _studentsCoursesClient = new StudentsCoursesClient();
        private readonly RegisterationClient _registrationClient = new RegisterationClient();
        PaymentClient _paymentClient = new PaymentClient();

        public AvailableProgramCourseV2 CurrentCourse { get => _course; set => SetProperty(ref _course, value); }
        /// <summary>The course and its refund flag as the shared payment card (_PaymentDetails) binds them.</summary>
        public AvailableCoursesForStudentDetailed Course => new AvailableCoursesForStudentDetailed { AvailableProgramCourse = CurrentCourse, IsRefundDataVisible = IsRefundDataVisible };
        public string CourseClassesString { get => _courseClassesString; set => SetProperty(ref _courseClassesString, value); }

        private AvailableProgramCourseV2 _course;
        private string _courseClassesString;
        /// <summary>
        /// Holds the ID of the refund record found by SetCourseActionButtons and stays 0 when no
        /// record is found. RefundCourseExecuteCommand sends this value.
        /// </summary>
        private int _refundId;
        private bool _isRelocateAllowed;
        private bool _hasRefundRequest;
        private bool _isCancelAllowed;
        private bool _isRefundAllowed;
        private bool _isViewPaymentAllowed;
        private bool _isStartPaymentAllowed;
        private bool _isRefundDataVisible;
        private List<LookupValue> _refundReasons;
        private LookupValue _refundReason;
        private bool _showRefundRequestButton;
        private string _cancelReason;
        private PaymentDetails _paymentDetails;
        private List<CommandData> _actionsList = new List<CommandData>();

        /// <summary>
        /// This constructor leaves CourseId and RegId at 0, so they must be set before
        /// InitializeDataAsync runs.
        /// </summary>
        public CourseDetailsWithPaymentViewModel()
        {
            userProfileClient = new UserProfileService();

            bankDataViewPopup = new AddBankDataViewPopup();
            bankDataViewPopup.SavedAndSent += BankDataViewPopup_SavedAndSent;
        }

        public CourseDetailsWithPaymentViewModel(int courseId, int regId)
        {
            CourseId = courseId;
            RegId = regId;

            userProfileClient = new UserProfileService();

            bankDataViewPopup = new AddBankDataViewPopup();
            bankDataViewPopup.SavedAndSent += BankDataViewPopup_SavedAndSent;
        }

        /// <summary>
        /// Runs inside ServiceCaller.CallServiceFunction, and the returned 0 is only a placeholder
        /// result. Nothing happens unless the result code equals Founded and the list is non-empty.
        /// Only the first course is used.
        /// </summary>
        public async Task InitializeDataAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var coursesResponse = await _studentsCoursesClient.GetMyCoursesAsync(CourseId, RegId);
                if (coursesResponse.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    if (coursesResponse.ResultObject.Any())
                    {
                        var course = coursesResponse.ResultObject.FirstOrDefault();

                        // Actions are computed on the local course before CurrentCourse is
                        // assigned. Commands that read CurrentCourse, such as payment,
                        // transportation and cancel, work only after the assignment below.
                        course = await SetCourseActionButtons(course);

                        if (course.CourseClasses.Any())
                        {
                            // Joins class names one per line. For example, classes "A" and "B"
                            // become "A" followed by Environment.NewLine and then "B". An empty
                            // class list leaves the previous string unchanged.
                            CourseClassesString = string.Join(Environment.NewLine, course.CourseClasses.Select(a => { return a.EducationalClassName; }).ToList());
                        }

                        var result = await _studentsCoursesClient.GenerateAvailableCoursesForStudentDetailedAsync(course.CourseID,
                               SharedStatuses.Ibda.IbdaUser.ID,
                               TrackId,
                               course.ProgramID, RegId);

                        // Only the two terms fields are copied from the detailed result. When the
                        // result object is null, the course keeps its own values.
                        if (result.ResultObject != null)
                        {
                            course.TermsAndConditionsUrl = result.ResultObject.TermsAndConditionsUrl;
                            course.ConditionAndTermsText = result.ResultObject.ConditionAndTermsText;
                        }

                        CurrentCourse = course;

                        // Payment details are looked up by the StudentCourseID of the course that
                        // was just assigned.
                        var paymentDetailsResponse = await _paymentClient.GetStudentCoursePaymentsAsync(CurrentCourse.StudentCourseID);
                        this.PaymentDetails = paymentDetailsResponse.ResultObject;
                    }
                return 0;
            });
        }

        public IAsyncCommand ActionsCommand => new AsyncCommand(ActionsCommandAsync);
        private async Task ActionsCommandAsync()
        {

        }

        /// <summary>
        /// The returned task completes without doing any work.
        /// </summary>
        protected override Task EndOfWizard()
        {
            return Task.Run(() => { });
        }

        /// <summary>
        /// Builds actions in a fixed order: Cancel, Refund, Relocate, Payment, Invoice,
        /// Transportation, Health Questionnaire, and always Back last. It also writes refund fields
        /// onto the given course and returns the same object.
        /// </summary>
        async Task<AvailableProgramCourseV2> SetCourseActionButtons(AvailableProgramCourseV2 course)
        {
            ActionsList.Clear();
            AllowedClient allowedClient = new AllowedClient();
            StudentsCoursesClient studentsCoursesClient = new StudentsCoursesClient();
            SystemConfigurationClient systemConfigurationClient = new SystemConfigurationClient();

            var cancelationStatesResult = await allowedClient.Student_CancelMyCourse_Allowed_StudentCourseStatuses(TrackId);
            // An empty list gives an empty string. For example, ["A","B","C"] becomes
            // "A,B,C".
            var statesForCancelation = string.Join(",", cancelationStatesResult.ResultObject);

            // The configuration switch is the starting value. The query below can then switch it
            // off but can never switch it on.
            IsCancelAllowed = (await systemConfigurationClient.Student_CancelMyCourse_IsEnabledAsync(TrackId)).ResultObject;

            if (IsCancelAllowed)
            {
                var forCancelationCoursesResult = await studentsCoursesClient.GetStudentCourses_ForCancelation(SharedStatuses.Ibda.IbdaUser.ID, course.ProgramTrackID, statesForCancelation, course.StudentCourseID);

                // A null or empty course list from the cancellation query turns cancellation off.
                IsCancelAllowed &= forCancelationCoursesResult.ResultObject != null && forCancelationCoursesResult.ResultObject.Any();
            }

            if (IsCancelAllowed)
            {
                ActionsList.Add(new CommandData(ExitCourseCommand, "Cancel registration".Translate(), null));
            }

            IsRefundAllowed = (await systemConfigurationClient.Student_MyCanceledCoursesRefunds_IsEnabledAsync(TrackId)).ResultObject;

            if (IsRefundAllowed)
            {
                var refundResult = await _studentsCoursesClient.GetCanceledStudentCourseHaveRefundsByIdAsync(course.StudentCourseID);

                // When no refund record is found, refund data is hidden. IsRefundAllowed keeps its
                // configuration value, and ShowRefundRequestButton keeps its previous value, which
                // is false by default.
                if (refundResult != null && refundResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode
                    && refundResult.ResultObject != null)
                {
                    var refundCoursesResponse = refundResult.ResultObject;

                    if (refundCoursesResponse is CanceledStudentCourseHaveRefund refundCourse)
                    {
                        {
                            course.Refund_Number = refundCourse.Refund_Number;
                            course.Refund_StatusName = refundCourse.Refund_StatusName;
                            course.TotalRefund = refundCourse.TotalRefund;
                            course.TotalRefund2 = refundCourse.Refund_StatusName;
                            course.TotalCourseFees = refundCourse.TotalCourseFees;
                            // DateTime.MinValue is mapped to null so that no last refund date is
                            // shown.
                            course.LastRefundDateByDate = refundCourse.LastRefundDate != DateTime.MinValue ? refundCourse.LastRefundDate : null as DateTime?;
                            IsRefundDataVisible = refundCourse.IsRefundRequestAdded == true;
                            _refundId = refundCourse.ID;
                            // A refund stays allowed only while no refund number exists yet. For
                            // example, a blank number or "0" keeps it true, and "1234" turns it
                            // off.
                            IsRefundAllowed &= string.IsNullOrWhiteSpace(refundCourse.Refund_Number) || refundCourse.Refund_Number == "0";
                            IsRefundRequestAdded = refundCourse.IsRefundRequestAdded == true;
                            // This value carries only EnglishName. Name stays empty, so
                            // RefundCourseExecuteCommand rejects it until the view picks a reason
                            // from RefundReasons, which do have Name set.
                            RefundReason = new LookupValue { EnglishName = refundCourse.RefundReason };
                            // For example, a TotalRefund of 150 with no request added shows the
                            // button, while a TotalRefund of 0 hides it.
                            ShowRefundRequestButton = refundCourse.IsRefundRequestAdded == false && refundCourse.TotalRefund > 0;
                        }
                    }
                    else
                        IsRefundAllowed &= false;
                }
                else
                    IsRefundDataVisible = false;
            }

            // Compares the status exactly, uppercase included, whereas the payment checks below
            // lowercase the status first. All three conditions must hold.
            if (course.StudentCourseStatusCode == "CRS04" && IsRefundAllowed && ShowRefundRequestButton)
            {
                ActionsList.Add(new CommandData(RefundCourseCommand, "Request a refund".Translate(), null));
            }

            // Follows the same switch-then-narrow pattern as cancellation. Here the query is
            // filtered by TrackId, whereas the cancellation query passes course.ProgramTrackID.
            IsRelocateAllowed = (await systemConfigurationClient.Student_RelocateMyCourse_IsEnabledAsync(TrackId)).ResultObject;

            if (IsRelocateAllowed)
            {
                var result = await allowedClient.Student_RelocateMyCourse_Allowed_StudentCourseStatuses(TrackId);
                var states = string.Join(",", result.ResultObject);
                var relocateResult = await studentsCoursesClient.GetStudentCoursesForRelocationAsync(SharedStatuses.Ibda.IbdaUser.ID, TrackId, states, course.StudentCourseID);

                IsRelocateAllowed &= relocateResult.ResultObject != null && relocateResult.ResultObject.Any();
            }

            if (IsRelocateAllowed)
            {
                ActionsList.Add(new CommandData(RelocateCourseCommand, "Relocate Request".Translate(), null));
            }

            // For example, no invoice, status "CRS02" and fees of 500 allow payment. Fees of 0, or
            // an existing invoice, do not.
            IsStartPaymentAllowed = !course.HasInvoice &&
                                     course.StudentCourseStatusCode.ToLower() == "crs02" &&
                                     course.CourseFees > 0;

            IsViewPaymentAllowed = course.HasInvoice;
            // This value is derived from the status code alone, not from the refund record read
            // above.
            HasRefundRequest = course.StudentCourseStatusCode.ToLower() == "crs05";

            if (IsStartPaymentAllowed)
            {
                ActionsList.Add(new CommandData(StartPaymentCommand, "Payment".Translate(), null));
            }

            if (IsViewPaymentAllowed)
            {
                ActionsList.Add(new CommandData(ViewPaymentCommand, "Invoice Information".Translate(), null));
            }

            // Transportation requires both visibility flags and the exact status "CRS01".
            if (course.IsVisible_CompleteTransportationData && course.StudentCourseStatusCode == "CRS01" && course.IsVisible_CourseDistricts)
            {
                ActionsList.Add(new CommandData(StartTransportationCommand, "Transportation".Translate(), null));
            }

            // The health questionnaire is offered only when its switch is on and the status is
            // exactly "CRS01".
            var questionnaireEnabled = (await systemConfigurationClient.Student_FillHealthSurveyData_IsEnabledAsync(TrackId)).ResultObject;
            if (questionnaireEnabled && course.StudentCourseStatusCode == "CRS01")
            {
                ActionsList.Add(new CommandData(HealthQuestionnaireCommand, "Health Questionnaire".Translate(), null));
            }

            ActionsList.Add(new CommandData(GoBackCommand, "Back".Translate(), null));
            return course;
        }

        /// <summary>
        /// Caches the service's encrypted form of the current user ID in EncryptedUserId, so later
        /// calls skip the service.
        /// </summary>
        async Task EncryptUserIdAsync()
        {
            if (EncryptedUserId == string.Empty)
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var ibdaService = new IbdaService();

                    var encryptedIdResult = await ibdaService.EncryptData(CurrentUser.ID.ToString());
                    EncryptedUserId = encryptedIdResult.ResultObject.ToString();
                    return 0;
                });
        }
        public IAsyncCommand HealthQuestionnaireCommand => new AsyncCommand(StartHealthQuestionnaireAsync);
        private async Task StartHealthQuestionnaireAsync()
        {
            await EncryptUserIdAsync();

            string host = "https://registration.portal.example";

            // The path uses TrackId and the course ID, so CurrentCourse must already be loaded.
            string url = $"{host}/TrainingCourses/#/Courses/HealthQuestionnaire/{TrackId}/{CurrentCourse.CourseID}";

            // Joins the user ID, email, and local time plus 12 hours with commas, then encrypts
            // the result with EncryptorHelper. It is passed to LinkLauncher.OpenAsync under a
            // fixed parameter key.
            string plainString = $"{CurrentUser.ID},{CurrentUser.Email},{DateTime.Now.AddHours(12)}";
            plainString = RenbeBex.Common.EncryptorHelper.EncryptString(plainString);

            await LinkLauncher.OpenAsync(url, "", new Dictionary<string, string>() { { "F_UR_453_X0", plainString } });
        }

        public IAsyncCommand StartTransportationCommand => new AsyncCommand(StartTransportationAsync);
        private async Task StartTransportationAsync()
        {
            await EncryptUserIdAsync();

            string host = "https://registration.portal.example";

            // Same scheme as the health questionnaire link, with StudentCourseID added to the
            // path.
            string url = $"{host}/TrainingCourses/#/Courses/TransportationRequest/{TrackId}/{CurrentCourse.CourseID}/{CurrentCourse.StudentCourseID}";

            string plainString = $"{CurrentUser.ID},{CurrentUser.Email},{DateTime.Now.AddHours(12)}";
            plainString = RenbeBex.Common.EncryptorHelper.EncryptString(plainString);

            await LinkLauncher.OpenAsync(url, "", new Dictionary<string, string>() { { "F_UR_453_X0", plainString } });
        }

        /// <summary>
        /// Sets the shared popup flag, loads the relocation view model before showing its popup,
        /// and then awaits RelocateDone.
        /// </summary>
        public ICommand RelocateCourseCommand =>
            new AsyncCommand(async () =>
            {
                SharedStatuses.ItemsSelectorIsPopup = true;
                var trainingViewCoursesVm = new CoursesRealocationVm(TrackId, CurrentCourse);
                await trainingViewCoursesVm.LoadInitials();
                var trainingViewCoursesPopup = new Views.Training.CourseDetails.RealocatePopup(trainingViewCoursesVm);
                await SharedStatuses.NavigationService.PushPopupAsync(trainingViewCoursesPopup);
                // Leaves the details page only when RelocateDone reports true.
                if (await trainingViewCoursesVm.RelocateDone())
                {
                    GoBackCommand.Execute(this);
                }
            });

        public ICommand RefundCourseCommand => new AsyncCommand(async () =>
        {
            // Reasons are loaded the first time the command runs, and again on a later run only if
            // the previous load produced none. Each lookup Key becomes Id and each Value becomes
            // Name.
            if (RefundReasons == null || RefundReasons?.Any() != true)
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var lookupsClient = new LookupsClient();
                    var reasonsResult = await lookupsClient.GetRefundReasonsAsync(TrackId);

                    if (reasonsResult?.ResultObject != null)
                        RefundReasons = reasonsResult.ResultObject.Select(x => new LookupValue
                        {
                            Id = x.Key,
                            Name = x.Value
                        }).ToList();
                    return 0;
                });
            }

            // The refund view is pushed even if loading failed, in which case RefundReasons stays
            // null or empty.
            await SharedStatuses.NavigationService.PushAsync(new RefundCourseView2(this));
        });

        /// <summary>
        /// For courses whose status is "crs01", in any case, the bank-data popup is shown first on
        /// the main thread, and errors are reported to Crashes. For any other status, the cancel
        /// popup opens directly.
        /// </summary>
        public Command ExitCourseCommand => new Command(async () =>
        {
            {
                if (CurrentCourse.StudentCourseStatusCode.ToLower() == "crs01")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            SharedStatuses.ItemsSelectorIsPopup = true;
                            await SharedStatuses.NavigationService.PushPopupAsync(bankDataViewPopup);
                        }
                        catch (Exception e)
                        {
                            Crashes.TrackError(e);
                        }
                    });
                }
                else
                {
                    await SharedStatuses.NavigationService.PushPopupAsync(new Views.Training.CancelCourse.CancelCoursePopup(this));
                }
            }
        });

        /// <summary>
        /// Runs after the bank-data popup saves. It confirms that an account exists before opening
        /// the cancel popup, and shows an alert otherwise.
        /// </summary>
        private void BankDataViewPopup_SavedAndSent()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                bool hasBankAccount;
                try
                {
                    var refundCoursesResponse = await userProfileClient.IsUserBankAccountExists(SharedStatuses.Ibda.IbdaUser.ID);
                    // Anything other than true counts as no bank account.
                    hasBankAccount = refundCoursesResponse.ResultObject == true;
                }
                catch (Exception e)
                {
                    // Returns without any alert. The finally block still runs first, so the
                    // loading popup is hidden on every path.
                    Crashes.TrackError(e);
                    return;
                }
                finally
                {
                    await LoadingPopup.Hide();
                }
                if (!hasBankAccount)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال البيانات البنكية قبل عملية إلغاء التسجيل", null, "OK".Translate());
                    return;
                }

                await SharedStatuses.NavigationService.PushPopupAsync(new Views.Training.CancelCourse.CancelCoursePopup(this));
            });
        }

        void BankDataViewPopup_Disappearing(object sender, EventArgs e)
        {

        }

        public string CancelReason { get => _cancelReason; set => SetProperty(ref _cancelReason, value); }

        /// <summary>
        /// Sends the cancellation only when Validator.IsFilled accepts CancelReason, and otherwise
        /// shows an alert. The refund scenario is always sent with Id 2.
        /// </summary>
        public ICommand CancelCourseCommand =>
            new AsyncCommand(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    if (Validator.IsFilled(CancelReason))
                    {
                        StudentsCoursesClient client = new StudentsCoursesClient();
                        var request = new SaveStudnetCourse_Cancelation()
                        {
                            StudentCourseID = CurrentCourse.StudentCourseID,
                            Reason = CancelReason,
                            UserID = SharedStatuses.Ibda.IbdaUser.ID,
                            RefundScienario = new LookupValue { Id = 2 }
                        };

                        var result = await client.CancelStudentCourseAsync(request, TrackId);

                        // On an accepted response, all popups are closed, a success alert is
                        // shown, and the details page is left, in that order, on the main thread.
                        if (await SharedCommands.CheckApiResponse<JToken>(result))
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await SharedStatuses.NavigationService.PopAllPopupAsync();

                                await UserDialogs.Instance.NewAlertAsync("تم إلغاء التسجيل بنجاح", "تمت العملية بنجاح", "حسناً");
                                GoBackCommand.Execute(this);
                            });
                        }
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync("The reason for canceling the registration for the course must be written".Translate(), "Cancel registration".Translate(), "OK".Translate());
                    }
                    return 0;
                });
            });

        public override string Title => "إستعراض تفاصيل الدورة";

        public override string[] StepIndicatorTitles => new[] { "تفاصيل الدورة/البرنامج", "تفاصيل الدفع" };

        /// <summary>
        /// Supplies no wizard items.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new WizardViewNavigationStatus[]
        {};

        /// <summary>
        /// Invokes the base command without awaiting it, and a new base command is taken on each
        /// call.
        /// </summary>
        public override ICommand MoveToNext =>
            new AsyncCommand(async () =>
            {
                base.MoveToNext.Execute(null);
            });
        /// <summary>
        /// Command properties return a new AsyncCommand on every read, so this field is what blocks
        /// a second payment start. It is reset when generation fails or when the payment popup
        /// disappears.
        /// </summary>
        bool isPaymentStarted = false;
        public ICommand StartPaymentCommand => new AsyncCommand(async () =>
        {
            if (isPaymentStarted)
                return;
            isPaymentStarted = true;
            // The work is queued to the main thread, so the command's task finishes before the
            // payment request does. Only the flag prevents a repeat start.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var request = new InvoiceDataModel
                    {
                        ServicesID = 3,
                        UserId = SharedStatuses.Ibda.IbdaUser.ID,
                        SystemUniqueID = CurrentCourse.StudentCourseID
                    };

                    var response = await _paymentClient.GeneratePaymentAsync(request);
                    // Only the Succeeded code opens the popup. Any other code, or an exception,
                    // shows an alert and clears the flag so payment can be retried.
                    if (response.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        var sessionResult = response.ResultObject;

                        await LoadingPopup.Show(string.Empty);

                        var page = new HybridWebViewPopup(sessionResult, ServicesVariables.Training);
                        page.Disappearing += PaymentPage_Disappearing;

                        await LoadingPopup.Hide();
                        await PopupNavigation.Instance.PushAsync(page);
                    }
                    else
                    {
                        UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                        isPaymentStarted = false;
                    }
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                    UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                    isPaymentStarted = false;
                }
            });
        });

        /// <summary>
        /// Looks up the existing session by BillsSessionID rather than StudentCourseID. It does not
        /// check isPaymentStarted but shares the same disappearing handler.
        /// </summary>
        public ICommand ViewPaymentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var request = new InvoiceDataModel
                {
                    ServicesID = 3,
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                    SystemUniqueID = CurrentCourse.BillsSessionID
                };

                var response = await _paymentClient.GetSessionDataAsync(request);
                if (response.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var sessionResult = response.ResultObject;
                    await LoadingPopup.Show(string.Empty);

                    var page = new HybridWebViewPopup(sessionResult,
                        ServicesVariables.Training);

                    page.Disappearing += PaymentPage_Disappearing;

                    await LoadingPopup.Hide();
                    await PopupNavigation.Instance.PushAsync(page);
                }
                else
                {
                    UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }
                return 0;
            });
        });

        /// <summary>
        /// Pops the current page. The cancel, relocate, refund and payment flows use it to leave
        /// the details page.
        /// </summary>
        public Command GoBackCommand => new Command(async () =>
        {
            await SharedStatuses.NavigationService.PopAsync();
        });

        /// <summary>
        /// When a payment or invoice popup closes, this clears the start guard and also pops the
        /// details page without awaiting it.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            isPaymentStarted = false;
            SharedStatuses.NavigationService.PopAsync();
        }

        /// <summary>
        /// Sends _refundId, the chosen reason's Name, the user ID and TrackId. On a response that
        /// CheckApiResponse accepts, with the expected code "OPP00" and a confirmation message, it
        /// leaves the details page.
        /// </summary>
        public ICommand RefundCourseExecuteCommand => new AsyncCommand(async () =>
        {
            if (IsRefundRequestAdded)
            {
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                PaymentClient paymentClient = new PaymentClient();

                // A reason must be selected and have a non-blank Name. A null reason or an empty
                // Name shows an error alert instead.
                if (RefundReason != null && !string.IsNullOrWhiteSpace(RefundReason.Name))
                {
                    var refundCoursesResponse = await paymentClient.RefundCoursePaymentAsync(_refundId, RefundReason.Name, SharedStatuses.Ibda.IbdaUser.ID, TrackId);

                    if (await SharedCommands.CheckApiResponse<JToken>(refundCoursesResponse, "OPP00", "تم إرسال طلبك بنجاح و في إنتظار الموافقة"))
                    {
                        GoBackCommand.Execute(this);
                    }
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync("The reason for retrieval must be chosen.".Translate(), "Error".Translate(), "OK".Translate());
                }
                return 0;
            });
        });
    }
}
