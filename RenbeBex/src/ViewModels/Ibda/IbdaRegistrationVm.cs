/*
 * Runs a ten-step wizard in which a student first registers for the Ibdaa competition (steps 0 to
 * 3) and then fills in and submits a project (steps 4 to 9). Loading copies the edit flags from
 * the landing view model, can jump straight to the project steps, and fills StudentData,
 * GuardianInfo, TermsAndConditions, ProjectData and SupervisorData from the server. MoveToNext
 * dispatches on CurrentIndex. Each step checks its part of that state and calls base.MoveToNext
 * only when it passes. The terms step sends the participation request and the last step saves the
 * project. The _project field is shared by loading, saving, sending and printing, and
 * GetIbdaProjectData rebuilds a Project from the step models on every save or send.
 */
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Models.Ibda;
using RenbeBex.Models.Taarrof;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using IbdaParticipationRequest = RenbeBex.Services.IbdaService.Contracts.IbdaParticipationRequest;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Ibda.ProjectData;
using RenbeBex.Views.Ibda.Registration;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using RenbeBex.Views.Service;
using RenbeBex.Resources;
using Microsoft.AspNet.SignalR.Client;
using PubSub;

namespace RenbeBex.ViewModels.Ibda
{
    /// <summary>
    /// Step positions come from the order of WizardItems. The step constants and the CurrentIndex =
    /// 4 jump in LoadInitials index into that order, so reordering or adding a view means changing
    /// both together.
    /// </summary>
    public class IbdaRegistrationVm : NavigableVmWithTalvavia
    {
        /// <summary>
        /// LoadExistingRegistration sets this to whether the server returned a registration. When
        /// it is true, the first step advances without refreshing the school data.
        /// </summary>
        public bool HasReg;


        /// <summary>
        /// Each constant is the index of its view in WizardItems, and MoveToNext compares
        /// CurrentIndex against them.
        /// </summary>
        private const int StudentReadOnlyDataStep = 0;
        private const int StudentDataStep = 1;
        private const int GuardianInfoStep = 2;
        private const int AcceptTermsAndConditionsStep = 3;
        private const int AddProjectBasicInfoStep = 4;
        private const int AddProjectSummaryStep = 5;
        private const int AddProjectPlanStep = 6;
        private const int AddProjectResearchPaper = 7;
        private const int AddProjectSupervisorDataStep = 8;
        private const int AddProjectEvaluationSurveyStep = 9;
        private ProjectData _projectData;
        private ProjectQuestions _projectQuestions;
        private StudentData _studentData;
        private SupervisorData _supervisorData;
        private TermsAndConditions _termsAndConditions;
        /// <summary>
        /// Created up front so the guardian step has an object even when no registration is found,
        /// because LoadExistingRegistration replaces it only when one exists.
        /// </summary>
        private GuardianInfo _guardianInfo = new GuardianInfo();
        /// <summary>
        /// LoadOldProjectData sets this to true only for a sent project whose status is
        /// NominatedForFinalFiltering.
        /// </summary>
        public bool CanPrintIbdaCard { get; set; }
        /// <summary>
        /// Read from _project on every access. With no loaded project the null-conditional gives
        /// false, so the send title is shown.
        /// </summary>
        public string SendTitle
        {
            get
            {
                if (_project?.IsSend == true)
                {
                    return "Print Ibdaa Card".Translate();
                }
                else
                {
                    return "Send Project for Arbitartion".Translate();
                }
            }
        }
        /// <summary>
        /// Starts true, and LoadOldProjectData clears it only when the loaded project has IsSend
        /// set.
        /// </summary>
        public bool CanSendToArbt { get; set; } = true;

        /// <summary>
        /// Shared by most service calls here; LoadExistingRegistration creates its own IbdaService
        /// instead.
        /// </summary>
        private readonly IbdaService _ibdaService = new IbdaService();
        private List<TemplateData> _templates;
        /// <summary>
        /// Kept from the constructor. Its flags drive the edit modes, and RegisterInIbda writes
        /// IsProjectRegistrationShown back to it after a successful registration.
        /// </summary>
        private IbdaServiceLandingPage _ibdaLandingVm;
        /// <summary>
        /// Starts true, but LoadInitials and LoadOldProjectData overwrite it. ValidateAndMoveNext
        /// receives it for every project step, so false lets those steps pass without checks.
        /// </summary>
        private bool _isProjectEditEnabled = true;
        /// <summary>
        /// Copied from the landing page's IsRegistrationShown. When it is false, the registration
        /// steps advance without validation and the terms step pops the page.
        /// </summary>
        private bool _isRegistrationEditEnabled;
        /// <summary>
        /// The server copy of the project. LoadOldProjectData sets it and RegisterProject refreshes
        /// it from its response. Its ProjectID is what later saves, sends, template loads and card
        /// printing use.
        /// </summary>
        private Project _project;
        /// <summary>
        /// The start date string exactly as the server returned it. GetIbdaProjectData resends it
        /// unchanged when the project is a candidate for the final show.
        /// </summary>
        private string origianlStartDate;

        /// <summary>
        /// LoadInitials is started without being awaited, so the instance is returned while loading
        /// is still running.
        /// </summary>
        public IbdaRegistrationVm(IbdaServiceLandingPage ibdaLandingVm) : base(ServicesEnum.Ibdaa)

