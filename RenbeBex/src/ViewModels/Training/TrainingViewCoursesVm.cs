/*
 * View model for a training wizard in which a student filters courses in a track, opens one
 * course's details, and then either registers in it or moves an existing enrolment to it. Setup
 * runs through InitialzeStepsAsync (nomination and survey) and InitializeRegistrationAsync
 * (registration, exemption and filter lookups). FilterCourses fills Courses and advances the
 * wizard. CourseSelectedCommand loads SelectedCourse and advances again. On the details step,
 * _MoveToNext or SubscribeInCourseCommand branches on the relocate flag chosen in the constructor.
 * Registration goes through an optional report-file check and then to payment or a thank-you
 * popup. Registration, SelectedCourse, the step list and the payment flags are shared by these
 * paths.
 */
using BelneTro.Generic;
using FFImageLoading;
using FFImageLoading.Transformations;
using Flurl.Util;
using RenbeBex;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContentsService;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.Views;
using RenbeBex.Views.Service;
using RenbeBex.Views.Training;
using RenbeBex.Views.Training.BrowseCourses;
using RenbeBex.Views.Training.NewExemptionRequest;
using RenbeBex.Views.Training.Registration;
using RenbeBex.Views.Training.StudentRequests;
using RenbeBex.Views.WebViews.Payment;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SlideOverKit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using static Xamarin.Forms.VisualMarker;

namespace RenbeBex.ViewModels.Training
{
    public partial class TrainingViewCoursesVm : NavigableVm 
    {

        /// <summary>
        /// Each service client is created once per view model and reused by every call below. A few
        /// methods build their own fresh client instances instead.
        /// </summary>
        private readonly ExemptFeeRequestsClient _exemptFeeRequestsClient = new ExemptFeeRequestsClient();
        private readonly LookupsClient _lookupsClient = new LookupsClient();
        private readonly NominationStudentsClient _nominationStudentsClient = new NominationStudentsClient();
        private readonly ProgramsClient _programsClient = new ProgramsClient();
        private readonly StudentsCoursesClient _studentsCoursesClient = new StudentsCoursesClient();
        /// <summary>
        /// Filled from track configuration in LoadInitials. It is then copied onto every listed
        /// course in FilterCourses and onto SelectedCourse when a course is picked.
        /// </summary>
        private bool _isStartEndDateVisible;

        /// <summary>
        /// to represent if IsCityVisible should be visbile or not later on when the course is selected
        /// </summary>
        private bool _isCityVisible;

        /// <summary>
        /// An Id of -1 is the "All" choice for agency, program and program type. It is passed
        /// unchanged to the service filters. LoadProgramsAsync resets Agency to this same value.
        /// </summary>
        private LookupValue _agency = new LookupValue() { Id = -1, Name = "All".Translate() };
        private LookupValue _program = new LookupValue() { Id = -1, Name = "All".Translate() };
        private LookupValue _programType = new LookupValue() { Id = -1, Name = "All".Translate() };
        /// <summary>
        /// Completed only by RelocateCourse, and only with true. Because it is created once per
        /// view model, the first successful transfer completes it and any later TrySetResult call
        /// has no effect.
        /// </summary>
        private readonly TaskCompletionSource<bool> _relocateCompletionSource =
            new TaskCompletionSource<bool>();
        /// <summary>
        /// to determine weather the user is requesting relocation or not
        /// </summary>
        private bool _isRelocate;

        /// <summary>
        /// selected track
        /// </summary>
        private readonly int _selectedTrackId;
        /// <summary>
        /// Wizard steps in display order, as (key, title, navigation status). With all five entries
        /// present, the filter step is at index 2. After RemoveStep drops Survey and Exemption, it
        /// sits at 0, the value of StepFilterCourses.
        /// </summary>
        private ObservableCollection<(string, string, WizardViewNavigationStatus)> _wizardItemsSource =
            new ObservableCollection<(string, string, WizardViewNavigationStatus)>()
            {
                (StepsKeys.Survey,  "Survey".Translate(),new WizardViewNavigationStatus(typeof(_SurveyStep),true,null) ),
                (StepsKeys.Exemption, "Partial Exemption".Translate(),new WizardViewNavigationStatus(typeof(_ExemptionStep),true,null) ),
                (StepsKeys.Courses, "Filter courses".Translate(),new WizardViewNavigationStatus(typeof(_FilterCourses),true,null) ),
                (StepsKeys.ViewCourses, "View courses".Translate(),new WizardViewNavigationStatus(typeof(_CoursesList),true,null) ),
                 (StepsKeys.Transport, "Payment info".Translate(),new WizardViewNavigationStatus(typeof(_CoursesDetailsStep),true,null) ),
            };
        /// <summary>
        /// Default "All" attendance type with Id -1. LoadProgramsAsync treats Id 2 specially, and
        /// ToAttendenceTypesLookup puts its own -1 entry at the head of the list.
        /// </summary>
        private LookupValue _selectedAttendanceType = new LookupValue() { Id = -1, Name = "الكل", EnglishName = "All" };
        private List<LookupValue> _agencies;
        private List<LookupValue> _attendanceTypesList;
        /// <summary>
        /// Starts as an empty list, so the city picker has a source before LoadInitials replaces
        /// it.
        /// </summary>
        private List<LookupValue> _cities = new List<LookupValue>();

        /// <summary>
        /// Cities use -2 rather than -1 for "All". LoadProgramsAsync resets to the same -2 value,
        /// and FilterCourses and LoadAgenciesAsync send it as the city filter.
        /// </summary>
        private LookupValue _city = new LookupValue() { Id = -2, Name = "All".Translate() };

        /// <summary>
        /// Result of the last successful FilterCourses call.
        /// </summary>
        private AvailableProgramCourseV2[] _courses;
        private List<LookupValue> _programs;
        private List<LookupValue> _programTypes;
        /// <summary>
        /// Detailed record of the picked course, set by CourseSelectedCommand. The details,
        /// register, relocate and report-file paths all read it without a null check, so a course
        /// must be selected first.
        /// </summary>
        private AvailableCoursesForStudentDetailed _selectedCourse;

        #region Programs_FilterCourses

        /// <summary>
        /// Payment state: paymentPopupOpened makes StartPaymentCommand return at once while it is
        /// set. Only Page_OnPaymentDone clears it.
        /// </summary>
        private PaymentClient _paymentClient = new PaymentClient();
        /// <summary>
        /// Replaced in the constructor, which picks the relocate title or the translated review
        /// title.
        /// </summary>
        private string _title = "Review the list of programs / courses".Translate();
        private bool _showAttendenceTypeDetails;
        private HybridWebViewPopup paymentpage;
        private bool paymentPopupOpened = false;
        /// <summary>
        /// Set the first time the thank-you popup closes. It keeps Popup_Disappearing1 from popping
        /// the page more than once per view model.
        /// </summary>
        private bool thankyouIsDone = false;
        /// <summary>
        /// The thank-you popup currently shown, from ValidateDataBeforeRegister or
        /// Page_OnPaymentDone.
        /// </summary>
        private ThankYouPopUp popup;

        #endregion

        #region course Details

