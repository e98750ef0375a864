/*
 * Runs the wizard for enrolling in a training track: personal data, an optional survey, an
 * optional exemption request, then courses. The steps live in WizardItemsSource as (key, title,
 * view status) tuples, and StepIndicatorTitles and WizardItems are rebuilt from it on each read.
 * HasSurveyAsync and AllowExemptionAsync shrink the wizard by removing entries by key. With the
 * parameterless constructor, HasNomination supplies the track id and the NominationStudent that
 * Register later reads. MoveToNext either submits an exemption and then saves the registration, or
 * steps through validation, registration and the exemption request according to CurrentIndex.
 */
namespace RenbeBex.ViewModels.Training
{
	using RenbeBex.Behaviors;
	using RenbeBex.Helpers;
	using RenbeBex.MarkupExtension;
	using RenbeBex.Models;
	using RenbeBex.Services.CommonContracts;
	using RenbeBex.Services.General;
	using RenbeBex.Services.General.Contracts;
	using RenbeBex.Services.TrainingService.Client;
	using RenbeBex.Services.TrainingService.Contracts;
	using RenbeBex.Views.Training;
	using RenbeBex.Views.Training.Registration;
	using RenbeBex.Views.Training.BrowseCourses;
	using RenbeBex.Views.Training.NewExemptionRequest;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows.Input;
	using Acr.UserDialogs;
	using Xamarin.Forms;
    using static RenbeBex.Services.SharedStatuses;
    using static RenbeBex.Services.SharedStatuses.Ibda;
    using RenbeBex.Services.General.Surveys;
    using RenbeBex.Services;
    using RenbeBex.Services.TrainingService;

    /// <summary>
    /// The Training Registration VM class
    /// </summary>
    public class TrainingRegistrationVm : NavigableVm
	{
		/// <summary>
		/// Each value must match the first item of a WizardItemsSource tuple, because RemoveStep
		/// finds entries by this string and throws if none matches.
		/// </summary>
		private struct StepsKeys
		{
			public const string PersonalData = "PersonalData";
			public const string Survey = "Survey";
			public const string Exemption = "Exemption";
			public const string Courses = "Courses";
		}

        /// <summary>
        /// These are positions compared with CurrentIndex in MoveNextForRegisterationAsync: the
        /// wizard opens on the personal data it edits (0), then the survey (1) and the exemption (2).
        /// They are not keys into WizardItemsSource, so removing a step does not change them.
        /// </summary>
        public const int StepPersonalData = -1;
        public const int StepPersonalDataEditPart = 0;
        public const int StepCategoryQuestions = 1;
        public const int StepRequestForExemption = 2;

		/// <summary>
		/// When true, MoveToNext runs only CreateExemptionRequestAsync and skips the CurrentIndex
		/// switch, and Title switches to its fixed literal.
		/// </summary>
		public bool IsCreatingExemption {get;set;}