        {
            LoadInitials(ibdaLandingVm);

        }
        /// <summary>
        /// Order matters here. The landing flags are copied before LoadOldProjectData, which
        /// returns early unless IsProjectRegistrationShown is set. EducationalLevels is loaded
        /// before LoadExistingRegistration, which looks up the saved level in that list. The
        /// PropertyChanged handler is attached last, so it does not replace the button text that
        /// LoadExistingRegistration sets.
        /// </summary>
        async Task LoadInitials(IbdaServiceLandingPage ibdaLandingVm)
        {

            _ibdaLandingVm = ibdaLandingVm;
            if (_ibdaLandingVm != null)
            {
                IsRegistrationEditEnabled = _ibdaLandingVm.IsRegistrationShown;
                IsProjectEditEnabled = _ibdaLandingVm.IsProjectRegistrationShown;
                // A project click opens the wizard at AddProjectBasicInfoStep instead of the
                // registration steps.
                if (_ibdaLandingVm.IsProjectClicked)
                {
                    CurrentIndex = 4;
                    await LoadOldProjectData();
                }
            }

            EducationalLevels = await LoadEducationalLevels();
            await LoadExistingRegistration();
            this.PropertyChanged += IbdaRegistrationServiceVm_PropertyChanged;
        }

        public override string Title => "Ibdaa".Translate();

        /// <summary>
        /// Two titles for the two phases: registration views at indexes 0 to 3 and project views at
        /// indexes 4 to 9.
        /// </summary>
        public override string[] StepIndicatorTitles =>
            new[]
            {
                "Register and request participation".Translate(),
                "Project Information".Translate(),
            };

        /// <summary>
        /// A new array is built on every read. The two entries created with true sit at indexes 0
        /// and 4, the first view of each phase.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems =>
            new[]
            {
                new WizardViewNavigationStatus(typeof(_StudentReadOnlyData), true),
                new WizardViewNavigationStatus(typeof(_StudentData), false),
                new WizardViewNavigationStatus(typeof(_GuardianInfo), false),
                new WizardViewNavigationStatus(typeof(_AcceptTermsAndConditions), false),
                new WizardViewNavigationStatus(typeof(_AddProjectBasicInfo), true),
                new WizardViewNavigationStatus(typeof(_AddProjectSummary), false),
                new WizardViewNavigationStatus(typeof(_AddProjectPlan), false),
                new WizardViewNavigationStatus(typeof(_AddProjectResearchPaper), false),
                new WizardViewNavigationStatus(typeof(_AddProjectSupervisorData), false),
                new WizardViewNavigationStatus(typeof(_AddProjectEvaluationSurvey), false),
            };

        /// <summary>
        /// Null until LoadOldProjectData fills it from a saved project. The supervisor step and
        /// GetIbdaProjectData read it directly.
        /// </summary>
        public SupervisorData SupervisorData
        {
            get => _supervisorData;
            set => SetProperty(ref _supervisorData, value);
        }

        public StudentData StudentData
        {
            get => _studentData;
            set => SetProperty(ref _studentData, value);
        }

        public GuardianInfo GuardianInfo
        {
            get => _guardianInfo;
            set => SetProperty(ref _guardianInfo, value);
        }

        public TermsAndConditions TermsAndConditions
        {
            get => _termsAndConditions;
            set => SetProperty(ref _termsAndConditions, value);
        }

        public ProjectData ProjectData
        {
            get => _projectData;
            set => SetProperty(ref _projectData, value);
        }

        /// <summary>
        /// Null until the research paper step first loads it, yet GetIbdaProjectData reads its
        /// agency name and survey answers.
        /// </summary>
        public ProjectQuestions ProjectQuestions
        {
            get => _projectQuestions;
            set => SetProperty(ref _projectQuestions, value);
        }

