/*
 * Drives a seven-step wizard in which a signed-in user fills in, saves and later sends a project
 * entry, reusing earlier registration and project data from the Ibda service. The constructor
 * starts LoadInitials without waiting for it. LoadInitials reads mode flags from the landing page
 * model, loads any stored project into ProjectData and SupervisorData, then loads the
 * participant's registration and school details. MoveToNext checks the current step before moving
 * forward, and the last step saves the project as a draft. SendToArbitrationCommand sends the same
 * data marked as sent. The server project held in _project links saving, sending, template loading
 * and card printing through its ProjectID.
 */
using Acr.UserDialogs;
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
using RenbeBex.Services.Yassir;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Ibda.ProjectData;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.ViewModels.Ibda
{
    /// <summary>
    /// Builds on NavigableVm, whose CurrentIndex, base MoveToNext and EndOfWizard walk the step
    /// views listed in WizardItems; the step constants below must match the positions in that
    /// array.
    /// </summary>
    public class IbdaProjectRegistrationVm : NavigableVm
    {
        /// <summary>
        /// Every service call in this class goes through this one instance, except
        /// LoadExistingRegistration, which creates its own IbdaService.
        /// </summary>
        private readonly IbdaService _ibdaService = new IbdaService();
        /// <summary>
        /// Set only in LoadOldProjectData, for a sent project outside releases mode: true when its
        /// status is NominatedForFinalFiltering, false otherwise.
        /// </summary>
        public bool CanPrintIbdaCard { get; set; }
        /// <summary>
        /// Starts true and stays true for new and unsent projects; LoadOldProjectData clears it for
        /// a sent project outside releases mode.
        /// </summary>
        public bool CanSendToArbt { get; set; } = true;
        /// <summary>
        /// Step indexes count up from 0 in the same order as WizardItems, so AddAttachmentsStep is
        /// 5 and AddProjectEvaluationSurveyStep is 6; changing the order of one means changing the
        /// other.
        /// </summary>
        private const int AddProjectBasicInfoStep = 0;
        private const int AddProjectSummaryStep = AddProjectBasicInfoStep + 1;
        private const int AddProjectPlanStep = AddProjectSummaryStep + 1;
        private const int AddProjectResearchPaper = AddProjectPlanStep + 1;
        private const int AddProjectSupervisorDataStep = AddProjectResearchPaper + 1;
        private const int AddAttachmentsStep = AddProjectSupervisorDataStep + 1;
        private const int AddProjectEvaluationSurveyStep = AddAttachmentsStep + 1;


        private ProjectData _projectData;
        private ProjectQuestions _projectQuestions;
        private StudentData _studentData;
        private SupervisorData _supervisorData;
        /// <summary>
        /// Unlike the other model fields, this starts as an empty object, so it is not null before
        /// LoadExistingRegistration replaces it.
        /// </summary>
        private GuardianInfo _guardianInfo = new GuardianInfo();
        private TermsAndConditions _termsAndConditions;
        private List<TemplateData> _templates;
        private IbdaServiceLandingPage _ibdaLandingVm;
        public bool IsReadOnly = false;
        private bool _isRegistrationEditEnabled;
        private bool _isProjectEditEnabled = true;
        /// <summary>
        /// Holds the server's copy of the project: loaded in LoadOldProjectData or returned by
        /// RegisterProject. While null, saves send ProjectID 0 and template loading asks for ID -1.
        /// </summary>
        private Project _project;
        private string origianlStartDate;

        /// <summary>
        /// The attachment collection is created before loading starts so the attachment commands
        /// always find it; because LoadInitials is not awaited, ProjectData, StudentData and
        /// SupervisorData can still be null when the constructor returns.
        /// </summary>
        public IbdaProjectRegistrationVm(IbdaServiceLandingPage ibdaLandingVm)
        {
            ProjectAttachFiles = new ObservableCollection<ProjectAttachmentDTO>();
            _ = LoadInitials(ibdaLandingVm);
        }

        /// <summary>
        /// The order is fixed: landing page flags first, then the stored project (only when opened
        /// from a project or in releases mode), then registration and school data, and only after
        /// that the property-change handler and the empty attachment draft.
        /// </summary>
        private async Task LoadInitials(IbdaServiceLandingPage ibdaLandingVm)
        {
            _ibdaLandingVm = ibdaLandingVm;
            if (_ibdaLandingVm != null)
            {
                // This assignment runs before the handler is attached at the end of this method,
                // so it does not update the TermsAndConditions button text.
                IsRegistrationEditEnabled = _ibdaLandingVm.IsRegistrationShown;
                // Project fields can be edited when the landing page shows project registration or
                // is in releases mode; LoadOldProjectData may later narrow this based on the
                // stored project's state.
                IsProjectEditEnabled = _ibdaLandingVm.IsProjectRegistrationShown || _ibdaLandingVm.IsReleasesMode;
                CurrentProjectRelease = _ibdaLandingVm.CurrentProjectRelease;
                if (_ibdaLandingVm.IsProjectClicked || _ibdaLandingVm.IsReleasesMode)
                {
                    // Resets the wizard to the basic-info step before the stored project is loaded
                    // into it.
                    CurrentIndex = 0;
                    await LoadOldProjectData();
                }
            }
            await LoadExistingRegistration();

            // Attached only after all loading is done, so setting IsRegistrationEditEnabled during
            // loading does not reach IbdaRegistrationServiceVm_PropertyChanged.
            PropertyChanged += IbdaRegistrationServiceVm_PropertyChanged;
            SelectedProjectAttach = new ProjectAttachmentDTO();
            if (ProjectData != null)
            {
                // Resets the list on ProjectData; the attachments sent to the server are taken
                // from ProjectAttachFiles in GetIbdaProjectData, not from this list.
                ProjectData.projectAttachmentList = new List<ProjectAttachmentDTO>();
            }
        }

        public override string Title => Translate("Ibdaa");
        public override string[] StepIndicatorTitles => new string[] { Translate("Project Information"), "بيانات المشرف", "التقييم" };

        /// <summary>
        /// A new array is built on every read; each entry pairs a step view type with a flag, in
        /// the order the step constants assume.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems =>
            new WizardViewNavigationStatus[]
            {
                new WizardViewNavigationStatus(typeof(_AddProjectBasicInfo), false),
                new WizardViewNavigationStatus(typeof(_AddProjectSummary), false),
                new WizardViewNavigationStatus(typeof(_AddProjectPlan), false),
                new WizardViewNavigationStatus(typeof(_AddProjectResearchPaper), false),
                new WizardViewNavigationStatus(typeof(_AddProjectSupervisorData), true),
                new WizardViewNavigationStatus(typeof(_AddProjectAttachments), false),
                new WizardViewNavigationStatus(typeof(_AddProjectEvaluationSurvey), true),
            };
        #region Attachments
        LookupValue _selectedFileType;
        public LookupValue SelectedFileType
        {
            get => _selectedFileType;
            set => SetProperty(ref _selectedFileType, value);
        }
        public ObservableCollection<ProjectAttachmentDTO> ProjectAttachFiles { get; set; }
        ProjectAttachmentDTO _selectedProjectAttach;
        public ProjectAttachmentDTO SelectedProjectAttach
        {
            get => _selectedProjectAttach;
            set => SetProperty(ref _selectedProjectAttach, value);
        }
        /// <summary>
        /// Starts at 150, which equals the height formula used by the attachment commands for an
        /// empty list (0 × 75 + 150).
        /// </summary>
        int _filesListHeight = 150;
        public int FilesListHeight
        {
            get => _filesListHeight;
            set => SetProperty(ref _filesListHeight, value);
        }

        #endregion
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
        public ProjectQuestions ProjectQuestions
        {
            get => _projectQuestions;
            set => SetProperty(ref _projectQuestions, value);
        }

        /// <summary>
        /// Opens the terms page outside the app; a new Command object is created on every read of
        /// the property.
        /// </summary>
        public Command ShowTermsAndConditionsCommand => new Command(async () =>
        {
            await LinkLauncher.OpenAsync($"https://www.portal.example/Ar/programs/competitions/Pages/Ibdaa.aspx");
        });

        /// <summary>
        /// Switches on CurrentIndex. Each case refreshes that step's validity flags and then calls
        /// ValidateAndMoveNext with IsProjectEditEnabled, so in read-only mode every step moves on
        /// without checks. The attachments step has no case and moves on through default, and the
        /// survey step saves instead of moving on.
        /// </summary>
        public override System.Windows.Input.ICommand MoveToNext => new Command(async () =>
        {
            switch (CurrentIndex)
            {
                case AddProjectBasicInfoStep:
                    {
                        // A start date equal to default(DateTime) counts as not chosen;
                        // LoadOldProjectData leaves that value when a stored date cannot be
                        // parsed.
                        ProjectData.IsProjectTitleValid = Validator.IsFilled(ProjectData.ProjectTitle);
                        ProjectData.IsProjectStartDateValid = ProjectData.ProjectStartDate != default;
                        // The language check runs only once the rest of step one passes; if no
                        // language is chosen, it shows an alert and returns without moving on.
                        if (ProjectData.IsStepOneValid && ProjectData.Language == null)
                        {
                            await UserDialogs.Instance.NewAlertAsync($"يجب إختيار لغة كتابة بيانات المشروع", Translate("Error"), Translate("OK"));
                            return;
                        }

                        await ValidateAndMoveNext(ProjectData.IsStepOneValid, IsProjectEditEnabled);
                        break;
                    }

                case AddProjectSummaryStep:
                    {
                        // The word-count rule named in the message is applied inside
                        // ProjectData.IsValidSummary.
                        var isSummaryValid = ProjectData.IsValidSummary(ProjectData.Summary);
                        await ValidateAndMoveNext(isSummaryValid, IsProjectEditEnabled, Translate("The summary of the search must be written so that it does not exceed 300 words and not less than 80 words"));
                        break;
                    }

                case AddProjectPlanStep:
                    {
                        var isPlanValid = ProjectData.IsValidPlan(ProjectData.Plan);
                        await ValidateAndMoveNext(isPlanValid, IsProjectEditEnabled, "لابد من إرفاق ملف تفاصيل المشروع في صيغة ملف PDF.");
                        break;
                    }

                case AddProjectResearchPaper:
                    {
                        // A program must be chosen only when the project is marked as coming from
                        // the summer programs; the step stays where it is until then.
                        if (ProjectData.IsOutputsOfEvvalixSummerPrograms && ProjectData.SummerProgram == null)
                        {
                            await UserDialogs.Instance.NewAlertAsync(Translate("You must select program name"));
                            return;
                        }

                        // Questions are loaded the first time the user leaves this step. On later
                        // passes the same object is reused, so survey answers survive moving back
                        // and forth; for a new project _project is still null here.
                        if (ProjectQuestions == null)
                        {
                            ProjectQuestions = new ProjectQuestions(_project);
                            await ProjectQuestions.LoadQuestions();
                            // Copies the project's executing agency name onto the question whose
                            // QuestionID is 2, if the loaded questions contain one.
                            var agencyQuestion = ProjectQuestions?.Questions?.FirstOrDefault(x => x.QuestionID == 2);
                            if (agencyQuestion != null)
                            {
                                agencyQuestion.Agency = _project?.ExecutingAgencyName;
                            }
                        }
                        await ValidateAndMoveNext(ProjectData.IsStepFourValid, IsProjectEditEnabled, "يجب إدخال الحقول المطلوبة");
                        break;
                    }

                case AddProjectSupervisorDataStep:
                    {
                        // All four supervisor flags are recomputed from the current inputs each
                        // time the user tries to leave this step, before IsModelValid is read.
                        SupervisorData.IsNameValid = Validator.IsFilled(SupervisorData.Name);
                        SupervisorData.IsPhoneValid = Validator.CheckNullValidSaudiMobileNumberWith966(SupervisorData.Phone);
                        SupervisorData.IsEmailValid = Validator.ValidEmailAddress(SupervisorData.Email);
                        SupervisorData.IsWorkPlaceValid = Validator.IsFilled(SupervisorData.SupervisorWorkplace);

                        if (await NotSameNidForBoth())
                        {
                            await ValidateAndMoveNext(SupervisorData.IsModelValid, IsProjectEditEnabled);
                        }
                        break;
                    }

                case AddProjectEvaluationSurveyStep:
                    {
                        // The last step saves the project as a draft (IsSend false); sending it
                        // for review is a separate command.
                        await RegisterProject();
                        break;
                    }

                default:
                    // Steps without their own case, including the attachments step, move on
                    // without any checks.
                    base.MoveToNext.Execute(null);
                    break;
            }
        });

        #region ArbtCommands
        /// <summary>
        /// Loads templates for the current project, or for ID -1 when none is loaded, through
        /// ServiceCaller with a loading message; the 0 it returns only satisfies the wrapper's
        /// return type.
        /// </summary>
        private async Task LoadTemplatesList()
        {
            _ = await ServiceCaller.CallServiceFunction(async () =>
            {
                var data = await _ibdaService.GetProjectTemplateData(_project?.ProjectID ?? -1);
                Templates = data.ResultObject;
                return 0;
            }, true, Translate("Loading handouts..."), null, true);
        }
        public List<TemplateData> Templates
        {
            get => _templates;
            set => SetProperty(ref _templates, value);
        }

        /// <summary>
        /// Needs survey answers and the user's confirmation, then sends the project with IsSend
        /// true. In releases mode the release must also be updated; the thank-you page replaces the
        /// wizard only when both calls succeed.
        /// </summary>
        public Command SendToArbitrationCommand => new Command(async () =>
        {

            if (ProjectQuestions.SurveyAnswers == null)
            {
                // The alert is posted to the main thread and the command returns at once, without
                // waiting for the dialog.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await UserDialogs.Instance.NewAlertAsync(Translate("Survey answers are required"), Translate("Error"), Translate("OK"));
                });

                return;
            }

            if (await UserDialogs.Instance.ConfirmAsync("هل أنت متأكد من إرسال بيانات المشروع ؟ علماً بأنه لن يمكنك تعديل أو حذف بيانات المشروع بعد الإرسال", Translate("Confirm"), "موافق", "إلغاء"))
            {

                _ = await ServiceCaller.CallServiceFunction(async () =>
                  {

                      var data = await _ibdaService.SendIbdaProject(GetIbdaProjectData(true));
                      // Only this exact result code counts as success; any other code, or a null
                      // response, shows the server message or a generic one.
                      if (data != null && data.ResultCode == "OPP00")
                      {
                          bool success = true;
                          if (_ibdaLandingVm.IsReleasesMode)
                          {
                              // When the release update fails, SendProjectRelease has already
                              // shown its own alert, so nothing more is shown here and the user
                              // stays in the wizard.
                              success = await SendProjectRelease();
                          }
                          if (success)
                          {
                              // The page swap is queued on the main thread and not awaited, so the
                              // service wrapper finishes before navigation happens.
                              _ = Device.InvokeOnMainThreadAsync(async () =>
                              {
                                  var thankYouPage = new ThankYouPage("تم إرسال المشروع للتحكيم بنجاح", "العودة", "تمت العملية بنجاح");
                                  await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, thankYouPage, 1);
                              });
                          }
                      }
                      else
                      {
                          await Application.Current.MainPage.DisplayAlert(Translate("Error"), (data?.ResultMessage ?? Translate("Request couldn’t be sent.")), Translate("OK"));
                      }

                      return 0;


                  }, true, Translate("Project information ... Processing"), null, true);
            }
        });
        /// <summary>
        /// Does nothing unless a project is loaded or saved. Otherwise it moves one step forward
        /// and then loads the templates for that project's ID.
        /// </summary>
        public Command PrintIbdaCard => new Command(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (_project != null)
                {
                    base.MoveToNext.Execute(null);
                    await LoadTemplatesList();
                }
                return 0;
            }, true, Translate("Project information ... Processing"), null, true);
        });

        public bool IsProjectEditEnabled
        {
            get => _isProjectEditEnabled;
            set => SetProperty(ref _isProjectEditEnabled, value);
        }

        public ProjectRelease CurrentProjectRelease
        {
            get => _currentProjectRelease;
            set => SetProperty(ref _currentProjectRelease, value);
        }
        #endregion
        /// <summary>
        /// Keeps the TermsAndConditions button text in step with the edit mode: "save" while
        /// registration can be edited, "Next" otherwise. Nothing happens while TermsAndConditions
        /// is null.
        /// </summary>
        private void IbdaRegistrationServiceVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsRegistrationEditEnabled))
            {
                if (TermsAndConditions != null)
                {
                    TermsAndConditions.RegisterOrSave = IsRegistrationEditEnabled ? Translate("save") : Translate("Next");
                }
            }
        }

        public bool IsRegistrationEditEnabled
        {
            get => _isRegistrationEditEnabled;
            set => SetProperty(ref _isRegistrationEditEnabled, value);
        }

        /// <summary>
        /// Fetches the current user's earlier registration. When it exists, the first record fills
        /// StudentData and GuardianInfo marked valid, plus accepted terms; otherwise a blank
        /// StudentData with education level Id 1 is used. School details from Yassir are applied in
        /// both cases.
        /// </summary>
        private async Task LoadExistingRegistration()
        {
            _ = await ServiceCaller.CallServiceFunction(async () =>
            {

                var ibdaService = new IbdaService();
                var registrationResult = await ibdaService.GetRegistration(SharedStatuses.Ibda.IbdaUser.ID);

                if (registrationResult.ResultObject != null && registrationResult.ResultObject.Any())
                {
                    // Only the first record is used when the service returns more than one.
                    var participation = registrationResult.ResultObject[0];
                    StudentData = new StudentData
                    {
                        IsDataValid = true,
                        City = participation.City,
                        EducationalAdministration = participation.EducationalAdministration,
                        EducationalLevel = new LookupValue { Id = participation.School_Eduction_Grade_ID },
                        School = participation.School,
                        Class = participation.Class,
                        MobileNumber = participation.MobileNumber,
                        PhoneNumber = participation.PhoneNumber,
                    };
                    GuardianInfo = new GuardianInfo
                    {
                        IsValidModel = true,
                        GuardianName = participation.GurdianName,
                        RelativeRelation = participation.GurdianKinshipType,
                        GuardianPhoneNumber = participation.GurdianMobileNumber,
                        Email = participation.GurdianEmailAddress
                    };
                    TermsAndConditions = new TermsAndConditions
                    {
                        IsAccepted = true,
                        RegisterOrSave = Translate("Next")
                    };
                }
                else
                {
                    this.StudentData = new StudentData { EducationalLevel = new LookupValue { Id = 1 } };
                }

                await GetSchoolDataFromYassir();
                return 0;

            }, true, Translate("Find previous registration data..."), null, true);
        }

        #region Validation
        private async Task<bool> NotSameNidForBoth()
        {
            var errorsMessages = "";

            if (string.IsNullOrEmpty(errorsMessages))
            {
                return true;
            }
            await UserDialogs.Instance.NewAlertAsync(errorsMessages, Translate("Error"), Translate("OK"));
            return false;
        }
        private async Task<bool> ValidateEmailAndPhone()
        {

            if (!IsRegistrationEditEnabled)
            {
                return true;
            }

            var errorsMessages = "";
            if (string.Equals(this.StudentData.MobileNumber, GuardianInfo.GuardianPhoneNumber, StringComparison.OrdinalIgnoreCase))
            {
                errorsMessages = Translate("* The same phone number cannot be entered for both the student and the guardian.");
                GuardianInfo.IsGuardianPhoneNumberValid = false;
            }

            if (string.Equals(this.StudentData.Email, GuardianInfo.Email, StringComparison.OrdinalIgnoreCase))
            {
                errorsMessages += Translate("* The same e-mail cannot be entered for both the student and the guardian.");
                GuardianInfo.IsEmailValid = false;
            }

            if (string.IsNullOrEmpty(errorsMessages))
                return true;
            await UserDialogs.Instance.NewAlertAsync(errorsMessages, Translate("Error"), Translate("OK"));
            return false;

        }

        /// <summary>
        /// The second parameter hides the property of the same name; every caller here passes
        /// IsProjectEditEnabled. When it is false the step moves on without FireValidation;
        /// otherwise FireValidation is awaited first, then the step moves on or shows errorMessage,
        /// or a generic message when none is given.
        /// </summary>
        private async Task ValidateAndMoveNext(bool validationResult, bool IsRegistrationEditEnabled, string errorMessage = null)
        {
            if (!IsRegistrationEditEnabled)
            {
                base.MoveToNext.Execute(null);
                return;
            }

            await FireValidation();

            if (validationResult)
            {
                base.MoveToNext.Execute(null);
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(errorMessage ?? Translate("Please make sure all data are entered correctly."), Translate("Error"));
            }

        }
        #endregion
        /// <summary>
        /// Saves the project as a draft. The survey check is the same as in
        /// SendToArbitrationCommand; on success the returned project replaces _project and the
        /// thank-you page replaces the top page, and on failure an alert shows the server message
        /// or a fallback.
        /// </summary>
        private async Task RegisterProject()
        {
            if (ProjectQuestions.SurveyAnswers == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await UserDialogs.Instance.NewAlertAsync(Translate("Survey answers are required"), Translate("Error"), Translate("OK"));
                });
                return;
            }
            _ = await ServiceCaller.CallServiceFunction(async () =>
            {
                var dataa = GetIbdaProjectData(false);
                var data = await _ibdaService.SendIbdaProject(dataa);
                if (data != null && data.ResultCode == "OPP00")
                {
                    if (data.ResultObject != null)
                    {
                        // save projectId to be used to send project to arbitration...
                        _project = data.ResultObject;
                    }
                    var thankYouPage = new ThankYouPage("تمت عملية الحفظ بنجاح ويمكنك التعديل على المشروع واستكماله لاحقا علماً أنه لن ينتقل مشروعك إلى مرحلة التحكيم الالكتروني إلا بعد الضغط على زر إرسال في صفحة تفاصيل المشروع", "العودة", "تمت العملية بنجاح");
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, thankYouPage, 1);
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert(Translate("Error"), (data?.ResultMessage ?? Translate("Request couldn’t be sent.")), Translate("OK"));
                }

                return 0;

            }, true, Translate("Project information ... Processing"), null, true);
        }

        /// <summary>
        /// Marks the current release with status ID 2, using the current user and the device's
        /// local time. CurrentProjectRelease.Id is cast to int, and CurrentProjectRelease must not
        /// be null. Success is read from Success and Message here, not from a result code.
        /// </summary>
        private async Task<bool> SendProjectRelease()
        {

            var data = await _ibdaService.UpdateProjectsReleases(new ProjectReleaseUpdateEntity
            {
                releaseId = (int)CurrentProjectRelease.Id,
                releaseStatusId = 2,
                modifiedBy = SharedStatuses.Ibda.IbdaUser.ID,
                modifiedOn = DateTime.Now
            });
            if (data != null && data.Success)
            {
                return true;
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(Translate("Error"), (data?.Message ?? Translate("Request couldn’t be sent.")), Translate("OK"));
                return false;
            }
        }
        /// <summary>
        /// Each read returns a new delegate that looks up details for the domain chosen when it
        /// runs. With no domain, or a domain Id of 0 or less, it returns an empty result without
        /// calling the service.
        /// </summary>
        public Func<Task<Services.CommonContracts.LookupListResultG>> LoadDomainDetails
        {
            get
            {
                return async () =>
                {
                    if (this.ProjectData.ProjectDomain != null && this.ProjectData.ProjectDomain.Id > 0)
                    {
                        return await _ibdaService.GetProjectDomainDetails(this.ProjectData.ProjectDomain.Id);
                    }
                    else
                        return new Services.CommonContracts.LookupListResultG();
                };
            }
        }
        /// <summary>
        /// Maps the wizard models onto the server Project. ProjectDomain, Language,
        /// ProjectQuestions, SupervisorData and StudentData are read without null checks, so all
        /// must be set. Title and Summary each fill both language fields, and a missing project
        /// gives ProjectID 0.
        /// </summary>
        private Project GetIbdaProjectData(bool isSend)
        {

            var project = new Project
            {
                ProjectEnglishName = ProjectData.ProjectTitle,
                ProjectName = ProjectData.ProjectTitle,
                ExecutingAgencyName = ProjectQuestions.ExecutingAgencyName ?? "",

                ProjectDomainID = ProjectData.ProjectDomain.Id,
                ProjectDomainName = ProjectData.ProjectDomain.Name,
                ProjectStartDate = ProjectData.ProjectStartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                IsContainProduct = ProjectData.IsContainProduct,
                IsApplyTest = ProjectData.IsApplyTest,
                IsProjectComplementary = ProjectData.IsProjectComplementary,
                IsHavingTrainingInResearchAndInnovation = ProjectData.IsHavingTrainingInResearchAndInnovation,
                IsOutputsOfEvvalixSummerPrograms = ProjectData.IsOutputsOfEvvalixSummerPrograms,
                SummerProgramID = ProjectData.SummerProgram?.Id ?? 0,
                SummerProgramName = ProjectData.SummerProgram?.Name,
                ProjectWritingLanguage = ProjectData.Language.Id == 0 ? "PWL01" : "PWL02",
                ArabicSummery = ProjectData.Summary,
                EnglishSummery = ProjectData.Summary,
                ProjectPlan = ProjectData.Plan ?? "",
                ProjectPlanFile = ProjectData.ProjectPlanFile,
                SupervisorEMail = SupervisorData.Email,
                SupervisorMobile = SupervisorData.Phone,
                SupervisorNationalID = "",
                SupervisorName = SupervisorData.Name,
                SupervisorUserID = SharedStatuses.Ibda.IbdaUser.ID,
                ProjectDomainDetailID = ProjectData.ProjectDomainDetail?.Id ?? 0,
                ProjectItems = "",
                ReSearchDestination = ProjectData.ReSearchDestination,
                ProjectTrack = "OPT01",
                ProjectType = "TPT01",
                ImageURL1 = ProjectData.ImageOneUrl ?? "",
                ImageURL2 = ProjectData.ImageTwoUrl ?? "",
                QuestinAnswer = "",
                SurveyAnswer = ProjectQuestions.SurveyAnswers,
                userId = SharedStatuses.Ibda.IbdaUser.ID,
                IsSend = isSend,
                ExecuteHow = "",
                ExecuteHowOther = "",
                SupervisorRegistrationID = SharedStatuses.Ibda.IbdaUser.ID,
                ProjectID = _project?.ProjectID ?? 0,
                SupervisorWorkplace = SupervisorData.SupervisorWorkplace,
                AcademicSupervisorEmail = ProjectData.AcademicSupervisorEmail ?? "",
                AcademicSupervisorMobile = ProjectData.AcademicSupervisorMobile ?? "",
                AcademicSupervisorName = ProjectData.AcademicSupervisorName ?? "",
                SupervisorRegistrationMobile = StudentData.MobileNumber,
            };

            // An empty attachment collection is sent as null rather than as an empty list;
            // otherwise a new list with the same items is attached.
            if (ProjectAttachFiles != null && ProjectAttachFiles.Any())
            {
                project.projectAttachmentList = ProjectAttachFiles.ToList();
            }
            else
            {
                project.projectAttachmentList = null;
            }

            return project;
        }


        /// <summary>
        /// Asks the service to encrypt the project ID and, if the response passes CheckApiResponse
        /// against the listed codes, opens the print card page with the result as the ProID query
        /// value. _project is read without a null check; PrintIbdaCard only moves forward when it
        /// is set.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            var data = await _ibdaService.EncryptData(_project.ProjectID.ToString());

            if (await SharedCommands.CheckApiResponse<JToken>(data, "OPP00|RES00|RES-1|RES02"))
            {
                Device.OpenUri(new System.Uri($"https://services.portal.example/ProjectPrint/frmPrintCard.aspx?ProID={data.ResultObject}"));
            }
        }

        private async Task RegisterInIbda()
        {
            if (!IsRegistrationEditEnabled)
            {
                await MoveToNextViewAction(++CurrentIndex);
                await LoadOldProjectData();
                return;
            }
            _ = await ServiceCaller.CallServiceFunction(async () =>
              {

                  var data = await _ibdaService.SendIbdaParticipationRequest(IbdaParticipationRequest());
                  if (data != null && data.ResultCode == "OPP00")
                  {
                      if (!_ibdaLandingVm.IsProjectRegistrationClosed)
                      {
                          await MoveToNextViewAction(++CurrentIndex);
                          await LoadOldProjectData();
                      }
                      else
                      {
                          var thankYouPage = new ThankYouPage("تمت عملية التسجيل بنجاح", "العودة", "تمت العملية بنجاح");
                          await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, thankYouPage, 1);
                      }
                  }
                  else
                  {
                      await Application.Current.MainPage.DisplayAlert(Translate("Error"), (data?.ResultMessage ?? Translate("Request couldn’t be sent.")), Translate("OK"));
                  }

                  return 0;

              }, true, null, null, true);
        }
        /// <summary>
        /// Backing field for CurrentProjectRelease. It comes from the landing page or, when that
        /// has none, is built at the end of LoadOldProjectData.
        /// </summary>
        ProjectRelease _currentProjectRelease;
        /// <summary>
        /// Without a landing page, or when project registration is not shown, it starts a blank
        /// editable project with an empty supervisor marked valid and makes no service call.
        /// Otherwise it loads the user's first stored project and sets the edit and send flags from
        /// its state.
        /// </summary>
        private async Task LoadOldProjectData()
        {
            if (_ibdaLandingVm is null || !_ibdaLandingVm.IsProjectRegistrationShown)
            {
                ProjectData = new ProjectData();
                IsProjectEditEnabled = true;
                SupervisorData = new SupervisorData
                {
                    IsModelValid = true,
                    Email = string.Empty,
                    Phone = string.Empty,
                    NationalId = string.Empty,
                    Name = string.Empty,
                    SupervisorWorkplace = string.Empty,
                };
                return;
            }
            _ = await ServiceCaller.CallServiceFunction(async () =>
            {
                var previousRegistration = await _ibdaService.GetIbdaProject(SharedStatuses.Ibda.IbdaUser.ID);


                if (previousRegistration?.ResultObject != null && previousRegistration.ResultObject.Any())
                {
                    _project = previousRegistration.ResultObject[0];
                    // IsProjectRegisterationClosed treats a missing answer as closed, so a null
                    // response makes registerationEnabled false and locks editing of unsent
                    // projects.
                    var registerationEnabled = !await IsProjectRegisterationClosed();
                    this.ProjectData = new ProjectData
                    {
                        IsStepOneValid = true,
                        ProjectTitle = _project.ProjectEnglishName
                    };
                    ProjectData.ProjectTitle = _project.ProjectName;

                    // A project that was already sent stays editable only in releases mode, or
                    // when it is NominatedForFinalFiltering and registration is still open. Any other sent
                    // project is read-only and cannot be sent again. An unsent project is editable
                    // exactly while registration is open, and it can always be sent.
                    if (_project.IsSend)
                    {
                        if (_ibdaLandingVm.IsReleasesMode)
                        {
                            IsProjectEditEnabled = true;
                        }
                        else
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
                                if (registerationEnabled)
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

                    }
                    else
                    {
                        if (registerationEnabled)
                        {
                            IsProjectEditEnabled = true;
                        }
                        else
                        {
                            IsProjectEditEnabled = false;
                        }
                        CanSendToArbt = true;
                    }

                    origianlStartDate = _project.ProjectStartDate;
                    // If the stored date is missing or not in "yyyy-MM-dd", startDate stays
                    // default(DateTime); step one then marks the date invalid when the project can
                    // be edited.
                    DateTime.TryParseExact(_project.ProjectStartDate, "yyyy-MM-dd",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeLocal, out var startDate);
                    this.ProjectData.ProjectStartDate = startDate;

                    this.ProjectData.IsContainProduct = _project.IsContainProduct;
                    this.ProjectData.IsApplyTest = _project.IsApplyTest;
                    this.ProjectData.IsProjectComplementary = _project.IsProjectComplementary;
                    this.ProjectData.IsHavingTrainingInResearchAndInnovation = _project.IsHavingTrainingInResearchAndInnovation;
                    this.ProjectData.IsOutputsOfEvvalixSummerPrograms = _project.IsOutputsOfEvvalixSummerPrograms;
                    // A SummerProgramID of 0 means no program, and SummerProgram is left unset.
                    if (_project.SummerProgramID != 0)
                    {
                        this.ProjectData.SummerProgram = new LookupValue { Id = _project.SummerProgramID, Name = _project.SummerProgramName };
                    }
                    // Either of the two listed stored values selects Languages[0]; any other
                    // value, including null, selects Languages[1].
                    this.ProjectData.Language = new[] { "عربى", "PWL01" }.Contains(_project.ProjectWritingLanguage) ? this.ProjectData.Languages[0] : this.ProjectData.Languages[1];
                    this.ProjectData.Summary = _project.ArabicSummery;
                    this.ProjectData.Summary = _project.EnglishSummery;
                    this.ProjectData.Plan = _project.ProjectPlan;
                    this.ProjectData.ProjectPlanFile = _project.ProjectPlanFile;
                    this.ProjectData.ResearchPaper = _project.ProjectItems;
                    this.ProjectData.ReSearchDestination = _project.ReSearchDestination;
                    this.ProjectData.ImageOneUrl = _project.ImageURL1;
                    this.ProjectData.ImageTwoUrl = _project.ImageURL2;
                    this.ProjectData.ProjectCode = _project.ProjectCode;
                    this.ProjectData.ProjectStatus = _project.ProjectStatusName;
                    this.ProjectData.ReSearchDestination = _project.ReSearchDestination;
                    this.ProjectData.IsStepFourValid = true;
                    this.ProjectData.AcademicSupervisorEmail = _project.AcademicSupervisorEmail;
                    this.ProjectData.AcademicSupervisorMobile = _project.AcademicSupervisorMobile;
                    this.ProjectData.AcademicSupervisorName = _project.AcademicSupervisorName;
                    // HasProjectCode is true only when the server returned a non-empty
                    // ProjectCode.
                    this.ProjectData.HasProjectCode = !string.IsNullOrEmpty(_project.ProjectCode);
                    this.ProjectData.ProjectDomain = new LookupValue { Id = _project.ProjectDomainID, Name = _project.ProjectDomainName };
                    // A detail ID of 0 means none was chosen, so ProjectDomainDetail is set only
                    // for non-zero IDs.
                    if (_project.ProjectDomainDetailID != 0)
                    {
                        this.ProjectData.ProjectDomainDetail = new LookupValue { Id = _project.ProjectDomainDetailID, Name = _project.ProjectDomainDetailName };
                    }

                    // Supervisor
                    SupervisorData = new SupervisorData
                    {
                        IsModelValid = true,
                        Email = _project.SupervisorEMail,
                        Phone = _project.SupervisorMobile,
                        NationalId = string.Empty,
                        Name = _project.SupervisorName,
                        SupervisorWorkplace = _project.SupervisorWorkplace,
                    };
                    SupervisorData.IsPhoneValid = Validator.CheckNullValidSaudiMobileNumberWith966(SupervisorData.Phone);

                    // Stored attachments replace the collection only when there is at least one;
                    // the height grows 75 per file, so 2 files give 2 × 75 + 150 = 300.
                    var resultFiles = await _ibdaService.GetProjectAttacheFiles(_project.ProjectID);
                    if (resultFiles?.ResultObject != null && resultFiles.ResultObject.Any())
                    {
                        ProjectAttachFiles = new(resultFiles?.ResultObject);
                        FilesListHeight = ProjectAttachFiles.Count * 75 + 150;
                    }
                }
                else
                {
                    // With no stored project, step one starts marked valid and the supervisor
                    // starts marked invalid, so the supervisor step must be filled in before
                    // moving on.
                    this.ProjectData = new ProjectData { ProjectTitle = "", HasProjectCode = false };
                    await Task.Delay(50);
                    this.ProjectData.IsStepOneValid = true;
                    SupervisorData = new SupervisorData
                    {
                        IsModelValid = false,
                        NationalId = string.Empty
                    };
                }

                // Runs after the edit flags are settled: when the landing page gave no release,
                // every field flag in the new release equals IsProjectEditEnabled, so all fields
                // are editable together or none are.
                if (CurrentProjectRelease == null)
                {
                    // Define new entity
                    CurrentProjectRelease = new ProjectRelease()
                    {
                        ProjectTitleArEn = IsProjectEditEnabled,
                        ProjectDomainId = IsProjectEditEnabled,
                        ProjectStartDate = IsProjectEditEnabled,
                        ArabicSummeryArEn = IsProjectEditEnabled,
                        ProjectPlan = IsProjectEditEnabled,
                        ProjectDomainDetailId = IsProjectEditEnabled,
                        SupervisorName = IsProjectEditEnabled,
                        SupervisorMobile = IsProjectEditEnabled,
                        SupervisorEmail = IsProjectEditEnabled,
                        ProjectItems = IsProjectEditEnabled,
                        Attachments = IsProjectEditEnabled,

                        IsContainProduct = IsProjectEditEnabled,
                        IsApplyTest = IsProjectEditEnabled,
                        IsProjectComplementary = IsProjectEditEnabled,
                        IsHavingTrainingInResearchAndInnovation = IsProjectEditEnabled,
                        IsOutputsOfEvvalixSummerPrograms = IsProjectEditEnabled,
                        ProjectWritingLanguage = IsProjectEditEnabled,
                        ExecutingAgencyName = IsProjectEditEnabled,
                        SummerProgramId = IsProjectEditEnabled,
                        ProjectPlanFileUrl = IsProjectEditEnabled,
                        ReSearchDestination = IsProjectEditEnabled,
                        SupervisorWorkplace = IsProjectEditEnabled,
                        AcademicSupervisorName = IsProjectEditEnabled,
                        AcademicSupervisorMobile = IsProjectEditEnabled,
                        AcademicSupervisorEmail = IsProjectEditEnabled,
                    };
                }
                return 0;
            }, true, Translate("Download project data..."), null, true);
        }

        /// <summary>
        /// Reads the Id of the School, Class, City and RelativeRelation lookups without null
        /// checks, so all of them must be chosen before this is called.
        /// </summary>
        private IbdaParticipationRequest IbdaParticipationRequest()
        {
            return new IbdaParticipationRequest
            {
                UserId = SharedStatuses.Ibda.IbdaUser.ID,
                SchoolId = this.StudentData.School.Id,
                ClassId = this.StudentData.Class.Id,
                MobileNumber = this.StudentData.MobileNumber,
                PhoneNumber = this.StudentData.PhoneNumber,
                CityId = this.StudentData.City.Id,
                GurdianName = GuardianInfo.GuardianName,
                GurdianKinshipTypeId = GuardianInfo.RelativeRelation.Id,
                GurdianMobileNumber = GuardianInfo.GuardianPhoneNumber,
                GurdianEmailAddress = GuardianInfo.Email
            };
        }

        /// <summary>
        /// A null response or a null ResultObject counts as closed.
        /// </summary>
        private async Task<bool> IsProjectRegisterationClosed()
        {
            var result = await _ibdaService.IsProjectRegistrationClosed(SharedStatuses.Ibda.IbdaUser.ID);
            return result?.ResultObject ?? true;
        }
        #region "Yassir"
        /// <summary>
        /// Display strings for the Yassir data, each joining the Arabic and English names with " -
        /// ".
        /// </summary>
        string _yasirAdministrativeAreaName;
        public string YasirAdministrativeAreaName
        {
            get => _yasirAdministrativeAreaName;
            set => SetProperty(ref _yasirAdministrativeAreaName, value);
        }
        string _yasirEducationalAdministrationName;
        public string YasirEducationalAdministrationName
        {
            get => _yasirEducationalAdministrationName;
            set => SetProperty(ref _yasirEducationalAdministrationName, value);
        }
        string _yasirSchoolName;
        public string YasirSchoolName
        {
            get => _yasirSchoolName;
            set => SetProperty(ref _yasirSchoolName, value);
        }

        /// <summary>
        /// Needs StudentData to be set; LoadExistingRegistration assigns it before calling here.
        /// Any exception in the whole block is swallowed, leaving StudentData as it was.
        /// </summary>
        public async Task GetSchoolDataFromYassir()
        {
            try
            {
                YassirClient yassirClient = new();

                StudentEducationInformation yasirresult = new();

                // With no national ID on the current user, Yassir is not called and StudentData
                // keeps its loaded values.
                if (!string.IsNullOrEmpty(CurrentAppUser.NationalID))
                {
                    try
                    {
                        // The repository lookup is tried first; any exception from it falls back
                        // to the direct lookup, and an exception there ends up in the outer catch.
                        yasirresult = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(CurrentAppUser.NationalID);
                    }
                    catch (Exception ex)
                    {
                        _ = ex;
                        yasirresult = await yassirClient.GetStudentEducationInformationAsync(id: CurrentAppUser.NationalID);
                    }
                    if (yasirresult != null)
                    {
                        // A non-null result replaces the school with the Yassir ID and Arabic name
                        // and marks the school and educational administration as valid.
                        this.StudentData.School = new LookupValue { Id = yasirresult.evvalixSchoolID, Name = yasirresult.schoolNameAr };
                        this.StudentData.IsEducationalAdministrationValid = true;
                        this.StudentData.IsSchoolValid = true;
                        YasirSchoolName = $"{yasirresult.schoolNameAr} - {yasirresult.schoolNameEn}";
                        YasirAdministrativeAreaName = $"{yasirresult.administrativeAreaNameAr} - {yasirresult.administrativeAreaNameEn}";
                        YasirEducationalAdministrationName = $"{yasirresult.educationAreaNameAr} - {yasirresult.educationAreaNameEn}";
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// The checks run in a fixed order: title, file, then the limit. Adding is refused once the
        /// list holds 5 items. A new item's ID is one more than the largest ID in the list.
        /// </summary>
        public System.Windows.Input.ICommand AddFileToList => new AsyncCommand(async () =>
        {
            // All checks and the add run inside a main-thread callback, so the command completes
            // before they run and before any alert is shown.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (SelectedProjectAttach == null
                || string.IsNullOrEmpty(SelectedProjectAttach.Name))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال عنوان للملف", null, Translate("OK"));
                    return;
                }
                if (SelectedProjectAttach == null
                || string.IsNullOrEmpty(SelectedProjectAttach.AttachmentURL))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إرفاق ملف أولاً", null, Translate("OK"));
                    return;
                }
                if (ProjectAttachFiles.Count == 5)
                {
                    await UserDialogs.Instance.NewAlertAsync("يمكنك رفع (5) مرفقات كحد أقصى", null, Translate("OK"));
                    return;
                }

                ProjectAttachFiles.Add(new ProjectAttachmentDTO
                {
                    ID = (ProjectAttachFiles.Any() ? ProjectAttachFiles.Max(a => a.ID) : 0) + 1,
                    Name = SelectedProjectAttach.Name ?? "",
                    AttachmentURL = SelectedProjectAttach.AttachmentURL
                });

                // Each file adds 75 to a base of 150, so three files give 375.
                FilesListHeight = ProjectAttachFiles.Count * 75 + 150;

                // A fresh empty draft replaces the one just added, so the next add starts with no
                // name or file.
                SelectedProjectAttach = new ProjectAttachmentDTO();

            });
        });
        /// <summary>
        /// Removes the attachment with the given ID on the main thread. When no ID matches,
        /// FirstOrDefault gives null and Remove returns false, leaving the list unchanged.
        /// </summary>
        public AsyncCommand<int> RemoveFileFromList => new(async (fileId) =>
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var items = ProjectAttachFiles;
                items.Remove(items.FirstOrDefault(a => a.ID == fileId));
                ProjectAttachFiles = items;
                // This height uses 80 per file, so two remaining files give 2 × 80 + 150 = 310.
                FilesListHeight = ProjectAttachFiles.Count * 80 + 150;
                SelectedProjectAttach = new ProjectAttachmentDTO();
            });
        });
    }
}