        /// <summary>
        /// Null after the parameterless constructor until a successful Register in the category
        /// step creates one. The second constructor creates it at once.
        /// </summary>
        private ExemptionRequestVm _exemptionRequestVm;
        private readonly NominationStudentsClient _nominationStudentsClient = new NominationStudentsClient();
        private readonly RegisterationClient _registerationClient = new RegisterationClient();
        /// <summary>
        /// Starts with a user that holds only the mobile. Register and UpdateRegisterAfterExemption
        /// replace it with a user that also carries the ID.
        /// </summary>
        private Registeration _registration = new Registeration { User = new TrainingUser { Mobile = IbdaUser.Mobile } };
        /// <summary>
        /// Tuple order is the step order shown. Entries are removed at runtime but never added, so
        /// a removed step cannot come back on this instance.
        /// </summary>
        private ObservableCollection<(string k, string v, WizardViewNavigationStatus s)> _wizardItemsSource
            = new ObservableCollection<(string k, string v, WizardViewNavigationStatus s)>
            {
                (StepsKeys.PersonalData, TranslateExtension.Translate("Personal data"), new WizardViewNavigationStatus(typeof(_PersonalDataEditPart), true)),
                (StepsKeys.Survey, TranslateExtension.Translate("Survey"), new WizardViewNavigationStatus(typeof(_SurveyStep), true)),
                (StepsKeys.Exemption, TranslateExtension.Translate("Exemption Information"), new WizardViewNavigationStatus(typeof(_ExemptionStep), true)),
                (StepsKeys.Courses, TranslateExtension.Translate("Courses"), new WizardViewNavigationStatus(typeof(_FilterCourses), true)),
            };
        private NominationStudent _nominationStudent;
        /// <summary>
        /// Set by the second constructor or by HasNomination. The exemption checks, registration
        /// lookups and course navigation all use it.
        /// </summary>
        private int _trackId;
        private bool _needExamption;
        private bool _showExamption;
        /// <summary>
        /// Stays an empty request unless AllowExemptionAsync finds an earlier one.
        /// SubmitExemptionAsync fills in the remaining fields and inserts it.
        /// </summary>
        private ExemptFeeRequest _exemptModel = new ExemptFeeRequest();

        /// <summary>
        /// Initializes a new instance with all exemption categories unset.
        /// </summary>
        public TrainingRegistrationVm()
        {
            // The chained assignment sets all six flags to false in one statement, so
            // ValidateCategoryQuestions can read .Value on each category without meeting a null.
            Registration.IsRequestingExemption =
                Registration.IsSupportedByTakafulCharityFoundation =
                Registration.IsHavingLegalStatusAsInsolvencyInstrument =
                Registration.IsSonsOfMartyrs =
                Registration.IsRelatedToCharities =
                Registration.IsFamiliesRegisteredInSocialSecurity = false;
            // Editing starts enabled. AllowExemptionAsync turns it off when it loads an existing
            // exemption request whose ID is non-zero.
            IsEditEnabled = true;
        }

        /// <summary>
        /// Initializes a new instance for an existing registration.
        /// </summary>
        public TrainingRegistrationVm(Registeration registeration, int trackId, bool isNewRequest, bool resetRequest)
        {
            Registration = registeration;
            _trackId = trackId;
            // The exemption view model is built before the flag branches because both branches
            // write to it.
            ExemptionRequestVm = new ExemptionRequestVm(_trackId, Registration);
            IsCreatingExemption = isNewRequest;
            // isNewRequest marks both the registration and the exemption view model as a new
            // exemption request. If resetRequest is also true, both blocks run.
            if (isNewRequest)
            {
                Registration.IsRequestingExemption = true;
                ExemptionRequestVm.IsNewRequest = true;
            }

            // A reset also marks the request as new and clears the three stored document URLs, so
            // the resubmitted request starts with no earlier uploads.
            if (resetRequest)
            {
                ExemptionRequestVm.IsNewRequest = true;
                ExemptionRequestVm.ExemptFeeRequest.EvidenceReportURL = null;
                ExemptionRequestVm.ExemptFeeRequest.GuardianIdentityOrFamilyRecordURL = null;
                ExemptionRequestVm.ExemptFeeRequest.StudentIdentityURL = null;
            }
        }

        /// <summary>
        /// Gets or sets the exemption request VM
        /// </summary>
        public ExemptionRequestVm ExemptionRequestVm
        {
            get => _exemptionRequestVm;
            set => SetProperty(ref _exemptionRequestVm, value);
        }
        /// <summary>
        /// Gets or sets the registration
        /// </summary>
        public Registeration Registration 
        { 
            get => _registration; 
            set => SetProperty(ref _registration, value); 
        }

        /// <summary>
        /// The title
        /// </summary>
        public override string Title => IsCreatingExemption ? "تقديم طلب إعفاء" : TranslateExtension.Translate("Enroll in training courses");