        /// <summary>
        /// Opens the external terms page on the main thread. Any exception from the launcher is
        /// caught and the user sees nothing.
        /// </summary>
        public Command ShowTermsAndConditionsCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await LinkLauncher.OpenAsync(
                                "https://www.giftedportal.example/Ar/programs/competitions/Pages/Ibdaa.aspx");
                        }
                        catch (Exception e)
                        {
                        }
                    });
                });
            }
        }

        /// <summary>
        /// A new Command is built on every read. Each branch matches one step and advances through
        /// base.MoveToNext only when that step's checks pass; base.MoveToNext itself moves on
        /// without any of these checks. Indexes that match no branch fall through to the final else
        /// and advance directly, as do steps 0 to 2 when registration is read-only.
        /// </summary>
        public override ICommand MoveToNext
        {
            get
            {
                return new Command(async () =>
                {
                    try
                    {
                        // The school refresh runs only for a new, editable registration; with an
                        // existing registration or in read-only mode this step falls through and
                        // advances. On failure the step stays where it is and a log event is
                        // written.
                        if (CurrentIndex == StudentReadOnlyDataStep && IsRegistrationEditEnabled && !HasReg)
                        {
                            var result = await UpdateSchoolFromYasirAsync(false);

                            if (result)
                            {

                                // Levels are reloaded after a successful school update and before
                                // the step advances.
                                EducationalLevels = await LoadEducationalLevels();
                                base.MoveToNext.Execute(null);
                            }
                            else
                            {
                                App.LogEvent(LoginEventsNames.YassirIssue, "Ibdaa");
                            }
                        }
                        else if (CurrentIndex == StudentDataStep && IsRegistrationEditEnabled)
                        {
                            // Without school info, the alert text depends on TalvaviaHasIssue. The
                            // step does not advance in either case.
                            if (HasYassirInfo)
                            {
                                // Checks run in a fixed order and only the first failure is
                                // reported. Level and class must both be chosen with an Id above
                                // zero, then the mobile number and then the landline must pass
                                // their format checks. For example, a missing class together with
                                // a bad mobile number shows only the level and class alert.
                                if (EducationalLevel == null || EducationalLevel.Id <= 0 || Class == null || Class.Id <= 0)
                                {
                                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال المرحلة الدراسية والفصل الدراسي",
                                         "Error".Translate());
                                }
                                else if (!Validator.CheckNotNullValidSaudiMobileNumber(
                                    StudentData.MobileNumber))
                                {
                                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال رقم الجوال في صيغة 05xxxxxxxx",
                                        "Error".Translate());
                                }
                                else if (!Validator.CheckNotNullValidPhoneNumber(
                                    StudentData.PhoneNumber))
                                {
                                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال رقم الهاتف في صيغة 01xxxxxxxx",
                                        "Error".Translate());
                                }
                                else
                                {
                                    // Only the fully valid path sets GuardianInfo.IsDataValid
                                    // before moving on to the guardian step.
                                    GuardianInfo.IsDataValid = true;
                                    base.MoveToNext.Execute(null);
                                }
                            }
                            else
                            {
                                if (TalvaviaHasIssue)
                                {
                                    await UserDialogs.Instance.NewAlertAsync(
                                        "يجب إدخال بيانات المدرسة",
                                        "Error".Translate());
                                }
                                else
                                {
                                    await UserDialogs.Instance.NewAlertAsync(
                                        "تعذر إسترجاع بيانات المدرسة",
                                        "Error".Translate());
                                }
                            }
                        }
                        else if (CurrentIndex == GuardianInfoStep && IsRegistrationEditEnabled)
                        {
                            // ValidateGardianInfo is not awaited, but it contains no await, so it
                            // finishes and marks the name and relation flags before the next line
                            // runs.
                            ValidateGardianInfo();

                            // ValidateEmailAndPhone shows its own alert on failure, so
                            // ValidateAndMoveNext runs only when the phone and email checks pass.
                            var isValidAsync = await ValidateEmailAndPhone();
                            if (isValidAsync)
                            {
                                await ValidateAndMoveNext(GuardianInfo.IsValidModel, IsRegistrationEditEnabled);
                            }
                        }
                        else if (CurrentIndex == AcceptTermsAndConditionsStep)
                        {
                            // In read-only mode the terms step ends the registration phase: the
                            // page is popped and nothing is sent.
                            if (!IsRegistrationEditEnabled)
                            {
                                await SharedStatuses.NavigationService.PopAsync();
                                return;
                            }

                            // RegisterInIbda chooses the next screen itself, so this branch does
                            // not call base.MoveToNext.
                            await RegisterInIbda();
                        }
                        else if (CurrentIndex == AddProjectBasicInfoStep)
                        {
                            // When the project is marked as an output of the summer programs, a
                            // program must be chosen. Otherwise the step stops here without
                            // reaching ValidateAndMoveNext, even in read-only mode.
                            if (ProjectData.IsOutputsOfEvvalixSummerPrograms&&ProjectData.SummerProgram==null)
                            {
                                await UserDialogs.Instance.NewAlertAsync("يجب إختيار احد البرامج الإثرائية البحثية ", "Error".Translate());
                                return;
                            }
                            await ValidateAndMoveNext(ProjectData.IsStepOneValid, IsProjectEditEnabled);
                        }
                        else if (CurrentIndex == AddProjectSummaryStep)
                        {
                            // The alert text states the word limits, while
                            // ProjectData.IsValidSummary does the actual check.
                            await ValidateAndMoveNext(ProjectData.IsValidSummary(ProjectData.Summary),
                                IsProjectEditEnabled, TranslateExtension.Translate(
                                    "The summary of the search must be written so that it does not exceed 300 words and not less than 80 words"));
                        }
                        else if (CurrentIndex == AddProjectPlanStep)
                        {
                            // ProjectData.IsValidPlan does the check. The alert asks for a plan of
                            // at least 100 words or an attached PDF plan.
                            await ValidateAndMoveNext(ProjectData.IsValidPlan(ProjectData.Plan), IsProjectEditEnabled,
                                "لابد من كتابة خطة المشروع بحيث لاتكون أقل من 100 كلمة، أو يمكنك إرفاق خطة المشروع في صيغة ملف PDF.");
                        }
                        else if (CurrentIndex == AddProjectResearchPaper)
                        {
                            // A research destination is always required, and the research paper
                            // only when IsApplyTest is set. For example, IsApplyTest true with a
                            // destination but an empty paper gives false.
                            bool researchPaperValid =
                                !string.IsNullOrWhiteSpace(ProjectData.ReSearchDestination);

                            if (ProjectData.IsApplyTest && string.IsNullOrWhiteSpace(ProjectData.ResearchPaper))
                            {
                                researchPaperValid = false;
                            }

                            await ValidateAndMoveNext(researchPaperValid, IsProjectEditEnabled,
                                TranslateExtension.Translate("Research paper details must be included."));
                            // The questions for the survey step are loaded only the first time
                            // this branch runs, and the block runs whether or not the step
                            // advanced.
                            if (ProjectQuestions == null)
                            {
                                ProjectQuestions = new ProjectQuestions(_project);
                                await ProjectQuestions.LoadQuestions();

                                // The question with QuestionID 2 gets its Agency prefilled from
                                // the loaded project. With no project, Agency is set to null.
                                var agencyQuestion = ProjectQuestions?.Questions?.FirstOrDefault
                                    (x =>
                                        x.QuestionID ==
                                        2);
                                if (agencyQuestion != null)
                                {
                                    agencyQuestion.Agency = _project?.ExecutingAgencyName;
                                }
                            }

                        }
                        else if (CurrentIndex == AddProjectSupervisorDataStep)
                        {
                            // These four flags are set to true or false on every attempt, before
                            // SupervisorData.IsModelValid is read. The guardian flags, by
                            // contrast, are only ever set to false in this class.
                            SupervisorData.IsNameValid =
                                Validator.IsFilled.Invoke(SupervisorData.Name);
                            SupervisorData.IsPhoneValid =
                                Validator.CheckNotNullValidSaudiMobileNumber(SupervisorData.Phone);
                            SupervisorData.IsEmailValid =
                                Validator.ValidEmailAddress.Invoke(
                                    SupervisorData.Email);
                            SupervisorData.IsWorkPlaceValid =
                                Validator.IsFilled.Invoke(SupervisorData
                                    .SupervisorWorkplace);

                            var isValidAsync = await NotSameNidForBoth();
                            if (isValidAsync)
                            {
                                await ValidateAndMoveNext(SupervisorData.IsModelValid, IsProjectEditEnabled);
                            }


                        }
                        else if (CurrentIndex == AddProjectEvaluationSurveyStep)
                        {
                            // The last step saves the project without sending it; sending happens
                            // only through SendToArbitrationCommand.
                            await RegisterProject();
                        }
                        else
                        {
                            base.MoveToNext.Execute(null);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                });
            }
        }

        /// <summary>
        /// Loads the template list for the current project, passing -1 when no project is loaded,
        /// and stores the result in Templates for binding.
        /// </summary>
        private async Task LoadTemplatesList()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var templatesResult =
                    await _ibdaService.GetProjectTemplateData(
                        _project?.ProjectID ?? -1);
                Templates = templatesResult.ResultObject;
                return 0;
            },
                loadingMessage: "Loading handouts...".Translate());
        }

        public List<TemplateData> Templates
        {
            get => _templates;
            set => SetProperty(ref _templates, value);
        }

        /// <summary>The sub-domains of the chosen domain (none until one is chosen), for the basic-info step.</summary>
        public Func<Task<Services.CommonContracts.LookupListResultG>> LoadDomainDetails => async () => ProjectData?.ProjectDomain?.Id > 0
            ? await _ibdaService.GetProjectDomainDetails(ProjectData.ProjectDomain.Id) : new Services.CommonContracts.LookupListResultG();

        /// <summary>
        /// Asks for confirmation first, and on cancel nothing is sent. On confirm it sends the
        /// current step data with IsSend true. With the OPP00 result code it replaces the top page
        /// with a thank-you page and logs the send. Any other result, or a null response, shows the
        /// server message or a generic one. GetIbdaProjectData reads ProjectData, ProjectQuestions
        /// and SupervisorData, so all three must be set.
        /// </summary>
        public Command SendToArbitrationCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var result = await UserDialogs.Instance.ConfirmAsync("عند ضغطك على زر إرسال فسيتم تثبيت المعلومات وتحويل المشروع للمرحلة التالية من المسابقة (التحكيم الإلكتروني) ولن تتمكن من إجراء أي تعديل أو تحديث. للمتابعة اضغط موافق وللتراجع اضغط إلغاء",
                       "Confirm".Translate(), "موافق", "إلغاء");

                    if (result)
                    {
                        await ServiceCaller.CallServiceFunction(async () =>
                            {
                                var response = await _ibdaService.SendIbdaProject(GetIbdaProjectData(true));
                                if (response != null && response.ResultCode == "OPP00")
                                {
                                    await UiHelper.ReplaceTopPage(
                                        SharedStatuses.NavigationService,
                                            new ThankYouPage(
                                                "تمت إرسال المشروع للتحكيم بنجاح",
                                                "العودة", "تمت العملية"), 1);
                                    App.LogEvent(
                                        LoginEventsNames.IbdaSendProject);
                                }
                                else
                                {
                                    await Application.Current.MainPage
                                        .DisplayAlert(
                                            "Error".Translate(),
                                            response?.ResultMessage ??
                                            "Request couldn’t be sent."
                                                .Translate(), "OK".Translate());
                                }

                                return 0;
                            },
                            loadingMessage:
                            "Project information ... Processing"
                                .Translate());
                    }
                });
            }
        }
        /// <summary>
        /// Does nothing without a loaded project. Otherwise it advances one step through
        /// base.MoveToNext, bypassing the step checks in the override, and then loads the templates
        /// for that project.
        /// </summary>
        public Command PrintIbdaCard
        {
            get
            {
                return new Command(async () =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        if (_project != null)
                        {
                            base.MoveToNext.Execute(null);
                            await LoadTemplatesList();
                            return 0;
                        }

                        return 0;
                    }, loadingMessage:
                    "Project information ... Processing".Translate());


                   
                });
            }
        }

        /// <summary>
        /// Keeps the terms step button text in line with the registration edit mode whenever
        /// IsRegistrationEditEnabled changes after loading.
        /// </summary>
        private void IbdaRegistrationServiceVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsRegistrationEditEnabled))
            {
                if (TermsAndConditions != null)
                    TermsAndConditions.RegisterOrSave =
                        IsRegistrationEditEnabled ? "save".Translate() : "Next".Translate();
            }
        }

        public bool IsProjectEditEnabled
        {
            get => _isProjectEditEnabled;
            set => SetProperty(ref _isProjectEditEnabled, value);
        }


        public bool IsRegistrationEditEnabled
        {
            get => _isRegistrationEditEnabled;
            set => SetProperty(ref _isRegistrationEditEnabled, value);
        }

        /// <summary>
        /// Uses only the first registration the server returns. When one exists, HasReg is set and
        /// the student, guardian and terms models are filled from it with their validity flags
        /// already true. When none exists, fresh models are created and the terms start unaccepted.
        /// </summary>
        private async Task LoadExistingRegistration()
        {
            await ServiceCaller.CallServiceFunction(async () =>
                {
                    var api = new IbdaService();
                    var s = await api.GetRegistration(SharedStatuses.Ibda.IbdaUser.ID);

                    if (s.ResultObject != null && s.ResultObject.Any())
                    {
                        var registration = s.ResultObject[0];
                        HasReg = true;
                        LoadExistingDataForSchool(registration);
                        this.StudentData = new StudentData()
                        {
                            IsDataValid = true,
                            City = registration.City,
                            EducationalAdministration = registration.EducationalAdministration,
                            EducationalLevel = new LookupValue
                            {
                                Id = registration.School_Eduction_Grade_ID
                            },
                            School = registration.School,
                            Class = registration.Class,
                            MobileNumber = registration.MobileNumber,
                            PhoneNumber = registration.PhoneNumber,
                        };
                        // EducationalLevels must be loaded first. If it is null, the exception
                        // from FirstOrDefault is caught and EducationalLevel keeps its previous
                        // value; if no level matches the Id, it becomes null.
                        try
                        {
                            EducationalLevel = EducationalLevels.FirstOrDefault(a =>
                                a.Id == registration.School_Eduction_Grade_ID);
                        }
                        catch (Exception e)
                        {
                        }

                        // Class is taken from the registration as it is, unlike EducationalLevel,
                        // which is matched against the loaded list.
                        Class = registration.Class;

                        GuardianInfo = new GuardianInfo
                        {
                            IsValidModel = true,
                            GuardianName = registration.GurdianName,
                            RelativeRelation = registration.GurdianKinshipType,
                            GuardianPhoneNumber = registration.GurdianMobileNumber,
                            Email = registration.GurdianEmailAddress
                        };


                        // An existing registration starts with the terms accepted and a button
                        // text for saving edits.
                        TermsAndConditions = new TermsAndConditions
                        {
                            IsAccepted = true,
                            RegisterOrSave = "حفظ التعديل"
                        };
                    }
                    else
                    {
                        // StudentData starts with an EducationalLevel whose Id is 1, and the terms
                        // button text is the registration one rather than the save one.
                        HasReg = false;
                        this.StudentData = new StudentData()
                        {
                            EducationalLevel = new LookupValue
                            {
                                Id = 1
                            }
                        };

                        TermsAndConditions = new TermsAndConditions
                        {
                            IsAccepted = false,
                            RegisterOrSave = "التسجيل"
                        };
                    }

                    return 0;
                },
                loadingMessage: "Find previous registration data...".Translate());
        }

        private async Task<bool> NotSameNidForBoth()
        {
            var error = "";
            if (error == "")
            {
                return true;
            }

            await UserDialogs.Instance.NewAlertAsync(error, "Error".Translate(), "OK".Translate());
            return false;
        }

        /// <summary>
        /// Read-only mode skips all checks. Otherwise the guardian mobile must differ from the
        /// student's and pass the mobile format, and the guardian email must differ from the
        /// student's. Comparisons ignore case, and two null emails count as equal.
        /// </summary>
        private async Task<bool> ValidateEmailAndPhone()
        {
            if (!IsRegistrationEditEnabled)
            {
                return true;
            }

            var error = "";
            if (string.Equals(StudentData.MobileNumber, GuardianInfo.GuardianPhoneNumber,
                StringComparison.OrdinalIgnoreCase))
            {
                error = "* The same phone number cannot be entered for both the student and the guardian.".Translate();
                GuardianInfo.IsGuardianPhoneNumberValid = false;
            }

            if (!Validator.CheckNotNullValidSaudiMobileNumber(GuardianInfo.GuardianPhoneNumber))
            {
                // The format message replaces the same-number message rather than adding to it,
                // while the email message below is appended. For example, an equal but badly
                // formatted number shows only the format message.
                error = "يجب إدخال رقم الجوال في صيغة 05xxxxxxxx";
                GuardianInfo.IsGuardianPhoneNumberValid = false;
            }

            if (string.Equals(StudentData.Email, GuardianInfo.Email, StringComparison.OrdinalIgnoreCase))
            {
                error += "* The same e-mail cannot be entered for both the student and the guardian.".Translate();
                GuardianInfo.IsEmailValid = false;
            }

            if (error == "")
            {
                return true;
            }

            await UserDialogs.Instance.NewAlertAsync(error, "Error".Translate(), "OK".Translate());
            return false;
        }

        /// <summary>
        /// Only ever clears validity flags. A null relation or one with Id 0 clears the relation
        /// flag, and a null or empty name clears the name flag; nothing here sets them back to
        /// true.
        /// </summary>
        private async Task ValidateGardianInfo()
        {
            if (!IsRegistrationEditEnabled)
            {
                return;
            }

            if (GuardianInfo.RelativeRelation == null || GuardianInfo.RelativeRelation.Id == 0)
            {
                GuardianInfo.IsRelativeRelationValid = false;
            }

            if (string.IsNullOrEmpty(GuardianInfo.GuardianName))
            {
                GuardianInfo.IsGuardianNameValid = false;
            }
        }


        /// <summary>
        /// The parameter shadows the property of the same name, and project steps pass
        /// IsProjectEditEnabled into it. When it is false, the step advances with no validation and
        /// no alert.
        /// </summary>
        private async Task ValidateAndMoveNext(bool validationResult, bool IsRegistrationEditEnabled,
            string errorMessage = null)
        {
            if (!IsRegistrationEditEnabled)
            {
                base.MoveToNext.Execute(null);
                return;
            }

            // FireValidation runs before the result is checked, although the caller computed
            // validationResult beforehand.
            await FireValidation();
            if (validationResult)
            {
                base.MoveToNext.Execute(null);
            }
            else
            {
                // On failure, the student's mobile and landline flags are checked first on every
                // step, project steps included. Only after those is the caller's message or the
                // generic one shown.
                if (!StudentData.IsMobileNumberValid)
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        "يجب إدخال رقم الجوال في صيغة 05xxxxxxxx",
                        "Error".Translate());
                }
                else if (!StudentData.IsPhoneNumberValid)
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        "يجب إدخال رقم الهاتف في صيغة 01xxxxxxxx",
                        "Error".Translate());
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        errorMessage ?? "Please make sure all data are entered correctly.".Translate(),
                        "Error".Translate());
                }
            }
        }

        /// <summary>
        /// Saves with IsSend false. With the OPP00 result code, the returned project, when present,
        /// replaces _project so later saves and sends carry its ProjectID, and a thank-you page
        /// then replaces the top page.
        /// </summary>
        private async Task RegisterProject()
        {
            await ServiceCaller.CallServiceFunction(async () =>
                {
                    var result = await _ibdaService.SendIbdaProject(GetIbdaProjectData(false));
                    if (result != null && result.ResultCode == "OPP00")
                    {
                        if (result.ResultObject != null)
                        {
                            _project = result.ResultObject;
                        }

                        await UiHelper.ReplaceTopPage(
                            SharedStatuses.NavigationService,
                                new ThankYouPage(
                                    "The project data has been saved".Translate(),
                                    "العودة", "Confirm".Translate()), 1);
                        App.LogEvent(LoginEventsNames.IbdaSaveProject);
                    }
                    else
                    {
                        await Application.Current.MainPage
                            .DisplayAlert(
                                "Error".Translate(),
                                result?.ResultMessage ??
                                "Request couldn’t be sent."
                                    .Translate(), "OK".Translate());
                    }

                    return 0;
                },
                loadingMessage:
                "Project information ... Processing".Translate());
        }

        /// <summary>
        /// Builds the payload from the step models on every call, combining ProjectData,
        /// ProjectQuestions and SupervisorData, so all three must be set. The same signed-in user
        /// ID fills userId, SupervisorUserID and SupervisorRegistrationID.
        /// </summary>
        private Project GetIbdaProjectData(bool isSend)
        {
            // A project that is a candidate for the final show resends origianlStartDate
            // untouched. Any other writes ProjectStartDate as M/d/yyyy in the invariant culture,
            // so month and day have no leading zeros. Language Id 0 maps to PWL01 and any other Id
            // to PWL02, the reverse of the mapping in LoadOldProjectData. The single Summary fills
            // both summary fields. SummerProgramID is -1 when none is chosen, the value
            // LoadOldProjectData treats as no program. ProjectID is 0 when no project is loaded.
            return new Project
            {
                ReSearchDestination = ProjectData.ReSearchDestination,
                ProjectEnglishName = ProjectData.ProjectTitle,
                ProjectName = ProjectData.ProjectTitle,
                ExecutingAgencyName = ProjectQuestions.ExecutingAgencyName,
                ProjectDomainID = ProjectData.ProjectDomain.Id,
                ProjectDomainName = ProjectData.ProjectDomain.Name,
                ProjectStartDate =
                _project?.IsCandidateToFinalShow == true ? origianlStartDate : ProjectData.ProjectStartDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                IsContainProduct = ProjectData.IsContainProduct,
                IsApplyTest = ProjectData.IsApplyTest,
                IsProjectComplementary = ProjectData.IsProjectComplementary,
                IsHavingTrainingInResearchAndInnovation = ProjectData.IsHavingTrainingInResearchAndInnovation,
                IsOutputsOfEvvalixSummerPrograms = ProjectData.IsOutputsOfEvvalixSummerPrograms,
                ProjectWritingLanguage = ProjectData.Language.Id == 0 ? "PWL01" : "PWL02",
                ArabicSummery = ProjectData.Summary,
                EnglishSummery = ProjectData.Summary,
                ProjectPlan = ProjectData.Plan,
                ProjectPlanFile = ProjectData.ProjectPlanFile,
                SupervisorEMail = SupervisorData.Email,
                SupervisorMobile = SupervisorData.Phone,
                SupervisorName = SupervisorData.Name,
                SupervisorUserID = SharedStatuses.Ibda.IbdaUser.ID,
                SupervisorWorkplace = SupervisorData.SupervisorWorkplace,
                ProjectDomainDetailID = -1,
                ProjectItems = ProjectData.ResearchPaper,
                ProjectTrack = "OPT01",
                ProjectType = "TPT01",
                SummerProgramID = ProjectData.SummerProgram != null ? ProjectData.SummerProgram.Id : -1,
                ImageURL1 = ProjectData.ImageOneUrl,
                ImageURL2 = ProjectData.ImageTwoUrl,
                SurveyAnswer = ProjectQuestions.SurveyAnswers,
                userId = SharedStatuses.Ibda.IbdaUser.ID,
                IsSend = isSend,

                SupervisorRegistrationID = SharedStatuses.Ibda.IbdaUser.ID,
                ProjectID = _project?.ProjectID ?? 0
            };
        }

        /// <summary>
        /// Needs a loaded project. The service encrypts the project ID, and only if
        /// CheckApiResponse accepts the response is the card print page opened with the encrypted
        /// value as its parameter.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            var data = await _ibdaService.EncryptData(_project.ProjectID.ToString());
            if (await SharedCommands.CheckApiResponse<JToken>(data))
            {
                Device.OpenUri(new Uri($"https://services.giftedportal.example/ProjectPrint/frmPrintCard.aspx?ProID={data.ResultObject}"));
            }
        }

        /// <summary>
        /// Sends the participation request built from the registration steps. With the OPP00 result
        /// code, it moves straight into the project steps when project registration is still open;
        /// otherwise it logs success and shows the survey followed by a thank-you page. On failure
        /// it shows the server message or a generic one and logs the failure with that message, or
        /// with an empty string for a null response.
        /// </summary>
        private async Task RegisterInIbda()
        {
            if (!IsRegistrationEditEnabled)
            {
                await MoveToNextViewAction(++CurrentIndex);
                await LoadOldProjectData();
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var response =
                    await _ibdaService.SendIbdaParticipationRequest(IbdaParticipationRequest());
                if (response != null && response.ResultCode == "OPP00")
                {
                    if (_ibdaLandingVm.IsProjectRegistrationClosed == false)
                    {
                        // Registered with project registration open: the landing now shows the project (as its menu load sets it).
                        _ibdaLandingVm.IsProjectRegistrationShown = IsProjectEditEnabled = true;
                        // The prefix increment moves CurrentIndex from the terms step to
                        // AddProjectBasicInfoStep before the view switches. LoadOldProjectData now
                        // gets past its guard because IsProjectRegistrationShown was just set.
                        await MoveToNextViewAction(++CurrentIndex);
                        await LoadOldProjectData();
                    }
                    else
                    {
                        App.LogEvent(LoginEventsNames.IbdaSuccess);
                        await OpenSurvey(ServicesEnum.Ibdaa, async () =>
                        {
                            SuccessCallBack();
                        });
                    }
                }
                else
                {
                    await Application.Current.MainPage
                        .DisplayAlert(
                            "Error".Translate(),
                            response?.ResultMessage ??
                            "Request couldn’t be sent."
                                .Translate(), "OK".Translate());
                    App.LogEvent(LoginEventsNames.IbdaFailed, response == null ? "" : response.ResultMessage);
                }

                return 0;
            });
        }

        /// <summary>
        /// Wraps navigation in BeginInvokeOnMainThread because it is called from the OpenSurvey
        /// callback.
        /// </summary>
        private void SuccessCallBack()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await UiHelper.ReplaceTopPage(
                    SharedStatuses.NavigationService,
                        new ThankYouPage(
                            "تمت عملية التسجيل بنجاح",
                            "العودة", "تم التسجيل"), 1);
            });
        }

        /// <summary>
        /// Returns at once when there is no landing view model or the project steps are hidden.
        /// Otherwise it loads the user's first project into _project and the step models and sets
        /// the send, print and edit flags. When no project exists, only CanSendToArbt is set and
        /// ProjectData stays as it was.
        /// </summary>
        private async Task LoadOldProjectData()
        {
            if (_ibdaLandingVm == null || !_ibdaLandingVm.IsProjectRegistrationShown)
            {
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
                {
                    var response = await _ibdaService.GetIbdaProject(SharedStatuses.Ibda.IbdaUser.ID);
                    // isClosed holds the negation of IsProjectRegisterationClosed. It is true when
                    // the service reports false, and false for a null response, for which that
                    // method returns true.
                    var isClosed = !(await IsProjectRegisterationClosed());
                    if (response?.ResultObject != null && response.ResultObject.Any())
                    {
                        _project = response.ResultObject[0];
                        this.ProjectData = new ProjectData
                        {
                            IsStepOneValid = true,
                            ProjectTitle = _project.ProjectEnglishName
                        };
                        // ProjectTitle ends up as ProjectName, overwriting the English name set
                        // just above.
                        ProjectData.ProjectTitle = _project.ProjectName;
                        origianlStartDate = _project.ProjectStartDate;
                        // A SummerProgramID of -1 from the server means no summer program, the
                        // same value GetIbdaProjectData sends when none is chosen.
                        if (_project.SummerProgramID > -1)
                        {
                            ProjectData.SummerProgram=new LookupValue()
                            {
                                Id =_project.SummerProgramID,
                                Name = _project.SummerProgramName
                            };
                        }
                        // A sent project can no longer be sent. It is printable only when
                        // NominatedForFinalFiltering, and editable only then while isClosed is true. An unsent project
                        // stays sendable and its editing follows isClosed alone.
                        if ( _project.IsSend )
                        {
                            CanSendToArbt = false;
                            if (_project.ProjectStatusID == (int)ProjectStatuses.NominatedForFinalFiltering)
                            {
                                CanPrintIbdaCard = true;
                            }
                            else
                            {
                                CanPrintIbdaCard = false;
                            }

                            if (_project.ProjectStatusID == (int)ProjectStatuses.NominatedForFinalFiltering)
                            {
                                if (isClosed)
                                {
                                    IsProjectEditEnabled = true;
                                }
                                else
                                {
                                    IsProjectEditEnabled = false;
                                }
                            }
                            else
                            {
                                IsProjectEditEnabled = false;
                            }

                            
                        }
                        else
                        {
                            if (isClosed)
                            {
                                IsProjectEditEnabled = true;
                            }
                            else
                            {
                                IsProjectEditEnabled = false;
                            }


                            CanSendToArbt = true;
                        }

                        // The server date is parsed as yyyy-MM-dd and the parse result is not
                        // checked, so an unparsable or null string leaves date as
                        // DateTime.MinValue.
                        DateTime.TryParseExact(_project.ProjectStartDate, "yyyy-MM-dd",
                            CultureInfo.GetCultureInfo("en-US"),
                            DateTimeStyles.AssumeLocal, out DateTime date);
                        this.ProjectData.ProjectStartDate = date;
                        this.ProjectData.IsContainProduct = _project.IsContainProduct;
                        this.ProjectData.IsApplyTest = _project.IsApplyTest;
                        this.ProjectData.IsProjectComplementary = _project.IsProjectComplementary;
                        this.ProjectData.IsHavingTrainingInResearchAndInnovation =
                            _project.IsHavingTrainingInResearchAndInnovation;
                        this.ProjectData.IsOutputsOfEvvalixSummerPrograms = _project.IsOutputsOfEvvalixSummerPrograms;
                        // PWL01 selects the first entry of ProjectData.Languages and any other
                        // code the second, so that list needs at least two entries.
                        this.ProjectData.Language = _project.ProjectWritingLanguage == "PWL01"
                            ? ProjectData.Languages[0]
                            : ProjectData.Languages[1];
                        this.ProjectData.Summary = _project.ArabicSummery;
                        this.ProjectData.Plan = _project.ProjectPlan;
                        this.ProjectData.ProjectPlanFile = _project.ProjectPlanFile;
                        this.ProjectData.ResearchPaper = _project.ProjectItems;
                        this.ProjectData.ImageOneUrl = _project.ImageURL1;
                        this.ProjectData.ImageTwoUrl = _project.ImageURL2;
                        this.ProjectData.ProjectCode = _project.ProjectCode;
                        this.ProjectData.ProjectStatus = _project.ProjectStatusName;
                        this.ProjectData.ReSearchDestination = _project.ReSearchDestination;
                        this.ProjectData.IsReSearchDestinationValid =
                            string.IsNullOrWhiteSpace(_project.ReSearchDestination) ? false : true;
                        this.ProjectData.IsStepFourValid = true;
                        this.ProjectData.IsReSearchDestinationValid = true;
                        this.ProjectData.IsProjectDomainValid = true;
                        // HasProjectCode is true only when the server returned a non-empty code.
                        this.ProjectData.HasProjectCode = string.IsNullOrEmpty(_project.ProjectCode) ? false : true;
                        this.ProjectData.ProjectDomain = new LookupValue()
                        {
                            Id = _project.ProjectDomainID,
                            Name = _project.ProjectDomainName
                        };
                        // GetIbdaProjectData sends no national ID, so the supervisor's starts
                        // empty here.
                        SupervisorData = new SupervisorData()
                        {
                            IsModelValid = true,
                            Email = _project.SupervisorEMail,
                            Phone = _project.SupervisorMobile,
                            NationalId = string.Empty,
                            Name = _project.SupervisorName,
                            SupervisorWorkplace = _project.SupervisorWorkplace,
                        };
                    }
                    else
                    {
                        // With no saved project, sending stays allowed and the project fields are
                        // left unchanged.
                        CanSendToArbt = true;
                    }

                    return 0;
                },
                loadingMessage: "Download project data...".Translate());
        }

        /// <summary>
        /// A null response counts as closed (true); otherwise the service's ResultObject is
        /// returned.
        /// </summary>
        private async Task<bool> IsProjectRegisterationClosed()
        {
            var result = await _ibdaService.IsProjectRegistrationClosed(SharedStatuses.Ibda.IbdaUser.ID);
            if (result == null)
            {
                return true;
            }

            return result.ResultObject;
        }

       

        /// <summary>
        /// The school comes from SchoolWhenTalvaviaIsDead when TalvaviaHasIssue is set, otherwise from
        /// YasirEducationInformation. Class, City and RelativeRelation must be non-null.
        /// </summary>
        private IbdaParticipationRequest IbdaParticipationRequest()
        {
            // The user ID comes from the shared Ibda session. The student numbers and city come
            // from StudentData and the guardian fields from GuardianInfo, which hold the values
            // checked at steps 1 and 2.
            return new IbdaParticipationRequest
            {
                UserId = SharedStatuses.Ibda.IbdaUser.ID,
                SchoolId = TalvaviaHasIssue ? SchoolWhenTalvaviaIsDead.Id: YasirEducationInformation.evvalixSchoolID, 
                ClassId = Class.Id,
                MobileNumber = StudentData.MobileNumber,
                PhoneNumber = StudentData.PhoneNumber,
                CityId = StudentData.City.Id,
                GurdianName = GuardianInfo.GuardianName,
                GurdianKinshipTypeId = GuardianInfo.RelativeRelation.Id,
                GurdianMobileNumber = GuardianInfo.GuardianPhoneNumber,
                GurdianEmailAddress = GuardianInfo.Email
            };
        }
    }
}
