/*
 * View model for one training track's "my courses" screen. It loads the student's registration and
 * registered courses, opens a course detail page with payment and refund data, and runs the
 * cancel, refund and relocate actions for the course being shown. LoadMyCourses (or
 * LoadMyCoursesAfterReqisteration) fills CurrentRegisteration and Courses, and OpenCourseDetails
 * needs that done first because it reads CurrentRegisteration.ID.Value. OpenCourseDetails sets
 * Course, which every later command reads through Course.AvailableProgramCourse. After each
 * action, SetCourseActionButtons recomputes the Is*Allowed flags and stores _refundId, which
 * RefundCourseExecuteCommand later sends.
 */
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TrainingService;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using RenbeBex.Views.Service;
using RenbeBex.Views.Training.CancelCourse;
using RenbeBex.Views.Training.CourseDetails;
using RenbeBex.Views.Training.NewExemptionRequest;
using RenbeBex.Views.Training.Refund;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.ViewModels.Training
{
    /// <summary>
    /// Shared as the binding context of the course detail, refund and cancel views, so state set by
    /// one page is seen by the commands of the others.
    /// </summary>
    public class ParticipationRequestsVm : ViewModelBase
    {
        /// <summary>
        /// Passed to almost every client call, so all data and actions stay within this track.
        /// </summary>
        private readonly int _trackId;
        private string _cancelReason;
        /// <summary>
        /// Set by OpenCourseDetails; the relocate, refund and cancel commands dereference it
        /// without a null check, so they only work after a course has been opened.
        /// </summary>
        private AvailableCoursesForStudentDetailed _course;
        private AvailableProgramCourseV2[] _courses;
        private bool _isCancelAllowed;
        private bool _isCoursesEmpty;
        private bool _isCoursesFilled;
        private bool _isRefundAllowed;
        private bool _isRelocateAllowed;
        private PaymentDetails _paymentDetails;
        private LookupValue _refundReason;
        private List<LookupValue> _refundReasons;
        /// <summary>
        /// Written only by CheckHasRefundRequest when a refund entry matches the course; it stays 0
        /// until then and keeps the last matched value afterwards.
        /// </summary>
        private int _refundId;
        private bool _isViewPaymentAllowed;
        private bool _isStartPaymentAllowed;
        /// <summary>
        /// Shared client used by OpenCourseDetails and both load methods; SetCourseActionButtons
        /// creates its own local instance with the same name instead.
        /// </summary>
        private StudentsCoursesClient studentsCoursesClient = new StudentsCoursesClient();
        private readonly RegisterationClient _registrationClient = new RegisterationClient();
        private List<string> sheetActions = new List<string>();

        public ParticipationRequestsVm(int trackId)
        {
            _trackId = trackId;
        }

        /// <summary>
        /// Builds a CourseDetailsWithPaymentViewModel first. When the course hides its payment
        /// section, it pushes the simple ViewMyCourseDetails page and stops. Otherwise it reloads
        /// the course list, fetches the detailed course, lays the registered course's fees, VAT,
        /// refund and payment data over it, and merges refund request info. It then recomputes the
        /// action buttons and pushes CourseDetailsView bound to this view model.
        /// </summary>
        public async Task OpenCourseDetails(AvailableProgramCourseV2 courseParameter)
        {
            // Cleared first so repeated opens do not keep adding the same entry.
            sheetActions.Clear();

            sheetActions.Add(ActionsSource.CourseInfo);

            await ServiceCaller.CallServiceFunction(async () =>
            {
                // CurrentRegisteration.ID.Value throws if no registration was loaded earlier by
                // LoadMyCourses.
                var courseDetailsViewModel = new CourseDetailsWithPaymentViewModel(courseParameter.StudentCourseID, CurrentRegisteration.ID.Value);
                courseDetailsViewModel.TrackId = _trackId;
                await courseDetailsViewModel.InitializeDataAsync();

                if (!courseDetailsViewModel.CurrentCourse.ShowPaymentSection)
                {
                    await SharedStatuses.NavigationService.PushAsync(new ViewMyCourseDetails(courseDetailsViewModel));

                    // The lambda returns an int only because CallServiceFunction needs a result;
                    // the value is not read.
                    return 0;
                }

                var coursesClient = new StudentsCoursesClient();
                var paymentClient = new PaymentClient();

                // Reloads the registration and Courses so the overlay below uses current server
                // data. This also resets CurrentRegisteration, which may now be null.
                var isCoursesLoaded = await LoadMyCoursesAfterReqisteration();

                // True only when the reload succeeded and the list holds this course. Comparing to
                // true turns the null from Courses?. into false.
                var selectedAvailableProgramCourseV2 = isCoursesLoaded && Courses?.Any(a => a.CourseID == courseParameter.CourseID) == true;

                // Falls back to -1 because the reload above may have left CurrentRegisteration
                // null.
                var myCoursesDetailsResponse = await coursesClient.GenerateAvailableCoursesForStudentDetailedAsync(
                    courseParameter.CourseID,
                    SharedStatuses.Ibda.IbdaUser.ID,
                    _trackId,
                    courseParameter.ProgramID, CurrentRegisteration?.ID ?? -1);

                Course = myCoursesDetailsResponse.ResultObject;

                if (selectedAvailableProgramCourseV2)
                {
                    AvailableProgramCourseV2 selectedData = Courses.FirstOrDefault(a => a.CourseID == courseParameter.CourseID);

                    // The list entry replaces AvailableProgramCourse in the next step, so the
                    // language name from the detailed response is saved here and copied back onto
                    // the replacement.
                    var languageName = Course.AvailableProgramCourse.LanguageName;

                    Course.AvailableProgramCourse = selectedData;

                    Course.AvailableProgramCourse.LanguageName = languageName;

                    // Uses the fees fixed at registration time rather than the ones in the
                    // detailed response.
                    Course.CourseFees = Course.AvailableProgramCourse.CourseFeesWhenRegistered;

                    Course.TotalFees = Course.AvailableProgramCourse.TotalCourseFees.ToString();
                    // A value of 15 becomes "15%".
                    Course.ThePercentageOfVATForInvoice = $"{Course.AvailableProgramCourse.ThePercentageOfVATForInvoice}%";
                    Course.TotalRefund = selectedData.TotalRefund.ToString();

                    var paymentResp = await paymentClient.GetStudentCoursePaymentsAsync(selectedData.StudentCourseID);
                    PaymentDetails = paymentResp.ResultObject;
                }

                if (Course.CourseClasses.Any())
                {
                    // Joins the class names one per line, e.g. two classes A and B become "A" and
                    // "B" on separate lines.
                    Course.CourseClassesString = String.Join(Environment.NewLine, Course.CourseClasses.Select(a => a.EducationalClassName).ToList());
                }

                var haveRefund = await studentsCoursesClient.GetCanceledStudentCourseHaveRefundsAsync(SharedStatuses.Ibda.IbdaUser.ID, _trackId);
                // The refund list covers every canceled course in the track and is matched by
                // StudentCourseID. When the list has entries but none matches, IsRefundDataVisible
                // keeps whatever the detailed response set.
                if (haveRefund != null && haveRefund.ResultCode == GenericAPIResultEnum.Founded.ResultCode &&
                    haveRefund.ResultObject != null && haveRefund.ResultObject.Any())
                {
                    var refund = haveRefund.ResultObject
                        .FirstOrDefault(x => x.StudentCourseID == Course.AvailableProgramCourse.StudentCourseID);

                    if (refund != null)
                    {
                        Course.AvailableProgramCourse.Refund_Number = refund.Refund_Number;
                        Course.AvailableProgramCourse.Refund_StatusName = refund.Refund_StatusName;
                        Course.AvailableProgramCourse.TotalRefund = refund.TotalRefund;
                        Course.AvailableProgramCourse.LastRefundDateByDate = refund.LastRefundDate;

                        Course.IsRefundDataVisible = true;
                    }
                }
                else
                {
                    Course.IsRefundDataVisible = false;
                }

                // The button flags must be computed before the refund check below, because that
                // check can only narrow IsRefundAllowed.
                await SetCourseActionButtons(courseParameter);
                if (IsRefundAllowed)
                {
                    // A TotalRefund of the string "0" means there is nothing to refund, so the
                    // refund button is hidden even when a pending refund exists.
                    IsRefundAllowed = Course.TotalRefund != "0";
                }
                await SharedStatuses.NavigationService.PushAsync(new CourseDetailsView(this));

                return 0;
            }, true, null, null, true);
        }

        /// <summary>
        /// Each read creates a new command that wraps OpenCourseDetails with the tapped course as
        /// its parameter.
        /// </summary>
        public ICommand OpenCourseDetailsPage
        {
            get
            {
                return new AsyncCommand<AvailableProgramCourseV2>(OpenCourseDetails);
            }
        }

        public PaymentDetails PaymentDetails
        {
            get
            {
                return _paymentDetails;
            }
            set
            {
                SetProperty(ref _paymentDetails, value);
            }
        }

        public AvailableCoursesForStudentDetailed Course
        {
            get
            {
                return _course;
            }
            set
            {
                SetProperty(ref _course, value);
            }
        }

        /// <summary>
        /// Builds a TrainingViewCoursesVm for the shown course and the current registration. It
        /// runs its three setup calls in order before pushing the browse page. After the push it
        /// awaits RelocateDone, and when that returns true the action buttons are recomputed for
        /// the course.
        /// </summary>
        public ICommand RelocateCourseCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    TrainingViewCoursesVm trainingViewCoursesVm =
                        new TrainingViewCoursesVm(_trackId,
                        Course.AvailableProgramCourse);
                    trainingViewCoursesVm.Registration = CurrentRegisteration;

                    await trainingViewCoursesVm.InitialzeStepsAsync();
                    await trainingViewCoursesVm.AllowExemptionAsync();
                    await trainingViewCoursesVm.LoadInitials();

                    await SharedStatuses.NavigationService.PushAsync(new ServicePage(new Views.Training.BrowseCourses.TrainingViewCoursesView(trainingViewCoursesVm),
                        Services.General.Contracts.ServiceType.NoService));

                    var isrelocated = await trainingViewCoursesVm.RelocateDone();
                    if (isrelocated)
                    {
                        await SetCourseActionButtons(Course.AvailableProgramCourse);
                    }
                });
            }
        }

        /// <summary>
        /// When TotalRefund is "0", it hides the refund button and shows an alert. Otherwise it
        /// loads the refund reasons for the track, only when none are cached yet, and then pushes
        /// RefundCourseView. The page is pushed even if loading the reasons returned nothing.
        /// </summary>
        public ICommand RefundCourseCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (Course.TotalRefund == "0")
                    {
                        IsRefundAllowed = false;
                        await UserDialogs.Instance.NewAlertAsync(
                            "The value of the refund fee is zero, it cannot be refunded.".Translate(),
                            "Unrecoverable".Translate(),
                            "OK".Translate());
                        return;
                    }
                    else if (RefundReasons == null || !RefundReasons.Any())
                    {
                        await ServiceCaller.CallServiceFunction(async () =>
                        {
                            var lookupClient = new LookupsClient();
                            var resp = await lookupClient.GetRefundReasonsAsync(_trackId);
                            if (resp.ResultObject != null)
                            {
                                // Each key/value pair becomes a LookupValue, with the Id taken
                                // from the key and the Name taken from the value.
                                RefundReasons = resp.ResultObject.Select(x => new LookupValue()
                                {
                                    Id = x.Key,
                                    Name = x.Value
                                }).ToList();
                            }

                            return 0;


                        }, true, null, null, true);
                    }
                    await SharedStatuses.NavigationService.PushAsync(new RefundCourseView(this));
                });
            }
        }

        /// <summary>
        /// Opens CancelCoursePopup bound to this view model. The popup collects CancelReason and
        /// runs CancelCourseCommand.
        /// </summary>
        public Command ExitCourseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await SharedStatuses.NavigationService.PushPopupAsync(new CancelCoursePopup(this));
                });
            }
        }
        #region Automatic Property Injection

        public bool IsRelocateAllowed
        {
            get { return _isRelocateAllowed; }
            set { SetProperty(ref _isRelocateAllowed, value); }
        }

        public bool IsRefundAllowed
        {
            get
            {
                return _isRefundAllowed;
            }
            set
            {
                SetProperty(ref _isRefundAllowed, value);
            }
        }

        public bool IsCancelAllowed
        {
            get { return _isCancelAllowed; }
            set { SetProperty(ref _isCancelAllowed, value); }
        }

        public AvailableProgramCourseV2[] Courses
        {
            get
            {
                return _courses;
            }
            set
            {
                SetProperty(ref _courses, value);
            }
        }

        public string CancelReason
        {
            get
            {
                return _cancelReason;
            }
            set
            {
                SetProperty(ref _cancelReason, value);
            }
        }
        #endregion
        /// <summary>
        /// Checks that a cancel reason was entered, then sends the cancellation for the shown
        /// course. On an accepted response it shows a success alert, closes the popup and
        /// recomputes the action buttons. An empty reason only shows an alert, and no request is
        /// sent.
        /// </summary>
        public ICommand CancelCourseCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        if (Validator.IsFilled(CancelReason))
                        {
                            var client = new StudentsCoursesClient();

                            // This path always requests cancellation with the no-refund scheme;
                            // refunds go through RefundCourseExecuteCommand instead.
                            var requestModel = new SaveStudnetCourse_Cancelation
                            {
                                StudentCourseID = Course.AvailableProgramCourse.StudentCourseID,
                                Reason = CancelReason,
                                UserID = SharedStatuses.Ibda.IbdaUser.ID,
                                RefundScienario = new LookupValue { Id = (int)BindableObjectSource.StudentCourseRefundScheme.NoRefundScheme }
                            };

                            var response = await client.CancelStudentCourseAsync(requestModel, _trackId);

                            if (await SharedCommands.CheckApiResponse(response))
                            {
                                await UserDialogs.Instance.NewAlertAsync("تم إلغاء التسجيل بنجاح", "تمت العملية بنجاح", "حسناً");
                                // Closes the cancel popup opened by ExitCourseCommand (the loading popup is on top)
                                // before the buttons are refreshed.
                                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.OfType<CancelCoursePopup>().Last());
                                await SetCourseActionButtons(Course.AvailableProgramCourse);
                            }
                        }
                        else
                        {
                            await UserDialogs.Instance.NewAlertAsync(
                                "The reason for canceling the registration for the course must be written".Translate(),
                                "Cancel registration".Translate(),
                                "OK".Translate());
                        }
                        return 0;
                    }, true, null, null, true);
                });
            }
        }

        /// <summary>
        /// Sends a refund request for _refundId, the entry matched in CheckHasRefundRequest,
        /// passing the chosen reason's Name, not its Id. On an accepted response it pops
        /// RefundCourseView and recomputes the buttons. With no reason chosen, it only shows an
        /// alert.
        /// </summary>
        public ICommand RefundCourseExecuteCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var refundClient = new PaymentClient();
                        if (RefundReason != null)
                        {
                            var response = await refundClient.RefundCoursePaymentAsync(_refundId, RefundReason.Name, SharedStatuses.Ibda.IbdaUser.ID, _trackId);
                            if (await SharedCommands.CheckApiResponse(response, successMessage: "تم إرسال طلبك بنجاح و في إنتظار الموافقة"))
                            {
                                await SharedStatuses.NavigationService.PopAsync();
                                await SetCourseActionButtons(Course.AvailableProgramCourse);
                            }
                        }
                        else
                        {
                            await UserDialogs.Instance.NewAlertAsync(
                                "The reason for retrieval must be chosen.".Translate(),
                                "Error".Translate(),
                                "OK".Translate());
                        }

                        return 0;
                    }, true, null, null, true);
                });
            }
        }

        /// <summary>
        /// Filled once by RefundCourseCommand and reused on later opens while it is non-empty.
        /// </summary>
        public List<LookupValue> RefundReasons
        {
            get
            {
                return _refundReasons;
            }
            set
            {
                SetProperty(ref _refundReasons, value);
            }
        }

        /// <summary>
        /// The reason selected on RefundCourseView; RefundCourseExecuteCommand refuses to send
        /// while it is null.
        /// </summary>
        public LookupValue RefundReason
        {
            get { return _refundReason; }
            set
            {
                SetProperty(ref _refundReason, value);
            }
        }

        /// <summary>
        /// Starts three independent server checks for the given course and waits for all of them.
        /// Each check writes its own flag: relocate, cancel and refund. The refund check also
        /// copies refund number and status onto the course and stores _refundId. The two payment
        /// flags are then derived locally from the course itself.
        /// </summary>
        private async Task SetCourseActionButtons(AvailableProgramCourseV2 course)
        {
            var allowedClient = new AllowedClient();
            // A local instance that shadows the field of the same name for the nested checks.
            var studentsCoursesClient = new StudentsCoursesClient();

            async Task CheckIsRelocateAllowed()
            {
                // Statuses are joined with commas, e.g. ["A","B"] gives "A,B"; an empty list gives
                // an empty string.
                string statusesString = string.Join(",", (await allowedClient.Student_RelocateMyCourse_Allowed_StudentCourseStatuses(_trackId)).ResultObject);
                var statusesResp = await studentsCoursesClient.GetStudentCoursesForRelocationAsync(SharedStatuses.Ibda.IbdaUser.ID, _trackId, statusesString, course.StudentCourseID);
                // Relocation is allowed when the server returns at least one course for the
                // allowed statuses; a null or empty result disables it.
                IsRelocateAllowed = statusesResp.ResultObject != null && statusesResp.ResultObject.Any();
            }

            async Task CheckIsCancelAllowed()
            {
                // Same pattern as the relocate check, using the statuses allowed for cancellation.
                string statusesString = string.Join(",", (await allowedClient.Student_CancelMyCourse_Allowed_StudentCourseStatuses(_trackId)).ResultObject);

                var statusesResp = await studentsCoursesClient.GetStudentCourses_ForCancelation(SharedStatuses.Ibda.IbdaUser.ID, _trackId, statusesString, course.StudentCourseID);
                IsCancelAllowed = statusesResp.ResultObject != null && statusesResp.ResultObject.Any();
            }

            async Task CheckHasRefundRequest()
            {
                var canceledCoursesWithRefundsResp = await studentsCoursesClient.GetCanceledStudentCourseHaveRefundsAsync(SharedStatuses.Ibda.IbdaUser.ID, _trackId);

                var refund = canceledCoursesWithRefundsResp.ResultObject?.FirstOrDefault(x => x.StudentCourseID == course.StudentCourseID);
                if (refund != null)
                {
                    _refundId = refund.ID;
                    // A refund entry exists for the course, but a new request is allowed only
                    // while it has no Refund_Number yet.
                    IsRefundAllowed = string.IsNullOrWhiteSpace(refund.Refund_Number);
                    course.Refund_Number = refund.Refund_Number;
                    course.Refund_StatusName = refund.Refund_StatusName;
                }
                else
                {
                    IsRefundAllowed = false;
                }
            }

            // All three tasks are started before any is awaited, so the service calls overlap. If
            // any of them throws, the exception comes out of WhenAll.
            Task checkIsCancelAllowed = CheckIsCancelAllowed();
            Task checkHasRefundRequest = CheckHasRefundRequest();
            Task checkIsRelocateAllowed = CheckIsRelocateAllowed();

            await Task.WhenAll(checkIsCancelAllowed, checkHasRefundRequest, checkIsRelocateAllowed);

            // Payment can start only with no invoice, status crs02 in any letter case, and fees
            // above zero. For example, no invoice with "CRS02" and fees of 100 gives true, while
            // fees of 0 give false.
            IsStartPaymentAllowed = !course.HasInvoice && course.StudentCourseStatusCode.ToLower() == "crs02" && course.CourseFees > 0;
            IsViewPaymentAllowed = course.HasInvoice;
        }
        #region CoursesSheet

        /// <summary>
        /// Each property is re-evaluated on every read, so the label follows the current
        /// translation language.
        /// </summary>
        private struct ActionsSource
        {
            internal static string CourseInfo => "Course info".Translate();
            internal static string Payment => "Payment".Translate();
            internal static string DisplayInvoice => "Display invoice".Translate();
            internal static string RefundRequest => "Refund request".Translate();
        }

        /// <summary>
        /// Set alongside IsCoursesFilled by the load methods; normally its opposite, so the view
        /// can show an empty-state message.
        /// </summary>
        public bool IsCoursesEmpty
        {
            get
            {
                return _isCoursesEmpty;
            }
            set
            {
                SetProperty(ref _isCoursesEmpty, value);
            }
        }

        public bool IsCoursesFilled
        {
            get
            {
                return _isCoursesFilled;
            }
            set
            {
                SetProperty(ref _isCoursesFilled, value);
            }
        }

        public bool IsViewPaymentAllowed
        {
            get
            {
                return _isViewPaymentAllowed;
            }

            set
            {
                SetProperty(ref _isViewPaymentAllowed, value);
            }
        }

        public bool IsStartPaymentAllowed
        {
            get
            {
                return _isStartPaymentAllowed;
            }

            set
            {
                SetProperty(ref _isStartPaymentAllowed, value);
            }
        }

        /// <summary>
        /// Set by the load methods to the first registration returned, or null when the student is
        /// not registered or the call was rejected.
        /// </summary>
        Registeration CurrentRegisteration { get; set; }

        private bool _showExemptionButton;

        public bool ShowExemptionButton
        {
            get
            {
                return _showExemptionButton;
            }

            set
            {
                SetProperty(ref _showExemptionButton, value);
            }
        }

        /// <summary>
        /// Decides the exemption button first: it is hidden unless the user verified by passport,
        /// and then it follows the track's exemption configuration. It then loads the registration.
        /// Code RES00 loads the courses, and RES-1 shows the not-registered message. It returns
        /// true only when the courses response is accepted.
        /// </summary>
        public async Task<bool> LoadMyCourses()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                if (SharedStatuses.Ibda.IbdaUser.VerificationType != (int)Enums.VerificationType.Passport)
                {
                    ShowExemptionButton = false;
                }
                else
                {
                    var exemptionClient = new SystemConfigurationClient();
                    ShowExemptionButton = (await exemptionClient.ExemptFeeRequestsEnabledAsync(_trackId)).ResultObject;
                }

                var registrationResponse = await _registrationClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID, -1, -1, _trackId);

                // Both codes are passed as acceptable to CheckApiResponse, and the switch below
                // handles exactly those two.
                var isRegistrationResponseValid = await SharedCommands.CheckApiResponse(registrationResponse, "RES00|RES-1");

                // Cleared before branching so a rejected or RES-1 result leaves no stale
                // registration behind.
                CurrentRegisteration = null;

                if (isRegistrationResponseValid)
                {
                    switch (registrationResponse.ResultCode)
                    {
                        case "RES00":
                            // Only the first registration in the result is used.
                            CurrentRegisteration = registrationResponse.ResultObject[0];

                            var coursesResponse = await studentsCoursesClient.GetMyCoursesAsync(-1, CurrentRegisteration.ID);
                            if (await SharedCommands.CheckApiResponse(coursesResponse, "RES00|RES-1"))
                            {
                                Courses = coursesResponse.ResultObject;
                                // When the result is null, IsCoursesFilled keeps its previous
                                // value and IsCoursesEmpty is derived from that stale value.
                                if (Courses != null)
                                {
                                    IsCoursesFilled = Courses.Any();
                                }

                                IsCoursesEmpty = !IsCoursesFilled;


                                return true;
                            }
                            else
                            {
                                IsCoursesEmpty = true;
                            }

                            break;
                        case "RES-1":
                            //display alert first register first, then the track registration when nominated
                            await new TrainingViewCoursesVm(_trackId).ShowNotRegisteredMessage();
                            break;
                        default:
                            break;
                    }
                }
                return false;
            }, true, null, null, true);
        }

        /// <summary>
        /// Same registration and course loading as LoadMyCourses, without the exemption flag and
        /// without the not-registered message. OpenCourseDetails uses it to refresh Courses
        /// quietly.
        /// </summary>
        public async Task<bool> LoadMyCoursesAfterReqisteration()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var registrationResponse = await _registrationClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID, -1, -1, _trackId);

                var isRegistrationResponseValid = await SharedCommands.CheckApiResponse(registrationResponse, "RES00|RES-1");

                CurrentRegisteration = null;

                if (isRegistrationResponseValid)
                {
                    if (registrationResponse.ResultCode == "RES00")
                    {
                        CurrentRegisteration = registrationResponse.ResultObject[0];

                        var coursesResponse = await studentsCoursesClient.GetMyCoursesAsync(-1, CurrentRegisteration.ID);
                        if (await SharedCommands.CheckApiResponse(coursesResponse, "RES00|RES-1"))
                        {
                            Courses = coursesResponse.ResultObject;
                            if (Courses != null)
                            {
                                IsCoursesFilled = Courses.Any();
                            }

                            IsCoursesEmpty = !IsCoursesFilled;


                            return true;
                        }
                        else
                        {
                            IsCoursesEmpty = true;
                        }
                    }
                }

                return false;
            }, true, null, null, true);
        }

        /// <summary>
        /// Creates a new command on each read.
        /// </summary>
        public IAsyncCommand OpenExemptionRequestpPageCommand
            => new AsyncCommand(OpenExemptionRequestpPageAsync);

        private async Task OpenExemptionRequestpPageAsync()
        {
            // Without a loaded registration there is nothing to attach the exemption request to,
            // so it returns without navigating.
            if (CurrentRegisteration == null)
                return;

            var page = new ExemptionView(CurrentRegisteration, trackId: _trackId);

            await SharedStatuses.NavigationService.PushAsync(page);
        }

        #endregion
    }
}