        /// <summary>
        /// First throws when the key is no longer present, so removing the same step twice on one
        /// instance fails. The step titles and wizard items drop the entry on their next read.
        /// </summary>
        private void RemoveStep(string key)
        {
            var step = WizardItemsSource.First(x => x.k == key);
            WizardItemsSource.Remove(step);
        }

        /// <summary>
        /// Gets or sets the wizard items source values.
        /// </summary>
        public ObservableCollection<(string k, string v, WizardViewNavigationStatus s)> WizardItemsSource
        {
            get { return _wizardItemsSource; }
            set { SetProperty(ref _wizardItemsSource, value); }
        }

        /// <summary>
        /// Gets the step indicator titles.
        /// </summary>
        public override string[] StepIndicatorTitles
        {
            get
            {
                // Built fresh on each read, so steps removed by RemoveStep no longer appear in the
                // indicator.
                return  WizardItemsSource.Select(it => it.v).ToArray();
            }
        }

        /// <summary>
        /// Gets the wizard items.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems =>
            WizardItemsSource.Select(it => it.s).ToArray();

        /// <summary>
        /// Methods to make the next step available.
        /// </summary>
        public override ICommand MoveToNext =>
           new Command(async () =>
           {
               // A new Command is created on every read of this property. The flag picks the
               // exemption-only flow over the CurrentIndex-driven registration flow.
               if (IsCreatingExemption)
               {
                   await CreateExemptionRequestAsync();
               }
               else
               {
                   await MoveNextForRegisterationAsync();
               }
           });

        /// <summary>
        /// Controls whether the free-text answer is shown for the lookup value whose Id is 17, the
        /// same Id that SendSurveyAsync pairs with OtherHowDidYouKnow.
        /// </summary>
        public ICommand HowKnowChanged =>
          new Command<object>(async(object parameter) =>
          {
              if(parameter!=null)
              {
                  var howKnow = parameter as LookupValue;
                  if(howKnow!=null && howKnow.Id==17)
                  {
                      // Uses the inverse of IsSelected as read when the command runs. An item that
                      // is unselected at that moment shows the field; a selected one hides it.
                      OtherAnswerShown = !howKnow.IsSelected;
                  }
              }
          
          });

        /// <summary>
        /// Gets or sets NeedExamption.
        /// </summary>
        public bool NeedExamption
        {
            get { return _needExamption; }
            set { SetProperty(ref _needExamption, value); }
        }

        /// <summary>
        /// Gets or sets ShowExamption.
        /// </summary>
        public bool ShowExamption
        {
            get { return _showExamption; }
            set { SetProperty(ref _showExamption, value); }
        }
        /// <summary>
        /// Gets or sets ExemptModel.
        /// </summary>
        public ExemptFeeRequest ExemptModel
        {
            get { return _exemptModel; }
            set { SetProperty(ref _exemptModel, value); }
        }