        private bool _acceptTerms;
        /// <summary>
        /// A fresh model has no ID. SubmitExemptionAsync treats a null or 0 ID as a new request to
        /// insert. AllowExemptionAsync replaces the model when the service already has one.
        /// </summary>
        private ExemptFeeRequest _exemptModel = new ExemptFeeRequest();
        private bool _showEnglishName;
        private bool _showOtherEmail;
        private bool _showAgreeViewPhotosInSocialMedia;
        /// <summary>
        /// Starts with the signed-in user's mobile number so HasNominationAsync can write into it
        /// before LoadRegistrationAsync loads the stored registration.
        /// </summary>
        private Registeration _registration = new Registeration() { User = new TrainingUser() { Mobile = SharedStatuses.Ibda.IbdaUser.Mobile } };
        private RegisterationClient registerationClient = new RegisterationClient();
        /// <summary>
        /// Copied into ExemptModel.IsRequestingExemption when a new exemption request is submitted.
        /// </summary>
        private bool _needExamption;
        private bool _showExamption;
        private List<LookupValue> _howKnowTypes;
        /// <summary>
        /// Holds the result of AllowExemptionAsync, which returns true on every path that
        /// completes.
        /// </summary>
        private bool allowExemption;
        /// <summary>
        /// First nomination returned by HasNominationAsync. RegisterAsync reads its
        /// NominationStudentID, so the nomination check has to run before registering.
        /// </summary>
        private NominationStudent _nominationStudent;

        #endregion

        #region construction and intialization
        /// <summary>
        /// A non-null courseToRelocate turns on relocate mode. That choice sets the title and the
        /// action button text here, and it decides the branch taken on the details step and in
        /// CourseSelectedCommand.
        /// </summary>
        public TrainingViewCoursesVm(int trackId,AvailableProgramCourseV2 courseToRelocate = null)
        {
            _selectedTrackId = trackId;
            IsRelocate = courseToRelocate != null;
            _title = _isRelocate ? "طلب النقل لدورة أخرى" : "Review the list of programs / courses".Translate();
            _courseToRelocate = courseToRelocate;

            RegisterOrReallocateText = _isRelocate ? "Relocate request".Translate() : "Participation".Translate();
        }

        /// <summary>
        /// Shortcut to the signed-in user; the same object is reached through
        /// SharedStatuses.Ibda.IbdaUser elsewhere in this class.
        /// </summary>
        private RenbeBex.Services.General.Contracts.User User => SharedStatuses.Ibda.IbdaUser;

        public bool IsStartEndDateVisible
        {
            get => _isStartEndDateVisible;
            set => SetProperty(ref _isStartEndDateVisible, value);
        }

        public bool IsCityVisible
        {
            get => _isCityVisible;
            set => SetProperty(ref _isCityVisible, value);
        }

        public bool IsRelocate
        {
            get => _isRelocate;
            set => SetProperty(ref _isRelocate, value);
        }

        /// <summary>
        /// Raises change notification so the details step rebinds when CourseSelectedCommand
        /// assigns a new course.
        /// </summary>
        public AvailableCoursesForStudentDetailed SelectedCourse
        {
            get => _selectedCourse;
            set => SetProperty(ref _selectedCourse, value);
        }

        /// <summary>
        /// to select and show a title for this step since there is no title in the CoursesList screen
        /// </summary>
        public override string Title => _title;

        /// <summary>
        /// Current system period from LoadInitials. CheckIfProgramNeedsUploadReport sends it, so
        /// LoadInitials must have run before registering.
        /// </summary>
        private int _systemPeriod;

        private string _registerOrReallocateText;

        /// <summary>
        /// The enrolment being moved; null outside relocate mode. Its StudentCourseID goes into
        /// both the relocate detail request and the relocation call.
        /// </summary>
        private readonly AvailableProgramCourseV2 _courseToRelocate;



        /// <summary>
        /// removes a step from the wizard items
        /// </summary>
        private void RemoveStep(string key)
        {
            // FirstOrDefault on a tuple sequence yields (null, null, null) when nothing matches.
            // The comparison below turns a missing key, or a second call with the same key, into a
            // no-op.
            var stepViewItem = WizardItemsSource.FirstOrDefault(it => it.Item1 == key);

            if (stepViewItem != (null,null,null ))
                WizardItemsSource.Remove(stepViewItem);
        }

        /// <summary>
        /// the wizard steps: key, title and view
        /// </summary>
        public ObservableCollection<(string, string, WizardViewNavigationStatus)> WizardItemsSource
        {
            // Removing an item here changes the results of StepIndicatorTitles and WizardItems,
            // because both are rebuilt from this collection on every read.
            get => _wizardItemsSource;
            set => SetProperty(ref _wizardItemsSource, value);
        }

        /// <summary>
        /// the titles of the wizard steps
        /// </summary>
        public override string[] StepIndicatorTitles =>
            WizardItemsSource.Select(it => it.Item2).ToArray();

        /// <summary>
        /// Rebuilt on every read, so it reflects any steps removed by RemoveStep.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => WizardItemsSource.Select(it => it.Item3).ToArray();


