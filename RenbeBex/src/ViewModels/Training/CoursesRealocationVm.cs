/*
 * Drives a three-step course wizard that works in either register mode or relocate mode. The mode
 * is fixed in the constructor by whether a course to relocate is passed. LoadInitials fills the
 * filter lists, display flags and cached registration, then calls FilterCourses to load the course
 * list. Choosing a course in CourseSelectedCommand fetches its details into SelectedCourse and
 * advances the wizard. The MoveToNext override then registers the student (after any report-upload
 * checks) or, in relocate mode, checks for a bank account before CompleteRelocationAsync submits
 * the move. Separate commands cover fee-exemption requests and opening a payment popup whose
 * closing also triggers CompleteRelocationAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

using RenbeBex.Views.Training.BrowseCourses;
using System.Threading.Tasks;
using RenbeBex.Services.TrainingService.Contracts;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.CommonContracts;
using System.Windows.Input;
using RenbeBex.UserControls;

using RenbeBex.Common;
using RenbeBex.Views.WebViews.Payment;

using Acr.UserDialogs;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using static RenbeBex.Services.SharedStatuses.Ibda;
using RenbeBex.Views.Service;
using RenbeBex.Views.Training.Registration;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;

namespace RenbeBex.ViewModels.Training
{
    /// <summary>
    /// The step views are the types listed in WizardItems. Most service calls read the shared
    /// private fields: the selected track, the cached registration, the course being relocated and
    /// SelectedCourse. Those fields must be filled by the constructor, LoadInitials and
    /// CourseSelectedCommand before the submission paths run.
    /// </summary>
    public class CoursesRealocationVm : NavigableVm
    {
        private bool _isStartEndDateVisible;
        private bool _isCityVisible;
        private bool _isRelocate;

        /// <summary>
        /// Set in LoadInitials from the track's start/end-date setting. FilterCourses copies it
        /// onto each listed course, and CourseSelectedCommand copies it onto the selected course,
        /// so changing it later does not update objects that were already copied.
        /// </summary>
        public bool IsStartEndDateVisible
        {
            get => _isStartEndDateVisible;
            set => SetProperty(ref _isStartEndDateVisible, value);
        }
        /// <summary>
        /// Set in LoadInitials to true only when the selected track id equals 2. It is copied onto
        /// SelectedCourse each time a course is selected.
        /// </summary>
        public bool IsCityVisible
        {
            get => _isCityVisible;
            set => SetProperty(ref _isCityVisible, value);
        }
        /// <summary>
        /// Set once in the constructor. The rest of the class reads the backing field _isRelocate,
        /// which SetProperty writes before any of those reads happen.
        /// </summary>
        public bool IsRelocate
        {
            get => _isRelocate;
            set => SetProperty(ref _isRelocate, value);
        }
        /// <summary>
        /// Only shows the shared end-of-wizard message. Registration or relocation is submitted
        /// earlier, by the MoveToNext override at the last step, not here.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }
        /// <summary>
        /// Resolves with true once a move request passes the response check in
        /// CompleteRelocationAsync; a rejected request leaves it pending so the user can try again.
        /// </summary>
        public async Task<bool> RelocateDone() => await _relocateCompletionSource.Task;
        /// <summary>
        /// Appends the command parameter's string form to a fixed base address and opens the result
        /// through LinkLauncher. The parameter is expected to be a relative path. A new Command is
        /// created on each read of this property.
        /// </summary>
        public ICommand OpenUrlCommand =>
            new Command(async parameter =>
            {
                try
                {
                    await Common.LinkLauncher.OpenAsync("https://services.portal.example" + parameter.ToString(), "", null);
                }
                catch (Exception ex)
                {
                }
            });
        /// <summary>
        /// Cached in LoadInitials as the first registration record returned for the track, or null
        /// when there is none. CourseSelectedCommand sends -1 in place of its ID when it is null,
        /// and StartPaymentCommand reads its ID for the invoice.
        /// </summary>
        private Registeration _registration;
        /// <summary>
        /// Runs inside ServiceCaller and fetches the registration afresh instead of using the
        /// cached _registration. It routes in three ways: with no registration it shows the
        /// not-registered message; with a registration not flagged for exemption it opens a new
        /// exemption request; with a flagged registration it loads the existing request and handles
        /// it by status, or asks to upload a new one when none passes the check.
        /// </summary>
        public Command NewExemptRequestCommand => new Command(async courseParameter =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var registerationClient = new RegisterationClient();
                var oldRegistrationResponse = await registerationClient.GetRegisterationAsync(IbdaUser.ID, -1, -1, _selectedTrackId);
                // check to see if there is a old registration
                Registeration oldRegistration = oldRegistrationResponse.ResultObject.Any() ? oldRegistrationResponse.ResultObject[0] : null;
                if (oldRegistration != null)
                {
                    //exists
                    if (oldRegistration.IsRequestingExemption != null && oldRegistration.IsRequestingExemption.Value)
                    {
                        // get old request
                        var exemptionRequestResponse = await _exemptFeeRequestsClient.GetExemptionRequestsAsync(-1, IbdaUser.ID, -1, _selectedTrackId);
                        // Element 0 is read only after the check passes. Any further requests in
                        // the result are ignored.
                        if (await SharedCommands.CheckApiResponse(exemptionRequestResponse, "RES00", null, null, false))
                        {
                            var request = exemptionRequestResponse.ResultObject[0];
                            await OldExemptionRequestStates(oldRegistration, request);
                        }
                        else
                        {
                            // Reached when the registration is flagged for exemption but the
                            // request lookup fails the check. The user then chooses between
                            // continuing and uploading another request.
                            await AskForUploadNewExemptionRequest(oldRegistration);
                        }
                    }
                    else
                    {
                        // request new exemption
                        await OpenNewExemptPageAsync(oldRegistration, true, true);
                    }

                }
                else
                {
                    // Only this branch reaches the nomination check and the possible redirect to
                    // registration.
                    await ShowNotRegisteredMessage();
                }
                // CallServiceFunction needs a delegate that returns a value. This command does not
                // use the result.
                return 0;
            });
        });
        /// <summary>
        /// Pushes the exemption request form with a TrainingRegistrationVm built from the
        /// registration and track. The two flags are passed through unchanged, and each caller
        /// picks its own combination depending on whether a request already exists.
        /// </summary>
        private async Task OpenNewExemptPageAsync(Registeration oldRegistration, bool isNewRequest, bool resetRequest)
        {
            await NavigationService.PushAsync(new AddRequestForExemption(new TrainingRegistrationVm(oldRegistration, _selectedTrackId, isNewRequest, resetRequest)));
        }
        /// <summary>
        /// Opens the read-only view of an existing request. OldExemptionRequestStates uses it for
        /// requests in the Rejected, Accepted or Canceled states.
        /// </summary>
        private async Task ViewExistingRequest(Registeration oldRegistration, ExemptFeeRequest request)
        {
            await NavigationService.PushAsync(new ViewRequestForExemption(new ViewExemptRequestVm(oldRegistration, _selectedTrackId, request)));
        }
        /// <summary>
        /// Maps a server status code to ExemptionRequestStatus. A null or empty code gives
        /// NewRequest, and an unknown code gives None. For example, "ESC03" gives Rejected and
        /// "ESC99" gives None. OldExemptionRequestStates has no case for None or NewRequest, so
        /// those statuses lead to no action there.
        /// </summary>
        public ExemptionRequestStatus GetRequestStatus(string statusCode)
        {
            if (!string.IsNullOrEmpty(statusCode))
            {
                switch (statusCode)
                {
                    case "ESC01": // Suspended
                        return ExemptionRequestStatus.Suspended;
                    case "ESC02": // Accepted
                        return ExemptionRequestStatus.Accepted;
                    case "ESC03": // Rejected
                        return ExemptionRequestStatus.Rejected;
                    case "ESC04": // Returned
                        return ExemptionRequestStatus.Returned;
                    case "ESC05": // Canceled
                        return ExemptionRequestStatus.Canceled;
                    default:
                        return ExemptionRequestStatus.None;
                }
            }
            else
            {
                return ExemptionRequestStatus.NewRequest;
            }
        }
        /// <summary>
        /// HasNomination returns a nullable result, compared with true and false separately, so a
        /// null answer shows no dialog at all. The same TrainingRegistrationVm instance that
        /// answered HasNomination is handed to the registration view pushed after the alert.
        /// </summary>
        private async Task ShowNotRegisteredMessage()
        {
            var trainingRegistrationVm = new TrainingRegistrationVm();
            var hasNomination = await trainingRegistrationVm.HasNomination(_selectedTrackId);
            if (hasNomination == true)
            {
                await UserDialogs.Instance.NewAlertAsync("You are not registered with the track, you must register first.".Translate(), "Register first".Translate(), "OK".Translate());
                await NavigationService.PushAsync(new ServicePage(new TrainingRegistrationView(trainingRegistrationVm), ServiceType.NoService, null));
            }
            else if (hasNomination == false)
            {
                await UserDialogs.Instance.NewAlertAsync("You are not registered with the track, and you cannot register because you are not a candidate. Call a talent to request your candidacy for the track.".Translate(), "You are not a candidate".Translate(), "OK".Translate());
            }
        }
        /// <summary>
        /// Picks the action from the request's status code. Final states only open the read-only
        /// view. Suspended offers to cancel the request. Returned sends the user back to edit it.
        /// None and NewRequest match no case and do nothing.
        /// </summary>
        private async Task OldExemptionRequestStates(Registeration oldRegistration, ExemptFeeRequest request)
        {
            var requestStatus = GetRequestStatus(request.ExemptionStatusCode);
            switch (requestStatus)
            {
                case ExemptionRequestStatus.Rejected:
                case ExemptionRequestStatus.Accepted:
                case ExemptionRequestStatus.Canceled:
                    await ViewExistingRequest(oldRegistration, request);
                    break;
                case ExemptionRequestStatus.Suspended:
                    // ConfirmAsync returns true for the OK button and false for the cancel-order
                    // button. Only the false result sends the cancellation request.
                    var result = await UserDialogs.Instance.ConfirmAsync(
                        "Your support request is still pending, when the system administrator approves your request you will be able to browse the courses.\u00A0Alternatively, you can cancel the order by clicking the (cancel order) button.".Translate(),
                        "The request for exemption is pending".Translate(),
                        "OK".Translate(), "Cancelling order".Translate());
                    if (!result)
                    {

                        // A null registration ID is sent as -1. "OPP00" is passed as the
                        // validation status to ignore, and the success message is shown when the
                        // check passes.
                        await SharedCommands.CheckApiResponse(
                            await _exemptFeeRequestsClient.CancelExemptionRequestAsync(oldRegistration.ID ?? -1, IbdaUser.ID),
                            successMessage: "the request has been canceled".Translate(), ignoredValidationStatuses: "OPP00",
                            serviceDisplayName: "Cancel the request for exemption".Translate());
                    }
                    break;
                case ExemptionRequestStatus.Returned:
                    await UserDialogs.Instance.NewAlertAsync(
                        "Your support request has been returned, edit the request and send it again.".Translate(),
                        "You cannot browse the programs".Translate(), "OK".Translate());
                    // isNewRequest is false, so the form edits the returned request instead of
                    // creating one; resetRequest stays true.
                    await OpenNewExemptPageAsync(oldRegistration, false, true);
                    break;
            }
        }
        /// <summary>
        /// Returns true when the user picks the continue button, without opening anything. Picking
        /// the upload button opens a new request form with resetRequest false and returns false.
        /// </summary>
        private async Task<bool> AskForUploadNewExemptionRequest(Registeration oldRegistration)
        {
            var result = await UserDialogs.Instance.ConfirmAsync(
                "You requested exemption from fees and did not raise the application !! Do you want to send a new request or continue without support?".Translate(),
                "The support request was not raised".Translate(), "Continuation".Translate(), "Upload another request".Translate());
            if (result)
            {
                return true;
            }
            await OpenNewExemptPageAsync(oldRegistration, true, false);
            return false;
        }

        /// <summary>
        /// A non-null courseToRelocate switches the view model to relocate mode, which changes the
        /// title, the second step's title, the button text and the final step's action. In register
        /// mode every field that depends on _courseToRelocate falls back to -1 or no filtering.
        /// </summary>
        public CoursesRealocationVm(int trackId, AvailableProgramCourseV2 courseToRelocate = null)
        {

            _selectedTrackId = trackId;
            IsRelocate = courseToRelocate != null;
            // The title is chosen by mode and replaces the default given in the field initializer.
            _title = _isRelocate ? "طلب النقل لدورة أخرى" : "Review the list of programs / courses".Translate();
            _courseToRelocate = courseToRelocate;
            RegisterOrReallocateText = _isRelocate ? "Relocate request".Translate() : "Participation".Translate();
            // Subscribes this instance to the "BankDataSavedWizard" message sent with an
            // Application sender. Each message runs the MoveToNext override, so at the last step
            // saving bank data re-runs the bank-account check and the relocation or registration.
            Xamarin.Forms.MessagingCenter.Subscribe<Application>(this, "BankDataSavedWizard", async (sender) =>
            {
                MoveToNext.Execute(null);
            });
        }

        /// <summary>
        /// Filled from the details call in CourseSelectedCommand. RegisterStudentInCourse,
        /// CompleteRelocationAsync, UploadReport, CheckIfProgramNeedsUploadReport and
        /// AskForUpdateFile all read its AvailableProgramCourse, so they need a course to have been
        /// selected first.
        /// </summary>
        public AvailableCoursesForStudentDetailed SelectedCourse
        {
            get => _selectedCourse;
            set => SetProperty(ref _selectedCourse, value);
        }

        private       AvailableCoursesForStudentDetailed _selectedCourse;
        /// <summary>
        /// Default title for register mode. The constructor overwrites it.
        /// </summary>
        private       string                             _title = "Review the list of programs / courses".Translate();
        /// <summary>
        /// These step indices match the positions in WizardItems and StepIndicatorTitles.
        /// MoveToNext compares CurrentIndex against them, so reordering the views means updating
        /// all three together.
        /// </summary>
        public const  int                                StepCoursesList        = 0;
        public const  int                                StepCoursesDetailsStep = 1;
        public const  int                                StepReviseDataStep     = 2;
        public override string                           Title => _title;

        /// <summary>
        /// A new array is built on each read. Only the middle title depends on the mode, and the
        /// third entry is a fixed string that is not passed through Translate.
        /// </summary>
        public override string[] StepIndicatorTitles
        {
            get
            {
                return new[]
                {
                    "View courses".Translate(), _isRelocate ? "Transport".Translate() : "Course / Program Details".Translate(),
                    "مراجعة البيانات البنكية"
                };
            }
        }

        /// <summary>
        /// Lists the list, details and bank-data revision views in step order. The index constants
        /// above refer to these positions.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                return new[]
                {
                    new
                        WizardViewNavigationStatus(typeof(_CoursesListForAllocation), true),
                    new WizardViewNavigationStatus(typeof(_CoursesDetailsStepForAllocation), true),
                    new WizardViewNavigationStatus(typeof(_BankDataRevision), true),
                };
            }
        }

        /// <summary>
        /// Expects an AvailableProgramCourseV2 as the parameter. The body is queued onto the main
        /// thread with BeginInvokeOnMainThread, which returns at once, so the command's own
        /// delegate finishes before the details request completes.
        /// </summary>
        public Command CourseSelectedCommand =>
            new Command(async courseParameter =>
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                                                           {
                                                               var course = courseParameter as AvailableProgramCourseV2;
                                                               // Sends the cached registration ID, or -1 when there
                                                               // is no registration, and the student-course ID of
                                                               // the course being relocated, or -1 in register
                                                               // mode. The relocate flag is sent too, so the server
                                                               // can report details relative to the old course.
                                                               var courseDetailsResponse =
                                                                   await _studentsCoursesClient
                                                                       .GenerateAvailableCoursesForStudentDetailedForRelocatedWithOldCourseAsync(
                                                                                                                                                 course
                                                                                                                                                     .CourseID,
                                                                                                                                                 IbdaUser
                                                                                                                                                     .ID,
                                                                                                                                                 _selectedTrackId,
                                                                                                                                                 course
                                                                                                                                                     .ProgramID,
                                                                                                                                                 _registration ==
                                                                                                                                                 null
                                                                                                                                                     ? -1
                                                                                                                                                     : _registration
                                                                                                                                                           .ID
                                                                                                                                                           .Value,
                                                                                                                                                 _courseToRelocate?
                                                                                                                                                     .StudentCourseID ?? -1,
                                                                                                                                                 _isRelocate);

                                                               // base.MoveToNext is used here because the override
                                                               // does nothing at StepCoursesList. Selecting a
                                                               // course is the only way to leave the first step.
                                                               if (await SharedCommands
                                                                       .CheckApiResponse(
                                                                                         courseDetailsResponse))
                                                               {
                                                                   SelectedCourse = courseDetailsResponse
                                                                       .ResultObject;
                                                                   // Joins the class names into one display string, one
                                                                   // per line. For example, classes "A" and "B" give
                                                                   // "A" + NewLine + "B". When there are no classes,
                                                                   // CourseClassesString keeps whatever the server
                                                                   // sent.
                                                                   if (SelectedCourse.CourseClasses.Any())
                                                                   {
                                                                       var combindString =
                                                                           string.Join(Environment.NewLine,
                                                                                       SelectedCourse.CourseClasses
                                                                                                     .Select(a =>
                                                                                                                 a
                                                                                                                     .EducationalClassName)
                                                                                                     .ToList());
                                                                       SelectedCourse.CourseClassesString =
                                                                           combindString;
                                                                   }


                                                                   base.MoveToNext.Execute(null);
                                                               }

                                                               // This runs even when the check failed. In that case
                                                               // the flags go onto the previously selected course,
                                                               // if there is one.
                                                               if (SelectedCourse != null)
                                                               {
                                                                   SelectedCourse.IsCityVisible =
                                                                       IsCityVisible;
                                                                   SelectedCourse.IsStartEndDateVisible =
                                                                       IsStartEndDateVisible;
                                                               }
                                                           });
                            await ServiceCaller.CallServiceFunction(
                                                                    async () =>
                                                                    {
                                                                        return 0;
                                                                    });
                        });
        private string _registerOrReallocateText;

        /// <summary>
        /// Button caption set in the constructor per mode.
        /// </summary>
        public string RegisterOrReallocateText
        {
            get => _registerOrReallocateText;
            set => SetProperty(ref _registerOrReallocateText, value);
        }
        
        /// <summary>
        /// Replaces the base step logic. At the course list it does nothing. At details it defers
        /// to the base. At the last step it submits: in relocate mode it first checks for a saved
        /// bank account, and in register mode it goes through RegisterInCourse. A new Command is
        /// created on each read.
        /// </summary>
        public override ICommand MoveToNext =>
            new Command(async () =>
                        {
                            switch (CurrentIndex)
                            {
                                case StepCoursesList:
                                    break;
                                case StepCoursesDetailsStep:
                                    base.MoveToNext.Execute(null);
                                    break;
                                case StepReviseDataStep:
                                    if (_isRelocate)
                                    {
                                        // The finally block hides the loading indicator whether
                                        // the lookup succeeds or throws. On an exception the break
                                        // leaves the step with no message and nothing submitted.
                                        UserDialogs.Instance.ShowLoading("جاري التحقق..");
                                        bool hasBankAccount;
                                        try
                                        {
                                            var hasBankResponse =
                                                await userProfileClient.IsUserBankAccountExists(IbdaUser
                                                                                                    .ID);
                                            // Only an explicit true counts as having an account.
                                            hasBankAccount = hasBankResponse.ResultObject == true;
                                        }
                                        catch (Exception)
                                        {
                                            break;
                                        }
                                        finally
                                        {
                                            UserDialogs.Instance.HideLoading();
                                        }
                                        // With an account the relocation is submitted. Without one
                                        // an alert asks the user to save bank data first. Once it
                                        // is saved, the BankDataSavedWizard message brings the
                                        // user back through this same path.
                                        if (hasBankAccount)
                                        {
                                            // do reallocate
                                            await RelocateCourse();
                                        }
                                        else
                                        {
                                            await UserDialogs.Instance.NewAlertAsync(
                                                                                     "يجب حفظ البيانات البنكية قبل الإستمرار", null, "OK".Translate());
                                        }
                                    }
                                    else
                                    {
                                        // In register mode no bank-account check is made before
                                        // registering.
                                        await RegisterInCourse();
                                    }

                                    break;
                                default:
                                    base.MoveToNext.Execute(null);
                                    break;
                            }
                        });
        /// <summary>
        /// Filled by FilterCourses, with the course being relocated removed from the list.
        /// </summary>
        public AvailableProgramCourseV2[] Courses
        {
            get => _courses;
            set => SetProperty(ref _courses, value);
        }

        public List<LookupValue> Programs
        {
            get => _programs;
            set => SetProperty(ref _programs, value);
        }

        /// <summary>
        /// FilterCourses is passed to SetProperty as a callback, so choosing a program reloads the
        /// course list. ProgramType and Agency have no such callback; their values are only used
        /// the next time FilterCourses runs.
        /// </summary>
        public LookupValue Program
        {
            get => _program;
            set => SetProperty(ref _program, value, nameof(Program), async () => { await FilterCourses(); });
        }
        public List<LookupValue> ProgramTypes
        {
            get => _programTypes;
            set => SetProperty(ref _programTypes, value);
        }
        public LookupValue ProgramType
        {
            get => _programType;
            set => SetProperty(ref _programType, value);
        }
        public List<LookupValue> Agencies
        {
            get => _agencies;
            set => SetProperty(ref _agencies, value);
        }
        public LookupValue Agency
        {
            get => _agency;
            set => SetProperty(ref _agency, value);
        }

        /// <summary>
        /// Builds an invoice with ServicesID 2 and the cached registration's ID, so it needs
        /// _registration to be set by LoadInitials. On success it opens the payment web view as a
        /// popup, and that popup's Disappearing handler submits the relocation.
        /// </summary>
        public ICommand StartPaymentCommand =>
            new AsyncCommand(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var paymentObject = new InvoiceDataModel
                    {
                        ServicesID     = 2,
                        UserId         = IbdaUser.ID,
                        SystemUniqueID = _registration.ID
                    };
                    var paymentSessionResult = await _paymentClient.GeneratePaymentAsync(paymentObject);

                    // Success is decided by comparing ResultCode with the Succeeded code rather
                    // than by CheckApiResponse, so any failure shows only the fixed error alert.
                    if (paymentSessionResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        var sessionResult = paymentSessionResult.ResultObject;
                        // A loading popup covers the construction of the payment page and is
                        // hidden before that page is pushed.
                        await LoadingPopup.Show(string.Empty);
                        var page = new HybridWebViewPopup(sessionResult, ServicesVariables.Training);
                        // Attaching here ties the relocation request to the closing of the payment
                        // popup. The handler does not check how the payment ended.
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

        // change to last selected course
        private readonly AvailableProgramCourseV2              _courseToRelocate;
        /// <summary>
        /// Only TrySetResult(true) in CompleteRelocationAsync completes it. Later successes have no
        /// further effect, and RelocateDone waits on it.
        /// </summary>
        private readonly TaskCompletionSource<bool>            _relocateCompletionSource = new TaskCompletionSource<bool>();
        /// <summary>
        /// Used only for the bank-account check in the MoveToNext override.
        /// </summary>
        private readonly Services.UserProfileService         .UserProfileService userProfileClient = new Services.UserProfileService.UserProfileService();
        /// <summary>
        /// Sent with almost every service call. Its value also sets IsCityVisible, which is true
        /// for track 2.
        /// </summary>
        readonly         int                                   _selectedTrackId;
        readonly         ExemptFeeRequestsClient               _exemptFeeRequestsClient   = new ExemptFeeRequestsClient();
        readonly         LookupsClient                         _lookupsClient             = new LookupsClient();
        readonly         NominationStudentsClient              _nominationStudentsClient  = new NominationStudentsClient();
        private readonly PaymentClient                         _paymentClient             = new PaymentClient();
        private readonly ProgramsClient                        _programsClient            = new ProgramsClient();
        readonly         StudentsCoursesClient                 _studentsCoursesClient     = new StudentsCoursesClient();
        /// <summary>
        /// The filter defaults use Id -1 and "All", the same entry that ToLookupList puts at index
        /// 0. FilterCourses therefore sends -1 for each filter until the user picks something else.
        /// </summary>
        private          LookupValue                           _agency                    = new LookupValue { Id = -1, Name = "All".Translate() };
        private          List<LookupValue>                     _agencies;
        private          AvailableProgramCourseV2[]            _courses;
        private          LookupValue                           _program                     = new LookupValue { Id = -1, Name = "All".Translate() };
        private          List<LookupValue>                     _programs;
        private          LookupValue                           _programType                 = new LookupValue { Id = -1, Name = "All".Translate() };
        private          List<LookupValue>                     _programTypes;
        /// <summary>
        /// Filled in LoadInitials. CheckIfProgramNeedsUploadReport reads it, so that method gets
        /// the real period only after LoadInitials has run.
        /// </summary>
        private          int                                   _systemPeriod;

        /// <summary>
        /// Starts the program, agency, category, system-period and settings lookups together and
        /// waits on four of them with WhenAll. It then fills the filter lists and flags, caches the
        /// registration and loads the courses. The commands that read _registration and
        /// _systemPeriod depend on it having completed.
        /// </summary>
        public async Task LoadInitials()
        {
            await ServiceCaller.CallServiceFunction(
                                                    async () =>
                                                    {
                                                        var systemConfigurationClient =
                                                            new SystemConfigurationClient();

                                                        var programsTask =
                                                            _nominationStudentsClient
                                                                .GetAvailableProgramsForStudentAsync(IbdaUser
                                                                                                         .ID,
                                                                                                     _selectedTrackId,
                                                                                                     -1);

                                                        var agenciesTask = _lookupsClient
                                                            .GetExecutingAgenciesViewModelAsync(-1,
                                                                 _selectedTrackId, true);
                                                        var categoriesTask = _lookupsClient
                                                            .GetCourseCategoriesAsync(-1);
                                                        var systemPeriodTask =
                                                            systemConfigurationClient
                                                                .GetCurrentSystemPeriodIDAsync();
                                                        var _ = systemConfigurationClient
                                                            .IsViewingyYourPhotosOnSocialMediaEnabledAsync(_selectedTrackId);

                                                        // This task is not in the WhenAll below. Reading its
                                                        // Result later waits synchronously for it if it is
                                                        // still running.
                                                        var viewStartEndTask = systemConfigurationClient.IsViewStartEndDateEnabledAsync(_selectedTrackId);

                                                        await Task.WhenAll(programsTask, agenciesTask,
                                                                           categoriesTask,
                                                                           systemPeriodTask);
                                                        // Each list gets an "All" entry with Id -1 at index
                                                        // 0 from the matching ToLookupList overload. A null
                                                        // ResultObject leaves the list null.
                                                        Programs =
                                                            ToLookupList(programsTask.Result
                                                                                     .ResultObject);
                                                        ProgramTypes =
                                                            ToLookupList(categoriesTask.Result
                                                                                        .ResultObject);
                                                        Agencies =
                                                            ToLookupList(agenciesTask.Result
                                                                                      .ResultObject);
                                                        // Only the period's Id is kept.
                                                        // CheckIfProgramNeedsUploadReport uses it to look up
                                                        // the program.
                                                        _systemPeriod = systemPeriodTask.Result
                                                                                        .ResultObject.Id;
                                                        IsCityVisible = _selectedTrackId == 2;

                                                        IsStartEndDateVisible =
                                                            (bool) viewStartEndTask.Result
                                                                                   .ResultObject;
                                                        var registrationClient =
                                                            new RegisterationClient();
                                                        var registerationStatus =
                                                            await registrationClient
                                                                .GetRegisterationAsync(IbdaUser
                                                                                           .ID,
                                                                                       -1, -1,
                                                                                       _selectedTrackId);
                                                        // Cached for CourseSelectedCommand and
                                                        // StartPaymentCommand. NewExemptRequestCommand does
                                                        // its own lookup instead.
                                                        _registration = registerationStatus
                                                                            .ResultObject.Any()
                                                                            ? registerationStatus
                                                                              .ResultObject[0]
                                                                            : null;

                                                        // Runs last so that IsStartEndDateVisible is already
                                                        // set when FilterCourses copies it onto each course.
                                                        await FilterCourses();
                                                        return 0;
                                                    });
        }

        /// <summary>
        /// CheckIfProgramNeedsUploadReport returns true, false or null. True requires UploadReport
        /// to return true before registering. False registers directly. Null, when the program
        /// lookup failed its check, does nothing.
        /// </summary>
        private async Task RegisterInCourse()
        {
            await ServiceCaller.CallServiceFunction(
                                                    async () =>
                                                    {
                                                        var uploadIsRequired =
                                                            await CheckIfProgramNeedsUploadReport();

                                                        if (uploadIsRequired == true)
                                                        {
                                                            if (await UploadReport())
                                                                await RegisterStudentInCourse();
                                                        }
                                                        else if (uploadIsRequired == false)
                                                        {
                                                            await RegisterStudentInCourse();
                                                        }

                                                        return 0;
                                                    });
        }

        /// <summary>
        /// Registers the selected course's CourseID, ProgramID and ProgramTrackID, passing the
        /// user's ID in two arguments. The listed statuses are passed as ignored validation
        /// statuses, and only a passing check pushes the thank-you popup.
        /// </summary>
        private async Task RegisterStudentInCourse()
        {
            if (await SharedCommands.CheckApiResponse(
                 await _studentsCoursesClient
                    .RegisterStudentCourseAsync(
                         SelectedCourse
                            .AvailableProgramCourse
                            .CourseID,
                         IbdaUser.ID, IbdaUser.ID,
                         SelectedCourse
                            .AvailableProgramCourse
                            .ProgramID, false,
                         SelectedCourse
                            .AvailableProgramCourse
                            .ProgramTrackID),
                 ignoredValidationStatuses:
                 "OPP00|RES00|RES-1|RES02"))
            {
                var DoneCourseCreated =
                    new ThankYouPopUp(
                                      "The course was successfully registered"
                                         .Translate(), "العودة", "الدورات التدريبية");

                await NavigationService
                   .PushPopupAsync(DoneCourseCreated,
                                   true);
            }
        }

        /// <summary>
        ///     Relocate course
        /// </summary>
        /// <returns></returns>
        private async Task RelocateCourse()
        {
            // Runs CompleteRelocationAsync inside ServiceCaller. An exception from it is caught,
            // so the delegate still returns 0.
            await ServiceCaller.CallServiceFunction(
                                                    async () =>
                                                    {
                                                        try
                                                        {
                                                            await CompleteRelocationAsync();
                                                        }
                                                        catch (Exception exp)
                                                        {
                                                        }
                                                        return 0;
                                                    });
        }

        /// <summary>
        ///     Page has been disappereared, create new request to allocate student course
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            // Runs on the main thread after the payment popup closes, and submits the relocation
            // with the current SelectedCourse and course being relocated.
            Device.BeginInvokeOnMainThread(async () => { await CompleteRelocationAsync(); });
        }

        private void BankPage_Disappearing(object sender, EventArgs e)
        {
            // Calls CompleteRelocationAsync without awaiting it, so the handler returns before the
            // request finishes.
            CompleteRelocationAsync();
        }

        /// <summary>
        /// Sends the new course's CourseID and ProgramID with the StudentCourseID being replaced,
        /// the user's ID in two arguments, the track and false. It therefore needs both
        /// SelectedCourse and _courseToRelocate to be non-null, which only holds in relocate mode
        /// after a course was selected.
        /// </summary>
        private async Task CompleteRelocationAsync()
        {
            var response = await _studentsCoursesClient.RelocateStudentCourseAsync(
                                                                                   SelectedCourse
                                                                                      .AvailableProgramCourse
                                                                                      .CourseID,
                                                                                   _courseToRelocate
                                                                                      .StudentCourseID,
                                                                                   IbdaUser.ID,
                                                                                   IbdaUser.ID,
                                                                                   SelectedCourse
                                                                                      .AvailableProgramCourse
                                                                                      .ProgramID,
                                                                                   _selectedTrackId,
                                                                                   false);
            // On a passing check it pushes the success popup, attaches the handler that closes any
            // remaining popup, and then completes the RelocateDone task. A caller waiting on
            // RelocateDone therefore resumes only after the push has returned.
            if (await SharedCommands.CheckApiResponse(response, "OPP00"))
            {
                var popup = new ThankYouPopUp(
                                              "تم تقديم طلب النقل لدورة أخرى بنجاح",
                                              "العودة", "الدورات التدريبية");
                popup.Disappearing += Popup_Disappearing;
                await NavigationService.PushPopupAsync(popup);
                _relocateCompletionSource.TrySetResult(true);
            }
        }

        /// <summary>
        ///     Uploading report before register to student course
        /// </summary>
        /// <returns></returns>
        private async Task<bool> UploadReport()
        {
            // Returns true only when the most recent report request, the one with the highest Id,
            // has approval status 2. For example, requests with Id 5 at status 3 and Id 7 at
            // status 2 give true. Status 1 shows the pending alert and gives false. Status 3 goes
            // through AskForUpdateFile. Status 4 goes through AllowToEditFile. Any other outcome
            // gives false.
            var oldFileResponse = await _nominationStudentsClient
                                      .GetProgramNominationStudentAggreementRequestsAsync(-1,
                                           IbdaUser.ID, SelectedCourse.AvailableProgramCourse
                                                                     .ProgramID, _selectedTrackId);
            if (await SharedCommands.CheckApiResponse(oldFileResponse, "RES00", null, null, false))
            {
                if (oldFileResponse.ResultObject != null
                 && oldFileResponse.ResultObject.Any())
                {
                    var requestStatus = oldFileResponse.ResultObject
                                                       .OrderByDescending(k => k.Id)
                                                       .FirstOrDefault()?.ApprovalStatus.Id;
                    // A missing ApprovalStatus, or a status id outside 1 to 4, skips the switch
                    // and falls through to the final return false.
                    if (requestStatus != null)
                        switch (requestStatus)
                        {
                            case 1:
                                await UserDialogs.Instance.NewAlertAsync(
                                                                         "Your report file is still suspended. When the system administrator accepts your request, you will be able to register for the course."
                                                                            .Translate(), "OK".Translate());
                                return false;
                            case 2:
                                //accepted
                                // complete operations
                                return true;
                            case 3:
                                return await AskForUpdateFile(
                                                              "The report file you uploaded has been rejected. You must upload another file."
                                                                 .Translate());
                            case 4:
                                return await AllowToEditFile(
                                                             "I uploaded the report file\u00A0previously and it was returned from the system administrator. Do you want to edit the file?\u00A0"
                                                                .Translate(), oldFileResponse);
                        }
                }
            }
            else if (oldFileResponse != null && oldFileResponse.ResultCode == "RES-1")
            {
                //new response from the system (request upload report for any program cycle)
                return await AskForUpdateFile("Registering for any program cycle requires uploading the report file."
                                                  .Translate());
            }

            return false;
        }

        /// <summary>
        /// Returns false when no Program filter is set or the selected course has ProgramID -1, so
        /// no lookup is made. Otherwise it returns the program's IsApprovalRequired, treating null
        /// as false. It returns null when the program lookup fails its check, and RegisterInCourse
        /// then does nothing.
        /// </summary>
        private async Task<bool?> CheckIfProgramNeedsUploadReport()
        {
            if (Program == null || SelectedCourse.AvailableProgramCourse.ProgramID == -1)
                return false;
            var response = await _programsClient.GetProgramsAsync(_systemPeriod, _selectedTrackId,
                                                                  SelectedCourse
                                                                     .AvailableProgramCourse
                                                                     .ProgramID);
            if (await SharedCommands.CheckApiResponse(response))
                return response.ResultObject.IsApprovalRequired != null
                    ? response.ResultObject.IsApprovalRequired.Value
                    : false;
            return null;
        }

        /// <summary>
        /// Loads the courses for the current Program, Agency and ProgramType ids, accepting both
        /// "RES00" and "RES-1" as passing. It removes the course being relocated, matched by
        /// CourseID. An empty list shows an alert and returns false. A null ResultObject leaves
        /// Courses unchanged and still returns true.
        /// </summary>
        private async Task<bool> FilterCourses()
        {
            return await ServiceCaller.CallServiceFunction(
                                                    async () =>
                                                    {
                                                        var coursesResponse =
                                                            await _studentsCoursesClient
                                                                .GetAvailableCoursesForStudentAsync(
                                                                     _selectedTrackId, -1,
                                                                     IbdaUser.ID, Program.Id,
                                                                     string.Empty, -2, -2,
                                                                     Agency.Id, ProgramType.Id);

                                                        if (await SharedCommands.CheckApiResponse(
                                                             coursesResponse, "RES00|RES-1"))
                                                        {
                                                            if (coursesResponse.ResultObject != null)
                                                            {
                                                                Courses = coursesResponse
                                                                   .ResultObject
                                                                   ?.Where(a => _courseToRelocate == null
                                                                             || a.CourseID !=
                                                                                _courseToRelocate
                                                                                   .CourseID)
                                                                   .ToArray();

                                                                // This tests the list after the relocated course has
                                                                // been removed. A result holding only that course
                                                                // therefore also counts as having no courses.
                                                                if (Courses != null
                                                                 && !Courses.Any())
                                                                {
                                                                    await UserDialogs.Instance
                                                                       .NewAlertAsync(
                                                                                      "There are no courses to register for.".Translate(),
                                                                                      "Error"
                                                                                         .Translate(),
                                                                                      "OK"
                                                                                         .Translate());

                                                                    return false;
                                                                }

                                                                // Copies the date-display flag onto every course so
                                                                // each list item can decide whether to show start
                                                                // and end dates.
                                                                foreach (var item in Courses)
                                                                {
                                                                    item.IsStartEndDateVisible =
                                                                        this
                                                                           .IsStartEndDateVisible;
                                                                }
                                                            }

                                                            return true;
                                                        }

                                                        return false;
                                                    });
        }

        /// <summary>
        ///     allow to edit old uploaded file
        /// </summary>
        /// <param name="message"></param>
        /// <param name="oldFileResponse"></param>
        /// <returns>return false if selected to edit the file, otherwise true</returns>
        private async Task<bool> AllowToEditFile(string message, ApiResultG<ProgramNominationStudentAggreementRequests[]> oldFileResponse)
        {
            // When the user confirms, it opens the upload page on the newest request (highest Id),
            // the same one UploadReport judged. It returns false so registration waits until the
            // edited file is approved. Declining returns true, and registration goes ahead.
            if (await UserDialogs.Instance.ConfirmAsync(message, "Modify the report file".Translate(),
                                                        "Yeah".Translate(), "No".Translate()))
            {
                await NavigationService.PushAsync(new UploadReportPage(new UploadReportVm(
                                                                                           oldFileResponse.ResultObject
                                                                                                          .OrderByDescending(k => k.Id)
                                                                                                          .FirstOrDefault())));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the message, then opens the upload page for the selected course's program using
        /// the ProgramNominationStudentID of the first nomination returned. It returns false on
        /// every path, so registration never continues from here; the user has to submit again
        /// after uploading.
        /// </summary>
        private async Task<bool> AskForUpdateFile(string message)
        {
            await UserDialogs.Instance.NewAlertAsync(message, "Upload Report File".Translate(),
                                                     "OK".Translate());
            var oldNominationStudent = await _nominationStudentsClient
                                           .GetAllProgramNominationStudentsAsync(-1, -1,
                                                IbdaUser.ID, _selectedTrackId);
            if (await SharedCommands.CheckApiResponse(oldNominationStudent))
            {
                var nominationId =
                    oldNominationStudent.ResultObject[0].ProgramNominationStudentID;
                await NavigationService.PushAsync(new UploadReportPage(new UploadReportVm(SelectedCourse.AvailableProgramCourse.ProgramID,
                                                                                           nominationId)));

                return false;
            }

            return false;
        }


        #region To Lookup Values

        /// <summary>
        /// Each overload maps its items to LookupValue and puts an "All" entry with Id -1 at index
        /// 0, matching the filter defaults. A null input returns null without that entry. Category
        /// names combine name and description, so "Tech" with "Basics" becomes "Tech-Basics".
        /// </summary>
        private List<LookupValue> ToLookupList(List<CourseCategoryName> courseCategoryNames)
        {
            var lookupValues =
                courseCategoryNames?.Select(x => new LookupValue
                                                 {
                                                     Id   = x.ID,
                                                     Name = x.Name + "-" + x.Description
                                                 })
                                    .ToList();
            lookupValues?.Insert(0, new LookupValue {Id = -1, Name = "All".Translate()});
            return lookupValues;
        }

        private List<LookupValue> ToLookupList(List<AgencyName> agencies)
        {
            // A null agency name becomes an empty string, so the list never holds a null Name.
            var lookupValues =
                agencies?.Select(x => new LookupValue {Id = x.ID, Name = x.Name ?? "",}).ToList();
            lookupValues?.Insert(0, new LookupValue {Id = -1, Name = "All".Translate()});
            return lookupValues;
        }

        private List<LookupValue> ToLookupList(List<ProgramShortDetails> programs)
        {
            var lookupValues =
                programs?.Select(x => new LookupValue {Id = x.ID, Name = x.ProgramName}).ToList();
            lookupValues?.Insert(0, new LookupValue {Id = -1, Name = "All".Translate()});
            return lookupValues;
        }
        /// <summary>
        /// Attached only to the popup shown after a successful move. It closes the wizard's popup
        /// (RealocatePopup) when the thank-you's own back (which closes every popup) has not;
        /// RelocateCourseCommand leaves the course page.
        /// </summary>
        private void Popup_Disappearing(object sender, EventArgs e)
        {
            // Checks the popup stack on the main thread when the handler runs, and pops only when
            // at least one popup is still open.
            Device.BeginInvokeOnMainThread(async () => { if (PopupNavigation.Instance.PopupStack.Any()) await NavigationService.PopPopupAsync(); });
        }
        #endregion To Lookup Values
    }
}