        /// <summary>
        /// The move to step2
        /// </summary>
        private async Task MoveNextForRegisterationAsync()
        {
            // Compared with the step constants. Any index not listed falls through to plain base
            // navigation.
            switch (CurrentIndex)
            {
                case StepPersonalData:// step 1 validation
                    // The pre-increment updates CurrentIndex first and then passes the new value,
                    // so the view moves to the step after it.
                    await MoveToNextViewAction(++CurrentIndex); break;

                case StepPersonalDataEditPart: // step 2 validation
                    // If either field is invalid, the alert in ValidateNameAndMobile is shown and
                    // the wizard stays on this step.
                    if (await ValidateNameAndMobile())
                    {
                        // If exemption is enabled on the track, the wizard moves on to the
                        // category questions. Otherwise the user is registered at once: success
                        // shows the alert, pops the page and logs the event.
                        if (await CheckIfExemptionRequestedOnTrack())
                            await MoveToNextViewAction(++CurrentIndex);
                        else if (await Register())
                        {
                            await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Track recording successful."));
                            await NavigationService.PopAsync();

                            App.LogEvent(LoginEventsNames.TrainingSuccess);
                        }
                    }
                    break;
                case StepCategoryQuestions: // step 3 category questions
                    if (await ValidateCategoryQuestions())
                    {
                        if (await Register())
                        {
                            // A null IsRequestingExemption is treated the same as false.
                            if (Registration.IsRequestingExemption != null && Registration.IsRequestingExemption.Value)
                            {
                                
                                // Rebuilt after Register because Register replaces Registration
                                // with the copy read back from the server, and the exemption view
                                // model must get that copy.
                                ExemptionRequestVm = new ExemptionRequestVm(_trackId,Registration);
                                // Calls the base command directly. Executing this class's
                                // MoveToNext would re-enter this switch instead of advancing.
                                base.MoveToNext.Execute(null);
                            }
                            else
                            {
                                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Track recording successful."));
                                await NavigationService.PopAsync();

                                App.LogEvent(LoginEventsNames.TrainingSuccess);
                            }
                        }
                    }
                    break;

                case StepRequestForExemption: // step 4 exemption request
                    // The page is popped only when the exemption request is sent successfully. On
                    // failure the wizard stays on this step.
                    if(await ExemptionRequestVm.SendRequest())
                        await NavigationService.PopAsync();
                    break;

                default:
                    base.MoveToNext.Execute(null);
                    break;
            }
        }

        /// <summary>
        /// Pops to the root only when sending the exemption and then saving the registration both
        /// succeed. If either fails, the page stays.
        /// </summary>
        private async Task CreateExemptionRequestAsync()
        {
            if (await ExemptionRequestVm.SendRequest())
            {
                if (await UpdateRegisterAfterExemption())
                    await NavigationService.PopToRootAsync();
            }
        }