        /// <summary>
        /// A new Command is built on each read. The body is queued on the main thread and not
        /// awaited, so the outer ServiceCaller call below runs without waiting for the course
        /// details to load.
        /// </summary>
        public Command CourseSelectedCommand => new Command(async (courseParameter) =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
            
                // The command parameter is expected to be the tapped AvailableProgramCourseV2 from
                // the list.
                var selectedCourse = courseParameter as AvailableProgramCourseV2;
                ApiResultG<AvailableCoursesForStudentDetailed> courseDetailsResponse;
                // Relocation asks for details with program -1, the old StudentCourseID and the
                // relocate flag. A normal selection sends the course's own ProgramID instead.
                if (_isRelocate)
                {
                    courseDetailsResponse = await _studentsCoursesClient
                        .GenerateAvailableCoursesForStudentDetailedForRelocatedWithOldCourseAsync(selectedCourse.CourseID,
                            SharedStatuses.Ibda.IbdaUser.ID, _selectedTrackId, -1, _registration == null ? -1 : _registration.ID.Value, _courseToRelocate.StudentCourseID, _isRelocate);
                }
                else
                {
                    courseDetailsResponse = await _studentsCoursesClient.GenerateAvailableCoursesForStudentDetailedAsync(selectedCourse.CourseID,
                        SharedStatuses.Ibda.IbdaUser.ID, _selectedTrackId, selectedCourse.ProgramID, _registration == null ? -1 : _registration.ID.Value
             );
                }
                // The schedule times below are copied from the student's own entry for this course,
                // when there is one.
                var myCoursesResult = await _studentsCoursesClient.GetMyCoursesAsync(-1, this.Registration.ID);

                // Only a response accepted by CheckApiResponse replaces SelectedCourse and moves
                // the wizard forward. Otherwise the previous selection, if any, stays.
                if (await SharedCommands.CheckApiResponse(courseDetailsResponse))
                {
                    SelectedCourse = (AvailableCoursesForStudentDetailed)courseDetailsResponse.ResultObject;
                    // Carries the track's photo-consent setting, read earlier in
                    // InitialzeStepsAsync, onto the newly loaded course.
                    SelectedCourse.ShowAgreeViewPhotosInSocialMedia = _showAgreeViewPhotosInSocialMedia;
                    var systemConfigurationClient = new SystemConfigurationClient();
                    var needTransportation =
                        await systemConfigurationClient.Student_FillTransportationData_IsEnabled(_selectedTrackId);
                    // The transport option appears only when both hold: transport data is enabled
                    // for the track, and the listed course shows its districts.
                    SelectedCourse.ShowNeedTransportation = needTransportation.ResultObject && selectedCourse.IsVisible_CourseDistricts;

                    if (SelectedCourse.CourseClasses.Any())
                    {
                        // Class names are joined one per line. For example, classes "A" and "B"
                        // give "A" and "B" on two lines. With no classes, the value from the
                        // service is kept.
                        var courseClassesString =
                            string.Join(Environment.NewLine, SelectedCourse.CourseClasses.Select(a => a.EducationalClassName).ToList());
                        SelectedCourse.CourseClassesString = courseClassesString;
                    }

                    if (myCoursesResult.ResultObject != null && myCoursesResult.ResultObject.Any())
                    {
                        // When the student has no entry for this course, the listed course itself
                        // supplies the schedule fields.
                        var availableProgramCourse = myCoursesResult.ResultObject.FirstOrDefault(c => c.CourseID == selectedCourse.CourseID) ?? selectedCourse;
                        SelectedCourse.ScheduleTime_From = availableProgramCourse.ScheduleTime_From;
                        SelectedCourse.ScheduleTime_To = availableProgramCourse.ScheduleTime_To;
                        SelectedCourse.IsVisible_ScheduleTime = availableProgramCourse.IsVisible_ScheduleTime;
                    }

                    // The wizard moves on before the visibility flags below are set on
                    // SelectedCourse.
                    MoveToNext.Execute(null);
                }

                // Runs whether or not the response above was accepted. After a rejected response
                // it applies to the previously selected course, if any.
                if (SelectedCourse != null)
                {
                    // The city row is shown only when the course carries a city name. The
                    // executing-agency row follows the same rule with the agency name.
                    SelectedCourse.IsCityVisible = !SelectedCourse.AvailableProgramCourse.CityName.IsEmpty();
                    SelectedCourse.IsStartEndDateVisible = IsStartEndDateVisible;
                    SelectedCourse.IsExecutingAgencyVisible =
                        !string.IsNullOrEmpty(SelectedCourse.AvailableProgramCourse.ExecutingAgencyName);
                }

            });

            await ServiceCaller.CallServiceFunction(async () =>
            {

                return 0;
            });
        });

        public string RegisterOrReallocateText
        {
            get => _registerOrReallocateText;
            set => SetProperty(ref _registerOrReallocateText, value);
        }

        #endregion

        #region step1

        /// <summary>
        /// On the filter and list steps this does nothing, because those screens advance through
        /// FilterCoursesCommand and CourseSelectedCommand. On the details step it relocates or
        /// registers, and on any other index it just advances.
        /// </summary>
        public ICommand _MoveToNext => new Command(async () =>
        {
            switch (CurrentIndex)
            {
                case StepFilterCourses:
                    break;
                case StepCoursesList:
                    break;
                case StepCoursesDetailsStep:
                    if (_isRelocate)
                    {
                        await RelocateCourse();
                    }
                    else
                    {
                        await RegisterInCourse();
                    }
                    break;
                default:
                    MoveToNext.Execute(null);
                    break;
            }
        });
        #endregion

        #region step2

        public AvailableProgramCourseV2[] Courses
        {
            get => _courses;
            set => SetProperty(ref _courses, value);
        }


        public List<LookupValue> AttendanceTypesList
        {
            get => _attendanceTypesList;
            set => SetProperty(ref _attendanceTypesList, value);
        }

        /// <summary>
        /// LoadProgramsAsync and FilterCourses read this value when they run.
        /// </summary>
        public LookupValue SelectedAttendanceType { get => _selectedAttendanceType; set => _selectedAttendanceType = value; }

        public List<LookupValue> Programs
        {
            get => _programs;
            set => SetProperty(ref _programs, value);
        }
        public LookupValue Program { get => _program; set => SetProperty(ref _program, value); }

        public List<LookupValue> ProgramTypes
        {
            get => _programTypes;
            set => SetProperty(ref _programTypes, value);
        }
        public LookupValue ProgramType { get => _programType; set => SetProperty(ref _programType, value); }

        public List<LookupValue> Agencies
        {
            get => _agencies;
            set => SetProperty(ref _agencies, value);
        }
        public LookupValue Agency { get => _agency; set => SetProperty(ref _agency, value); }

        public List<LookupValue> Cities { get => _cities; set => SetProperty(ref _cities, value); }
        public LookupValue City { get => _city; set => SetProperty(ref _city, value); }

        public bool ShowAttendenceTypeDetails
        {
            get => _showAttendenceTypeDetails;
            set => SetProperty(ref _showAttendenceTypeDetails, value);
        }

        /// <summary>
        /// Opens the payment web view for a registered student course. The argument is the student
        /// course ID returned by registration, and it is sent as the invoice's SystemUniqueID. The
        /// work is queued on the main thread, so ExecuteAsync can finish before the popup appears.
        /// </summary>
        public AsyncCommand<int> StartPaymentCommand => new AsyncCommand<int>(async (studentcourseId) =>
        {
            if (paymentPopupOpened)
                return;
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                var invoiceDataModel = new InvoiceDataModel()
                {
                    ServicesID = (int)ServicesVariables.Training.ServiceEnum,
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                    SystemUniqueID = studentcourseId
                };

                ApiResultG<SessionResult> response =
                    await _paymentClient.GeneratePaymentAsync(invoiceDataModel);

                // Only the generic success code opens the payment page; any other result shows an
                // alert. The loading popup is hidden in both cases.
                if (response.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var sessionResult = response.ResultObject;


                    paymentpage = new HybridWebViewPopup(sessionResult, ServicesVariables.Training);
                    // When payment finishes, Page_OnPaymentDone clears the open flag and shows the
                    // thank-you popup.
                    paymentpage.OnPaymentDone += Page_OnPaymentDone;
                    await PopupNavigation.Instance.PushAsync(paymentpage);

                    paymentPopupOpened = true;
                }
                else
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }

                await LoadingPopup.Hide();

            });



        });

        /// <summary>
        /// Clears paymentPopupOpened so a later StartPaymentCommand can open a new payment. It then
        /// waits 200 ms before pushing the thank-you popup, whose closing is handled by
        /// Popup_Disappearing1.
        /// </summary>
        private void Page_OnPaymentDone()
        {
            paymentPopupOpened = false;
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(200);
                popup = new ThankYouPopUp("The course was successfully registered".Translate(), "العودة", "الدورات التدريبية");
                popup.Disappearing += Popup_Disappearing1;
                await SharedStatuses.NavigationService.PushPopupAsync(popup);
            });
        }

        /// <summary>
        /// Pops the current page the first time a thank-you popup closes. thankyouIsDone stays
        /// true, so any later thank-you popup from this view model closes without popping.
        /// </summary>
        private void Popup_Disappearing1(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {

                if (thankyouIsDone)
                    return;
                thankyouIsDone = true;
                await Task.Delay(200);
                await SharedStatuses.NavigationService.PopAsync();

            });
        }



        /// <summary>
        /// Only OPP00 counts as success here. A successful transfer is reported through
        /// _relocateCompletionSource to whoever awaits RelocateDone.
        /// </summary>
        private async Task RelocateCourse()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The only service call on the relocation path. It sends the track, the old
                // enrolment, the target course and program, and the transport choice from the
                // details step, and its response alone decides success.
                var registerResponse = await _exemptFeeRequestsClient.ValidateStudentDataBeforeRelocationsAsync(_selectedTrackId, _courseToRelocate.StudentCourseID,
                  SelectedCourse.AvailableProgramCourse.CourseID,
                  SelectedCourse.AvailableProgramCourse.ProgramID, false, SelectedCourse.NeedTransportation);
                if (await SharedCommands.CheckApiResponse(registerResponse, ignoredValidationStatuses: "OPP00"))
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("Transfer completed successfully.".Translate(), null, "OK".Translate());
                    // The page is popped before the completion source is set, so code awaiting
                    // RelocateDone resumes after the navigation.
                    await SharedStatuses.NavigationService.PopAsync();

                    _relocateCompletionSource.TrySetResult(true);
                }

                return 0;
            });
        }

        /// <summary>
        /// Agencies are filtered by the selected City.Id, so this has to run again after the city
        /// changes. With City at -2 the "All" value is sent. A null result leaves Agencies null.
        /// </summary>
        public async Task LoadAgenciesAsync()
        {
            await ServiceCaller.CallWithLoading(async () =>
            {
                var agenciesResponse = await _lookupsClient.GetExecutingAgenciesViewModelAsync(-1, _selectedTrackId, true, City.Id);
                var agenciesList = ToLookupList(agenciesResponse.ResultObject);

                Agencies = agenciesList;
                return 0;
            });
        }

        /// <summary>
        /// Attendance type 2 hides the attendance details panel and keeps City and Agency. Any
        /// other type shows the panel and resets both to "All". For example, choosing Id -1 resets
        /// City to -2 and Agency to -1. This call is not wrapped in ServiceCaller.
        /// </summary>
        public async Task LoadProgramsAsync()
        {
            ShowAttendenceTypeDetails = !(SelectedAttendanceType.Id == 2);
            if (SelectedAttendanceType.Id != 2)
            {
                City = new LookupValue() { Id = -2, Name = "All".Translate() };
                Agency = new LookupValue() { Id = -1, Name = "All".Translate() };
            }

            var programsResponse =
                await _nominationStudentsClient.GetAvailableProgramsForStudentAsync(SharedStatuses.Ibda.IbdaUser.ID,
                    _selectedTrackId, SelectedAttendanceType.Id);

            var programsList = ToLookupList(programsResponse.ResultObject);

            Programs = programsList;
        }
        /// <summary>
        /// Starts the attendance-type, category, period, configuration and city requests together.
        /// It then maps their results into the filter lists and stores the system period and the
        /// date-visibility flag.
        /// </summary>
        public async Task LoadInitials()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var systemConfigurationClient = new SystemConfigurationClient();

                var attendencTypesTask = _lookupsClient.GetAttendenceTypesAsync();
                var categoriesTask = _lookupsClient.GetCourseCategoriesAsync(-1);
                var systemPeriodTask = systemConfigurationClient.GetCurrentSystemPeriodIDAsync();
                var showAgreeToShowPhotoInSocialMediaTask = systemConfigurationClient.IsViewingyYourPhotosOnSocialMediaEnabledAsync(_selectedTrackId);
                var viewStartEndTask = systemConfigurationClient.IsViewStartEndDateEnabledAsync(_selectedTrackId);
                // The cities request passes -2 in the same "All" sense used for City.
                var citiesTask = _lookupsClient.GetUserCourseCities(_selectedTrackId, -2, User.ID);

                await Task.WhenAll(attendencTypesTask, categoriesTask, systemPeriodTask, citiesTask);

                AttendanceTypesList = ToAttendenceTypesLookup(attendencTypesTask.Result.ResultObject);
                ProgramTypes = ToLookupList(categoriesTask.Result.ResultObject);
                Cities = ToCitiesLookupList(citiesTask.Result.ResultObject);
                _systemPeriod = systemPeriodTask.Result.ResultObject.Id;
                IsStartEndDateVisible = (bool)viewStartEndTask.Result.ResultObject;

                return 0;
            });
        }

        /// <summary>
        /// CheckIfProgramNeedsUploadReport is tri-state. True means the report file must be
        /// accepted (UploadReport returns true) before registering. False registers directly. Null,
        /// a rejected program lookup, does nothing.
        /// </summary>
        private async Task RegisterInCourse()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var showUploadReport = await CheckIfProgramNeedsUploadReport();
                if (showUploadReport == true)
                {

                    if (await UploadReport())
                    {
                        await ValidateDataBeforeRegister();
                    }
                }
                else if (showUploadReport == false)
                {
                    await ValidateDataBeforeRegister();
                }
                return 0;
            });
        }


        /// <summary>
        /// Registers the student in SelectedCourse and sends the course's ProgramTrackID. Any of
        /// the four listed result codes counts as success. After that, a free course shows the
        /// thank-you popup directly, and a paid one hands the returned student course ID to
        /// StartPaymentCommand.
        /// </summary>
        private async Task ValidateDataBeforeRegister()
        {
            decimal fees = SelectedCourse.CourseFees;
            var registerResponse = await _studentsCoursesClient.RegisterStudentCourseAsync(SelectedCourse.AvailableProgramCourse.CourseID,
                SharedStatuses.Ibda.IbdaUser.ID, SharedStatuses.Ibda.IbdaUser.ID,
                SelectedCourse.AvailableProgramCourse.ProgramID, SelectedCourse.NeedTransportation, SelectedCourse.AvailableProgramCourse.ProgramTrackID);
            if (await SharedCommands.CheckApiResponse(registerResponse, "OPP00|RES00|RES-1|RES02"))
            {
                if (SelectedCourse.CourseFees == 0.0m)
                {
                    // Setting the flag here makes any StartPaymentCommand call return at once
                    // until Page_OnPaymentDone clears it.
                    paymentPopupOpened = true;
                    await Task.Delay(200);
                    popup = new ThankYouPopUp("The course was successfully registered".Translate(), "العودة", "الدورات التدريبية");
                    popup.Disappearing += Popup_Disappearing1;
                    await SharedStatuses.NavigationService.PushPopupAsync(popup);
                }
                else
                {
                    await StartPaymentCommand.ExecuteAsync(registerResponse.ResultObject);
                }
                
            }
        }

        private void Popup_Disappearing(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Looks up the student's earlier report-file requests for this program. It returns true
        /// only when the newest one is Accepted. Every other outcome shows a dialog or opens an
        /// upload page and returns false, so registration stops until the student comes back.
        /// </summary>
        private async Task<bool> UploadReport()
        {
            var oldFileResponse = await _nominationStudentsClient.GetProgramNominationStudentAggreementRequestsAsync(-1, SharedStatuses.Ibda.IbdaUser.ID,
                                       SelectedCourse.AvailableProgramCourse.ProgramID,
                                           _selectedTrackId);

            // Answering No returns true, which lets registration continue with the returned
            // report. Answering Yes opens the upload page for the newest request and returns
            // false.
            async Task<bool> AskUserToModifyReport(string message)
            {
                if (!await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(message, "Modify the report file".Translate(), "Yeah".Translate(), "No".Translate()))
                    return true;

                await SharedStatuses.NavigationService.PushAsync(new UploadReportPage(new UploadReportVm(
                    oldFileResponse.ResultObject.OrderByDescending((k) => k.Id).FirstOrDefault())));
                return false;
            }

            // Always returns false. If the nomination lookup succeeds, it opens the upload page
            // for the first nomination returned.
            async Task<bool> AskUserToUpload(string message)
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(message, "Upload Report File".Translate(), "OK".Translate());

                var nominationResponse = await _nominationStudentsClient.GetAllProgramNominationStudentsAsync(-1, -1, SharedStatuses.Ibda.IbdaUser.ID, _selectedTrackId);
                if (await SharedCommands.CheckApiResponse(nominationResponse))
                {
                    var programNominationStudentId = nominationResponse.ResultObject[0].ProgramNominationStudentID;
                    await SharedStatuses.NavigationService.PushAsync(new UploadReportPage(new UploadReportVm(
                        SelectedCourse.AvailableProgramCourse.ProgramID, programNominationStudentId)));
                }
                return false;
            }

            // RES00 is accepted as the success code for the earlier-requests lookup.
            if (await SharedCommands.CheckApiResponse(oldFileResponse, "RES00", null, null, false))
            {
                if (oldFileResponse.ResultObject != null && oldFileResponse.ResultObject.Any())
                {
                    // The request with the highest Id decides. For example, requests 3 (Rejected)
                    // and 7 (Requested) resolve to 7, and the pending alert is shown.
                    var requestToRepresent =
                        oldFileResponse.ResultObject.OrderByDescending((k) => k.Id)
                            .FirstOrDefault()?.ApprovalStatus.Id;
                    // A status not listed here falls through to the final return false.
                    switch (requestToRepresent)
                    {
                        case (int)ProgramNominationStudentAggreementRequestsStatus.Requested:
                            await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("Your report file is still suspended. When the system administrator accepts your request, you will be able to register for the course.".Translate(), "OK".Translate(), null);
                            return false;
                        case (int)ProgramNominationStudentAggreementRequestsStatus.Accepted:
                            return true;

                        case (int)ProgramNominationStudentAggreementRequestsStatus.Rejected:
                            return await AskUserToUpload("The report file you uploaded has been rejected. You must upload another file.".Translate());
                        case (int)ProgramNominationStudentAggreementRequestsStatus.Returned:
                            return await AskUserToModifyReport("I uploaded the report file\u00A0previously and it was returned from the system administrator. Do you want to edit the file?\u00A0".Translate());
                    }
                }
            }
            else if (oldFileResponse != null && oldFileResponse.ResultCode == "RES-1")
            {

                return await AskUserToUpload("Registering for any program cycle requires uploading the report file.".Translate());

            }
            return false;
        }

        /// <summary>
        /// Returns false when no program filter is set or the course has ProgramID -1. It returns
        /// the program's approval flag when the lookup is accepted, and null otherwise. The lookup
        /// uses _systemPeriod, which LoadInitials fills.
        /// </summary>
        private async Task<bool?> CheckIfProgramNeedsUploadReport()
        {
            if (Program == null || SelectedCourse.AvailableProgramCourse.ProgramID == -1)
                return false;

            var response = await _programsClient.GetProgramsAsync(_systemPeriod, _selectedTrackId,
                SelectedCourse.AvailableProgramCourse.ProgramID);

            if (await SharedCommands.CheckApiResponse(response))
            {
                // A missing IsApprovalRequired is treated as false.
                return response.ResultObject.IsApprovalRequired != null &&
                       (bool)response.ResultObject.IsApprovalRequired;
            }

            return null;
        }

        /// <summary>
        /// A new command is built on each read; it runs FilterCourses.
        /// </summary>
        public IAsyncCommand FilterCoursesCommand => new AsyncCommand(FilterCourses);

        /// <summary>
        /// Sends every chosen filter to the course search, with fixed "" and -2 arguments between
        /// them. RES-1 is accepted, so an empty result reaches the no-courses alert instead of
        /// failing.
        /// </summary>
        private async Task<bool> FilterCourses() =>
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var coursesResponse = await _studentsCoursesClient.GetAvailableCoursesForStudentWithAttendancesTypesAsync(_selectedTrackId, -1, SharedStatuses.Ibda.IbdaUser.ID,
                     Program.Id, "", City.Id, -2, Agency.Id, ProgramType.Id, SelectedAttendanceType.Id);

                if (await SharedCommands.CheckApiResponse(coursesResponse, "RES00|RES-1"))
                {
                    Courses = coursesResponse.ResultObject;


                    if (Courses == null || !Courses.Any())
                    {
                        await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("There are no courses to register for.".Translate(), "Error".Translate(), "OK".Translate());
                        return false;
                    }

                    // Each listed course gets the track's date-visibility flag before the list
                    // step is shown.
                    foreach(var item in Courses)
                    {
                        item.IsStartEndDateVisible = IsStartEndDateVisible;
                    }

                    MoveToNext.Execute(this);
                    return true;
                }
                return false;
            });

        /// <summary>
        /// The three ToLookupList overloads return null for null input. Category names are built as
        /// Name-Description; for example, "Math" and "Basics" give "Math-Basics".
        /// </summary>
        private List<LookupValue> ToLookupList(List<CourseCategoryName> courseCategoryNames) =>
            courseCategoryNames?.Select(x => new LookupValue() { Id = x.ID, Name = x.Name + "-" + x.Description }).ToList();

        /// <summary>
        /// A null agency name becomes an empty string.
        /// </summary>
        private List<LookupValue> ToLookupList(List<AgencyName> agencies) =>
            agencies?.Select(x => new LookupValue() { Id = x.ID, Name =  x.Name ?? "" }).ToList();

        private List<LookupValue> ToLookupList(List<ProgramShortDetails> programs) =>
            programs?.Select(x => new LookupValue() { Id = x.ID, Name = x.ProgramName }).ToList();

        /// <summary>
        /// Uses each type's ArabicName and prepends an "All" entry with Id -1, so the list has at
        /// least that one entry.
        /// </summary>
        private List<LookupValue> ToAttendenceTypesLookup(List<LookUp> data)
        {
            var result = data.Select(it => new LookupValue()
            {
                Name = it.ArabicName,
                Id = it.ID
            }).ToList();
            result.Insert(0, new LookupValue()
            {
                Id = -1,
                Name = "All".Translate()
            });
            return result;
        }
        /// <summary>
        /// Each city Key is parsed with int.Parse; for example, "12" becomes Id 12. A non-numeric
        /// key throws FormatException.
        /// </summary>
        private List<LookupValue> ToCitiesLookupList(List<CourseCity> source) =>
            source?.Select(x => new LookupValue() { Id = int.Parse(x.Key), Name = x.Value }).ToList();
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();

        }

        /// <summary>
        /// Completes only when RelocateCourse reaches TrySetResult. The result is true after a
        /// successful transfer; a rejected attempt leaves it pending so the user can try again.
        /// </summary>
        public async Task<bool> RelocateDone()
        {
            return await _relocateCompletionSource.Task;
        }

        /// <summary>
        /// Appends the parameter's text to a fixed base address and opens it. Any exception from
        /// building or opening the link is swallowed.
        /// </summary>
        public ICommand OpenUrlCommand => new Command(async (parameter) =>
        {
            try
            {
                await LinkLauncher.OpenAsync("https://services.portal.example" + parameter.ToString(), "");
            }
            catch (Exception)
            {
            }


        });

        /// <summary>
        /// Only pops the current page; the command parameter is ignored.
        /// </summary>
        public Command NewExemptRequestCommand => new Command(async (courseParameter) =>
        {
            await SharedStatuses.NavigationService.PopAsync();
        });

        /// <summary>
        /// isNewRequest and resetRequest are passed straight into TrainingRegistrationVm.
        /// </summary>
        private async Task OpenNewExemptPageAsync(Registeration oldRegistration, bool isNewRequest, bool resetRequest)
        {
            await SharedStatuses.NavigationService.PushAsync(new AddRequestForExemption(new TrainingRegistrationVm(oldRegistration, _selectedTrackId, isNewRequest, resetRequest)));
        }

        private async Task ViewExistingRequest(Registeration oldRegistration, ExemptFeeRequest request)
        {
            await SharedStatuses.NavigationService.PushAsync(new ViewRequestForExemption(new ViewExemptRequestVm(oldRegistration, _selectedTrackId, request)));
        }

        /// <summary>
        /// Maps the stored exemption status code to ExemptionRequestStatus. Null or empty means
        /// NewRequest, and an unknown code means None; for example, "ESC03" gives Rejected.
        /// </summary>
        public ExemptionRequestStatus GetRequestStatus(string statusCode)
        {
            if (string.IsNullOrEmpty(statusCode))
                return ExemptionRequestStatus.NewRequest;

            switch (statusCode)
            {
                case "ESC01":
                    return ExemptionRequestStatus.Suspended;

                case "ESC02":
                    return ExemptionRequestStatus.Accepted;

                case "ESC03":
                    return ExemptionRequestStatus.Rejected;
                case "ESC04":
                    return ExemptionRequestStatus.Returned;
                case "ESC05":
                    return ExemptionRequestStatus.Canceled;
                default:
                    return ExemptionRequestStatus.None;
            }
        }



        /// <summary>
        /// The nomination answer is tri-state. True alerts and then opens the registration page
        /// with the same view model. False shows the not-a-candidate alert. Null shows nothing.
        /// </summary>
        internal async Task ShowNotRegisteredMessage()
        {
            var vm = new TrainingRegistrationVm();
            var hasNomination = await vm.HasNomination(_selectedTrackId);
            if (hasNomination == true)
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("You are not registered with the track, you must register first.".Translate(), "Register first".Translate(), "OK".Translate());
                await SharedStatuses.NavigationService.PushAsync(new ServicePage(new TrainingRegistrationView(vm), RenbeBex.Services.General.Contracts.ServiceType.NoService));
            }

            else if (hasNomination == false)
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("You are not registered with the track, and you cannot register because you are not a candidate. Call a talent to request your candidacy for the track.".Translate(), "You are not a candidate".Translate(), "OK".Translate());
        }

        /// <summary>
        /// Rejected, accepted and canceled requests open the read-only view. A suspended request
        /// lets the student cancel it. A returned request opens the edit page with resetRequest
        /// set. NewRequest and None do nothing.
        /// </summary>
        private async Task OldExemptionRequestStates(Registeration oldRegistration, ExemptFeeRequest request)
        {
            switch (GetRequestStatus(request.ExemptionStatusCode))
            {
                case ExemptionRequestStatus.Rejected:
                case ExemptionRequestStatus.Accepted:
                case ExemptionRequestStatus.Canceled:
                    await ViewExistingRequest(oldRegistration, request);
                    break;

                case ExemptionRequestStatus.Suspended:
                    // alert or confirm
                    if (!await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(
                    "Your support request is still pending, when the system administrator approves your request you will be able to browse the courses.\u00A0Alternatively, you can cancel the order by clicking the (cancel order) button.".Translate(),
                    "The request for exemption is pending".Translate(), "OK".Translate(), "Cancelling order".Translate()))
                        await SharedCommands.CheckApiResponse(await _exemptFeeRequestsClient.CancelExemptionRequestAsync(oldRegistration.ID ?? -1, SharedStatuses.Ibda.IbdaUser.ID), "OPP00", successMessage:"the request has been canceled".Translate(), serviceDisplayName: "Cancel the request for exemption".Translate());
                    break;

                case ExemptionRequestStatus.Returned:
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("Your support request has been returned, edit the request and send it again.".Translate(), "You cannot browse the programs".Translate(), "OK".Translate());
                    await OpenNewExemptPageAsync(oldRegistration, false, true);
                    break;
                default:

                    break;
            }


        }

        /// <summary>
        /// Returns true when the student chooses to continue without support. Otherwise it opens a
        /// new exemption request page and returns false.
        /// </summary>
        private async Task<bool> AskForUploadNewExemptionRequest(Registeration oldRegistration)
        {
            if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("You requested exemption from fees and did not raise the application !! Do you want to send a new request or continue without support?".Translate(), "The support request was not raised".Translate(), "Continuation".Translate(), "Upload another request".Translate()))
                return true;
            await OpenNewExemptPageAsync(oldRegistration, true, false);
            return false;
        }

        #endregion

        #region Student_ExemptionRequest


        public bool AcceptTerms
        {
            get => _acceptTerms;
            set => SetProperty(ref _acceptTerms, value);
        }

        public bool ShowEnglishName
        {
            get => _showEnglishName;
            set => SetProperty(ref _showEnglishName, value);
        }

        public bool ShowOtherEmail
        {
            get => _showOtherEmail;
            set => SetProperty(ref _showOtherEmail, value);
        }

        /// <summary>
        /// Checks the nomination first, which also writes nomination details into Registration. A
        /// false or null answer stops with the not-a-candidate message. Then the photo-consent
        /// setting is read and the survey check may remove the survey step.
        /// </summary>
        public async Task<(bool, string)> InitialzeStepsAsync()
        {
            var hasNomination = await HasNominationAsync();
            if (hasNomination != true)
                return (false, "You are not registered with the track, and you cannot register because you are not a candidate. Call a talent to request your candidacy for the track.".Translate());

            var systemConfigurationClient = new SystemConfigurationClient();
            var result = await systemConfigurationClient.Student_AgreeViewingyYourPhotosOnSocialMedia_IsEnabled(_selectedTrackId);
            // Stored here and copied onto SelectedCourse in CourseSelectedCommand, so this must
            // run before a course is picked.
            _showAgreeViewPhotosInSocialMedia = result.ResultObject;

            await HasSurveyAsync();
            return (true, "");
        }



        public bool NeedExamption
        {
            get => _needExamption;
            set => SetProperty(ref _needExamption, value);
        }

        public bool ShowExamption
        {
            get => _showExamption;
            set => SetProperty(ref _showExamption, value);
        }

        public ExemptFeeRequest ExemptModel
        {
            get => _exemptModel;
            set => SetProperty(ref _exemptModel, value);
        }

        public Registeration Registration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }

        public List<LookupValue> HowKnowAnswers
        {
            get => _howKnowTypes;
            set => SetProperty(ref _howKnowTypes, value);
        }

        /// <summary>
        /// A survey already answered for the training service removes the survey step. Otherwise
        /// the questions are loaded as selectable answers. The result is whether it was already
        /// answered.
        /// </summary>
        public async Task<bool> HasSurveyAsync()
        {
            return await ServiceCaller.CallWithLoading(async () =>
            {
                var userService = new UserService();
                bool result = await userService.CheckIfAnsweredSurvey(User.ID, (int)ServicesEnum.Training);
                if (result)
                {
                    RemoveStep(StepsKeys.Survey);
                }
                else
                {
                    var questions = await userService.GetSurveyQuestions();

                    HowKnowAnswers = questions.Select(it => new LookupValue()
                    {
                        Name = it.String,
                        Id = it.Id
                    }).ToList();
                }
                return result;
            }, false);
        }

        public IAsyncCommand SubmitSurveyCommand => new AsyncCommand(SendSurveyAsync);

        /// <summary>
        /// With no answer selected, this returns true without sending anything or advancing.
        /// Otherwise it sends every selected answer under question 1 and advances only when the
        /// send succeeds. Exceptions are logged and give false.
        /// </summary>
        private async Task<bool> SendSurveyAsync()
        {

            try
            {
                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected == true))
                {
                    return true;
                }

                var userService = new UserService();
                var UserAnswerDto = new UserAnswerDto();
                UserAnswerDto.ServiceId = (int)ServicesEnum.Training;
                UserAnswerDto.UserId = (int)CurrentAppUser.ID;


                UserAnswerDto.UserAnswerDetails = new List<UserAnswerDetails>();
                foreach (var item in HowKnowAnswers.Where(a => a.IsSelected == true).ToList())
                {
                    UserAnswerDto.UserAnswerDetails.Add(new UserAnswerDetails() { AnswerId = item.Id, QuestionId = 1 });
                }

                var sendAnswerResult = await userService.SurveySendAnswer(UserAnswerDto);
                if (sendAnswerResult == true)
                {
                    MoveToNext.Execute(this);
                }
                return sendAnswerResult;
            }
            catch (Exception ex)
            {

                App.LogEvent(LoginEventsNames.TrainingFailed, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// The exemption step is kept only when fee exemption is enabled for the track, the user's
        /// verification type is Fund and the registration passed the exemption step; otherwise it
        /// is removed. An existing request for this registration then becomes ExemptModel, editable
        /// only when its ID is 0. Returns true on every path that completes.
        /// </summary>
        public async Task<bool> AllowExemptionAsync()
        {
            var exemptionConfigClient = new SystemConfigurationClient();
            var response =
                await exemptionConfigClient.ExemptFeeRequestsEnabledAsync(_selectedTrackId);

            if (response.ResultObject && User.VerificationType == (int)UserVerificationType.Fund
                                      && this.Registration.PassedExemptionRequestStep == true)
            {
            }
            else
                RemoveStep(StepsKeys.Exemption);

            var exemptionsClient = new ExemptFeeRequestsClient();
            var exemptResponse = await exemptionsClient.GetExemptionRequestsAsync(-1, SharedStatuses.Ibda.IbdaUser.ID, -1, _selectedTrackId, null, null, this.Registration.ID);
            if (exemptResponse.ResultObject.Count() > 0)
            {
                this.ExemptModel = exemptResponse.ResultObject[0];
                IsEditEnabled = this.ExemptModel.ID == 0;
            }
            return true;
        }

        public IAsyncCommand SubmitExemptionCommand => new AsyncCommand(SubmitExemptionAsync);

        /// <summary>
        /// First check: all four yes/no answers must be given. Second check: each yes needs its
        /// report URL. For example, IsSonsOfMartyrs true with SonsOfMartyrsReportURL null fails the
        /// second check and returns false.
        /// </summary>
        private async Task<bool> ValidateExemptModelAsync()
        {
            if (ExemptModel.IsFamiliesRegisteredInSocialSecurity != null && ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument != null &&
                ExemptModel.IsRelatedToCharities != null && ExemptModel.IsSonsOfMartyrs != null)
            {

            }
            else
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("".Translate(), null, null);
                return false;
            }

            if (!(ExemptModel.IsFamiliesRegisteredInSocialSecurity == true && ExemptModel.FamiliesRegisteredInSocialSecurityReportURL == null) &&
                (!(ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true && ExemptModel.HavingLegalStatusAsInsolvencyInstrumentReportURL == null)) &&
                (!(ExemptModel.IsRelatedToCharities == true && ExemptModel.RelatedToCharitiesReportURL == null)) &&
                (!(ExemptModel.IsSonsOfMartyrs == true && ExemptModel.SonsOfMartyrsReportURL == null)))
            {
            }
            else
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("".Translate(), null, null);
                return false;
            }

            return true;
        }
        /// <summary>
        /// A new model (ID null or 0) is filled and inserted. On OPP00, a request for exemption
        /// pops the page and shows the thank-you popup without advancing. Without such a request
        /// the wizard moves on. Any other code leaves the student on the step. An existing model
        /// just advances.
        /// </summary>
        private async Task SubmitExemptionAsync()
        {
            if (await ValidateExemptModelAsync() == false)

                return;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (ExemptModel.ID == null || ExemptModel.ID == 0)
                {
                    var exemptionsClient = new ExemptFeeRequestsClient();

                    // ESC01 is the code GetRequestStatus reads as Suspended, so new requests start
                    // as pending.
                    ExemptModel.ExemptionStatusCode = "ESC01";
                    ExemptModel.RegistrationID = this.Registration.ID;
                    ExemptModel.CreatedBy = SharedStatuses.Ibda.IbdaUser.ID;
                    ExemptModel.IsRequestingExemption = NeedExamption;

                    var response = await exemptionsClient.InsertExemptionRequestAsync(ExemptModel, _selectedTrackId);
                    if (response.ResultCode == "OPP00")
                    {
                        if (ExemptModel.IsRequestingExemption == true)
                        {
                            await SharedStatuses.NavigationService.PopAsync();
                            await SharedStatuses.NavigationService.PushPopupAsync(new ThankYouPopUp("تم تقديم طلب إعفاء بنجاح، وسوف يتم إشعاركم فى حالة الإنتهاء", "الرجوع", ""));
                            return true;
                        }
                        MoveToNext.Execute(this);
                    }
                }
                else
                {
                    MoveToNext.Execute(this);
                }

                return true;
            });
        }
        public NominationStudent NominationStudent
        {
            get => _nominationStudent;
            set => SetProperty(ref _nominationStudent, value);
        }
        #endregion

        #region register in course

        /// <summary>
        /// Takes the first registration for this track. When there is none, it returns null and
        /// leaves Registration as it was.
        /// </summary>
        private async Task<Registeration> LoadRegistrationAsync()
        {
            var response = await registerationClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID, calendarID: _selectedTrackId);
            if (response.ResultObject.Any())
            {
                this.Registration = response.ResultObject.First();
                return this.Registration;
            }
            return null;
        }

        /// <summary>
        /// With a stored registration ID, this moves CurrentIndex forward and checks exemption,
        /// which may remove that step. It advances once more when the exemption step was passed,
        /// then loads the filter lookups. Without one, it opens the student data confirmation,
        /// which is given RegisterCommand.
        /// </summary>
        public async Task InitializeRegistrationAsync()
        {


            await LoadRegistrationAsync();

            if (this.Registration != null && this.Registration.ID != null)
            {
                CurrentIndex++;
                allowExemption = await AllowExemptionAsync();
                if (this.Registration.PassedExemptionRequestStep == true && allowExemption == true)
                    CurrentIndex++;

                await LoadInitials();
            }
            else
            {
                var rv = new StudentConfirmationProvider("الدروات التدريبية".Translate(), RegisterCommand);
                rv.OpenStudentDataConfirmationPage();

            }
        }

        /// <summary>
        /// Returns true with a nomination and copies its details and the creator into Registration.
        /// It returns false when the lookup came back empty with RES-1, and null for any other
        /// outcome.
        /// </summary>
        public async Task<bool?> HasNominationAsync()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var nominationResponse = await _nominationStudentsClient.GetAllProgramNominationStudentsAsync(-1, -1, SharedStatuses.Ibda.IbdaUser.ID, _selectedTrackId);
                if (await SharedCommands.CheckApiResponse(nominationResponse, "RES00|RES-1", serviceDisplayName: "Find the student nomination in the path".Translate()))
                {
                    if (nominationResponse.ResultObject.Length > 0)
                    {
                        NominationStudent = nominationResponse.ResultObject[0];
                        this.Registration.CreatedBy = SharedStatuses.Ibda.IbdaUser.ID;
                        this.Registration.NominationStudentID = NominationStudent.NominationStudentID;
                        this.Registration.PassportEnglishName = NominationStudent.PassportEnglishName;
                        return true;
                    }
                    else
                    {
                        if (nominationResponse.ResultCode == "RES-1")
                            return false;
                    }
                }
                return (bool?)null;
            });

        }

        public RenbeBex.Helpers.IAsyncCommand RegisterCommand => new AsyncCommand(RegisterAsync);

        /// <summary>
        /// Needs NominationStudent from HasNominationAsync. It rebuilds Registration.User from the
        /// signed-in user before inserting, and it returns whether the response was accepted.
        /// </summary>
        public async Task<bool> RegisterAsync()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                this.Registration.User = new TrainingUser() { UserId = SharedStatuses.Ibda.IbdaUser.ID, Mobile = SharedStatuses.Ibda.IbdaUser.Mobile };
                this.Registration.NominationStudentID = NominationStudent.NominationStudentID;

                var response = await registerationClient.InsertRegistrationAsync(this.Registration);
                return await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02");
            });
        }


        public IAsyncCommand SubscribeInCourseCommand => new AsyncCommand(SubscribeInCourseAsync);

        /// <summary>
        /// Relocate mode goes straight to RelocateCourse. An existing exemption request that is
        /// suspended (ESC01) or returned (ESC04) blocks subscribing. Otherwise the same report-file
        /// rules as RegisterInCourse apply before registering.
        /// </summary>
        private async Task SubscribeInCourseAsync()
        {
            if (_isRelocate) { await RelocateCourse(); return; }
            if (this.ExemptModel.ID != 0)
            {
                if (this.ExemptModel.ExemptionStatusCode == "ESC01" || this.ExemptModel.ExemptionStatusCode == "ESC04")
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("You cann't subscribe to this course because you have a susspended exemption request".Translate(), null, "OK".Translate());
                    return;
                }
            }

            await ServiceCaller.CallWithLoading(async () =>
           {
               var showUploadReport = await CheckIfProgramNeedsUploadReport();
               if (showUploadReport == true)
               {

                   if (await UploadReport())
                   {
                       await SubscribeInCourseCommand_AfterCheckReportFileAsync();
                   }
               }
               else if (showUploadReport == false)
               {
                   await SubscribeInCourseCommand_AfterCheckReportFileAsync();
               }
               return 0;
           });
        }

        /// <summary>
        /// Runs on the main thread without being awaited. It fetches the student course again to
        /// get its StudentCourseID for the invoice. When the payment popup closes,
        /// PaymentPage_Disappearing runs.
        /// </summary>
        private void NavigateToPaymentStep(int studentCourseId)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var coursesResponse = await _studentsCoursesClient.GetMyCoursesAsync(studentCourseId, this.Registration.ID);

                var invoiceDataModel = new InvoiceDataModel()
                {
                    ServicesID = 3,
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                    SystemUniqueID = coursesResponse.ResultObject[0].StudentCourseID
                };
                ApiResultG<SessionResult> response = await _paymentClient.GeneratePaymentAsync(invoiceDataModel);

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
                    Acr.UserDialogs.UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }
            });
        }

        /// <summary>
        /// Pops the current page and opens the participation requests list if LoadMyCourses
        /// succeeds. It is also called directly, with null arguments, for free courses.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await SharedStatuses.NavigationService.PopAsync();
                var vm = new ParticipationRequestsVm(_selectedTrackId);
                if (await vm.LoadMyCourses())
                {
                    await SharedStatuses.NavigationService.PushAsync(new Views.Training.StudentRequests.ParticipationRequests(vm));

                }
            });
        }

        /// <summary>
        /// Registers for SelectedCourse with the track ID as the last argument. A positive fee
        /// leads to payment; otherwise the student goes straight to the participation requests
        /// list. Returns whether any of the listed result codes came back.
        /// </summary>
        private async Task SubscribeInCourseCommand_AfterCheckReportFileAsync()
        {
            var studentsCoursesClient = new StudentsCoursesClient();
            await ServiceCaller.CallWithLoading(async () =>
            {
                var response = await studentsCoursesClient.RegisterStudentCourseAsync(SelectedCourse.AvailableProgramCourse.CourseID, User.ID, User.ID,
                SelectedCourse.AvailableProgramCourse.ProgramID, SelectedCourse.NeedTransportation, _selectedTrackId);

                var succeeded = await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02");
                if (succeeded)
                {

                    if (SelectedCourse.CourseFees > 0)
                    {
                        NavigateToPaymentStep(response.ResultObject);
                    }
                    else
                    {
                        PaymentPage_Disappearing(null, null);
                    }
                }

                return succeeded;
            });
        }

        #endregion
    }

    #region steps enumration in properties which controls ShowTabIndicator

    public partial class TrainingViewCoursesVm
    {
        /// <summary>
        /// Compared with CurrentIndex in _MoveToNext to pick the filter, list and details
        /// behaviour.
        /// </summary>
        public const int StepFilterCourses = 0;
        public const int StepCoursesList = 1;
        public const int StepCoursesDetailsStep = 2;
        /// <summary>
        /// Keys matched against the first tuple item in _wizardItemsSource by RemoveStep. Courses
        /// holds "FilterCourses", taken from the method name, and PersonalData has no matching
        /// step, so removing it changes nothing.
        /// </summary>
        private struct StepsKeys
        {
            public const string PersonalData = nameof(PersonalData);
            public const string Survey = nameof(Survey);
            public const string Exemption = nameof(Exemption);
            public const string Courses = nameof(FilterCourses);
            public const string ViewCourses = nameof(ViewCourses);
            public const string Transport = nameof(Transport);
        }
    }

    #endregion
}