        /// <summary>
        /// Returns whether exemption requests are enabled for _trackId. It also stores the result
        /// in IsExemptionQuestionShown so the view can bind to it.
        /// </summary>
        private async Task<bool> CheckIfExemptionRequestedOnTrack()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var exemptClient = new ExemptFeeRequestsClient();
                var result = await exemptClient.System_ExemptFeeRequests_IsEnabled(_trackId);
                IsExemptionQuestionShown = result.ResultObject;
                return result.ResultObject;
            });
        }

        private bool _isExemptionQuestionShown;
        public bool IsExemptionQuestionShown
        {
            get => _isExemptionQuestionShown;
            set=> SetProperty(ref _isExemptionQuestionShown, value);
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        public User User => IbdaUser;

        public NominationStudent NominationStudent
        {
            get => _nominationStudent;
            set => SetProperty(ref _nominationStudent, value);
        }

        private List<LookupValue> _howKnowTypes;
        private bool _otherAnswerShown;
        private string _otherHowDidYouKnow;

        /// <summary>
        /// Gets HowKnowAnswers.
        /// </summary>
        public List<LookupValue> HowKnowAnswers
        {
            get { return _howKnowTypes; }
            set { SetProperty(ref _howKnowTypes, value); }
        }

        public bool OtherAnswerShown
        {
            get { return _otherAnswerShown; }
            set { SetProperty(ref _otherAnswerShown, value); }
        }

        public string OtherHowDidYouKnow
        {
            get { return _otherHowDidYouKnow; }
            set { SetProperty(ref _otherHowDidYouKnow, value); }
        }

        /// <summary>
        /// validate the selections for step 2
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ValidateCategoryQuestions()
        {
            
            // Checked only when an exemption is requested. At least one of the five categories
            // must then be true; for example, all five false shows the alert and returns false.
            // IsRequestingExemption itself does not count as a category.
            if(Registration.IsRequestingExemption != null && Registration.IsRequestingExemption.Value)
            {
                //if user Requesting Exemption check if one of his answers is yes
                if(!(Registration.IsSupportedByTakafulCharityFoundation.Value ||
                    Registration.IsHavingLegalStatusAsInsolvencyInstrument.Value ||
                    Registration.IsSonsOfMartyrs.Value ||
                    Registration.IsRelatedToCharities.Value||
                    Registration.IsFamiliesRegisteredInSocialSecurity.Value) )
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("To request an exemption one of the above categories must apply to you!"), TranslateExtension.Translate("You cannot request an exemption"), TranslateExtension.Translate("OK"));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// valid the Name and mobile inputs for step one
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ValidateNameAndMobile()
        {
            // Messages are appended rather than returned early, so a missing name and a bad mobile
            // appear together in one alert.
            string message = string.Empty;
            if (!Validator.IsFilled(Registration.PassportEnglishName))
            {
                message += TranslateExtension.Translate("*The name must be entered as in the passport \r\n");
            }

            if (!Validator.NotNullValidSaudiMobileNumber(Registration.User.Mobile))
            {
                message += TranslateExtension.Translate("*You must enter a valid mobile number \r\n");
            }

            // A non-empty message means at least one check failed.
            if (message != string.Empty)
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(message, TranslateExtension.Translate("Check that the inputs are correct"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// register the user to the track
        /// </summary>
        /// <returns></returns>
        public async Task<bool> Register()
        {
            // Rebuilds the user and copies the nomination ID before inserting, so
            // NominationStudent must already be set, normally by HasNomination.
            return await ServiceCaller.CallServiceFunction(async () =>
            {          
                Registration.User = new TrainingUser
                {
                    UserId = IbdaUser.ID,
                    Mobile = IbdaUser.Mobile
                };
                Registration.NominationStudentID = NominationStudent.NominationStudentID;
                var response = await _registerationClient.InsertRegistrationAsync(Registration);

                // Any code in the pipe-separated list counts as success.
                if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                {
                    // Replaces Registration with the server copy, which can be null if the lookup
                    // returns no rows.
                    Registration = await GetRegistrationAsync();
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Fetches the user's registrations for _trackId, passing -1 for the two middle filters. It
        /// returns the first one, or null when the list is empty.
        /// </summary>
        public async Task<Registeration> GetRegistrationAsync()
        {
            var registerationClient = new RegisterationClient();
            var getRegistration = await registerationClient.GetRegisterationAsync(IbdaUser.ID, -1, -1, _trackId);
            return getRegistration.ResultObject.Any() ? getRegistration.ResultObject[0] : null;
        }

        /// <summary>
        /// Saves the existing registration, where Register inserts a new one. It accepts the same
        /// list of result codes that Register does.
        /// </summary>
        private async Task<bool> UpdateRegisterAfterExemption()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                Registration.User = new TrainingUser
                {
                    UserId = IbdaUser.ID,
                    Mobile = IbdaUser.Mobile
                };
                
                var response = await _registerationClient.SaveRegistrationAsync(Registration);
                return await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02");
            });
        }

        /// <summary>
        /// Ends of wizard.
        /// </summary>
        /// <returns></returns>
        protected override async Task EndOfWizard()
        {
            // The wizard's end only shows the shared end-of-wizard message.
            await SharedCommands.DisplayEndOfWizardMsg();
        }

        /// <summary>
        /// check if allow to create registeration for the student by nomination id
        /// </summary>
        /// <returns></returns>
        public async Task<bool?> HasNomination(int trackId)
        {
            // Returns true when a nomination is found, false when the response is valid with code
            // RES-1 and no rows, and null in every other case. Callers can therefore tell "not
            // nominated" apart from a failed check.
            var nomination = await ServiceCaller.CallServiceFunction(async () =>
            {
                // Stores the track id before the call, so it is kept even when no nomination is
                // found.
                _trackId = trackId;
                var nominationResponse = await _nominationStudentsClient.GetAllProgramNominationStudentsAsync(-1, -1, IbdaUser.ID, trackId);
                bool isValid = await SharedCommands.CheckApiResponse(nominationResponse, "RES00|RES-1", null, null, true, true, TranslateExtension.Translate("Find the student nomination in the path"));

                // On success, the creator, nomination ID and passport name are copied onto
                // Registration, so ValidateNameAndMobile starts from the nominated name.
                if (isValid && nominationResponse.ResultObject.Length > 0)
                {
                    NominationStudent = nominationResponse.ResultObject[0];
                    Registration.CreatedBy = IbdaUser.ID;

                    Registration.NominationStudentID = NominationStudent.NominationStudentID;
                    Registration.PassportEnglishName = NominationStudent.PassportEnglishName;
                    //intial
                    var responseAnswers = await _registerationClient.GetQuestionAnswersAsync(-1);
                    // The answers are loaded only on the Founded result code. Otherwise
                    // HowKnowAnswers is left as it was, and the method still returns true.
                    if (responseAnswers.ResultCode == Models.GenericAPIResultEnum.Founded.ResultCode)
                    {
                        // ResultObject is turned back into text and deserialized as a list of
                        // answers. Each answer then becomes a LookupValue with the same Id.
                        var answers = Newtonsoft.Json.JsonConvert.DeserializeObject<List<QuestionnaireAnswers>>(responseAnswers.ResultObject.ToString());
                        HowKnowAnswers = answers.Select(a => new LookupValue { Id = a.Id, Name = a.Answer }).ToList();
                    }

                    return true;
                }
                else if (isValid && nominationResponse.ResultCode == "RES-1")
                {
                    return false;
                }

                return (bool?)null;
            });

            return nomination;
        }
        
        /// <summary>
        /// Hides the base member with new, so only calls made through this type reach this method.
        /// </summary>
        public new async Task<bool> HasSurveyAsync()
        {
            return await ServiceCaller.CallWithLoading(async () =>
            {
                var service = new UserService();
                bool result = await service.CheckIfAnsweredSurvey(User.ID, (int)ServicesEnum.Training);

				// An answered survey removes the Survey step. An unanswered one loads the
				// questions, overwriting any HowKnowAnswers set by HasNomination.
				if (result)
				{
                    RemoveStep(StepsKeys.Survey);
				}
				else
				{
                    var answers = await service.GetSurveyQuestions();
                    HowKnowAnswers = answers.Select(it => new LookupValue { Name = it.String, Id = it.Id }).ToList();
				}

                return result;
            });
		}

        /// <summary>
        /// Gets the submit survey command.
        /// </summary>
        public IAsyncCommand SubmitSurveyCommand => new AsyncCommand(SendSurveyAsync);

        /// <summary>
        /// Sends the survey.
        /// </summary>
        /// <returns><c>true</c>, if survey was sent, <c>false</c> otherwise.</returns>
        private async Task<bool> SendSurveyAsync()
        {
            try
            {
                // With nothing selected, the method returns true without sending anything and
                // without moving the wizard forward.
                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected))
                {
                    return true;
                }

                UserService service = new UserService();
                UserAnswerDto request = new UserAnswerDto();
                request.ServiceId = (int)ServicesEnum.Training;
                request.UserId = (int)CurrentAppUser.ID;
                request.UserAnswerDetails = new List<UserAnswerDetails>();
                // Only selected answers are sent, all under question 1. The free text is attached
                // only to the answer with Id 17.
                var howKnowAnswers = HowKnowAnswers.Where(a => a.IsSelected).ToList();
                foreach (var howKnowAnswer in howKnowAnswers)
                {
                    request.UserAnswerDetails.Add(new UserAnswerDetails
                    {
                        AnswerId = howKnowAnswer.Id,
                        QuestionId = 1,
                        Other = howKnowAnswer.Id == 17 ? OtherHowDidYouKnow : null
                    });
                }

                var result = await service.SurveySendAnswer(request);

                if (result)
                {
                    // MoveToNext ignores its argument and runs the CurrentIndex switch again, so
                    // this advances the wizard only after the answers have been accepted.
                    MoveToNext.Execute(this);
                }

                return result;
            }
            catch(Exception ex)
            {
                App.LogEvent(LoginEventsNames.TrainingFailed, ex.ToString());    
                return false;
            }
        }

        /// <summary>
        /// Removes the Exemption step when exemption requests are disabled for trackId. When they
        /// are enabled, it loads the user's earlier request for _trackId and this registration. It
        /// returns the enabled flag either way.
        /// </summary>
        public async Task<bool> AllowExemptionAsync(int trackId)
        {
            var client = new SystemConfigurationClient();
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = await client.ExemptFeeRequestsEnabledAsync(trackId);
                if(!result.ResultObject)
                {
                    RemoveStep(StepsKeys.Exemption);
                }
                else
                {
                    var exemptClient = new ExemptFeeRequestsClient();
                    var response = await exemptClient.GetExemptionRequestsAsync(-1, IbdaUser.ID, -1, _trackId, "-1", "-1", Registration.ID);
                    if (response.ResultObject.Count() > 0)
                    {
                        // Only the first returned request is used. A non-zero ID means it is
                        // already stored, so editing is turned off.
                        ExemptModel = response.ResultObject[0];
                        IsEditEnabled = ExemptModel.ID == 0;
                    }
                }
                return result.ResultObject;
            });
        }

        public IAsyncCommand SubmitExemptionCommand => new AsyncCommand(SubmitExemptionAsync);

        /// <summary>
        /// Two checks in order. Every category must be answered, and every category answered true
        /// must have its report URL. For example, IsSonsOfMartyrs true with a null
        /// SonsOfMartyrsReportURL fails the second check, shows an alert and returns false.
        /// </summary>
        private async Task<bool> ValidateExemptModelAsync()
        {
            //1
            if (ExemptModel.IsFamiliesRegisteredInSocialSecurity is null ||
                ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument is null ||
                ExemptModel.IsRelatedToCharities is null ||
                ExemptModel.IsSonsOfMartyrs is null
                )
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate(""));
                return false;
            }
            //2
            if ((ExemptModel.IsFamiliesRegisteredInSocialSecurity == true && ExemptModel.FamiliesRegisteredInSocialSecurityReportURL is null) ||
                (ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true && ExemptModel.HavingLegalStatusAsInsolvencyInstrumentReportURL is null) ||
                (ExemptModel.IsRelatedToCharities == true && ExemptModel.RelatedToCharitiesReportURL is null) ||
                (ExemptModel.IsSonsOfMartyrs == true && ExemptModel.SonsOfMartyrsReportURL is null)
                )
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate(""));
                return false;
            }

            return true;
        }

        private async Task SubmitExemptionAsync()
        {
            // Nothing is sent unless validation passes.
            if (!await ValidateExemptModelAsync()) return;

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var exemptClient = new ExemptFeeRequestsClient();
                // The status code, registration ID and creator are set just before the insert,
                // overwriting any values loaded into ExemptModel.
                ExemptModel.ExemptionStatusCode = "ESC01";
                ExemptModel.RegistrationID = Registration.ID;
                ExemptModel.CreatedBy = IbdaUser.ID;

                var response = await exemptClient.InsertExemptionRequestAsync(ExemptModel, _trackId);
                // Only the OPP00 code loads the courses view model and pushes the course page. The
                // call returns true whatever code came back.
                if (response.ResultCode == "OPP00")
                {
                    var vm = new TrainingViewCoursesVm(_trackId);
                    await vm.LoadInitials();
                    await NavigationService.PushAsync(new Views.Service.ServicePage(new TrainingViewCoursesView(vm)));
                }
                return true;
            });
        }
    }
}
