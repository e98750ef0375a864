/*
 * Drives a five-step registration wizard: exemption, personal information with a "how did you
 * know" survey, ordered program desires, and two educational steps. Each forward move through
 * NavigateNextAsync validates the current step and saves it through RegisterationClient or
 * DesiresClient before letting the base wizard advance. Some steps then reload the data the next
 * step edits. InitializeViewModelAsync needs RegistrationModel set first, and it fills the lookup
 * lists that LoadPersonalInfoAsync later searches. The models, ValidationsList and the desire
 * ordering are shared by the step handlers, the final EndOfWizard save and the draft and submit
 * commands, which save all steps up to the current one together.
 */
using Acr.UserDialogs;
using BelneTro.Generic;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.Sofraa;
using RenbeBex.Services.SofraaRequests;
using RenbeBex.ViewModels;
using RenbeBex.Views.InternationalPrograms.NewRegistration;
using RenbeBex.Views.Service;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenbeBex.Views.Sofraa.Registration
{
    public class RegistrationViewModel : NavigableVmWithTalvavia
    {
        /// <summary>
        /// The two clients are created once per view model and reused by every load and save call
        /// in this class.
        /// </summary>
        private readonly RegisterationClient _registrationClient = new RegisterationClient();
        private readonly DesiresClient _desiresClient = new DesiresClient();
        private RegistrationDto _registrationModel;
        private ExemptDto _exemptModel = new ExemptDto();
        private bool _needExamption;
        private bool _showExamption;
        private PersonalInformationsDto _personalInfoModel = new PersonalInformationsDto();
        private bool _hasHealthProblemsBind;
        /// <summary>
        /// Each DesirePrograms item carries an Order value. The reorder commands rewrite these
        /// values and then rebuild the collection sorted by Order, so list position and Order stay
        /// in step.
        /// </summary>
        private ObservableCollection<DesirePrograms> _desiresList = new ObservableCollection<DesirePrograms>();
        private List<LookupValue> _educationalCountriesList = new List<LookupValue>();
        private LookupValue _selectedCountry = new LookupValue();
        private List<LookupValue> _futureDomainsList = new List<LookupValue>();
        private LookupValue _selectedFutureDomain = new LookupValue();
        private string _programsInformationInstructions;
        private bool _programsInformationInstructionsVisible;
        private bool _termsApproved;
        /// <summary>
        /// Set by DesireDragCommand and read by DesireDroppedCommand, so a drop expects a drag to
        /// have happened first.
        /// </summary>
        private DesirePrograms currentDragDesire;
        private bool _isSubmitEnabled;
        /// <summary>
        /// Keys are field names and values are the message shown for each. Each validation pass
        /// clears it before filling it, and a step is blocked while it holds any entry.
        /// </summary>
        private Dictionary<string, string> _validationsList = new Dictionary<string, string>();
        private List<LookupValue> _howKnowTypes = new List<LookupValue>();
        private bool _hasQuestions;
        private bool _otherAnswerShown;
        private string _otherHowDidYouKnow;

        public override string Title => "سفراء النخبة";

        public RegistrationDto RegistrationModel
        {
            get => _registrationModel;
            set => SetProperty(ref _registrationModel, value);
        }

        public ExemptDto ExemptModel
        {
            get => _exemptModel;
            set => SetProperty(ref _exemptModel, value);
        }

        public bool NeedExamption
        {
            get => _needExamption;
            // The flag is also written into ExemptModel.IsRelatedTheFollowingcategories on the
            // ExemptModel instance that is current at the moment of the set.
            set
            {
                ExemptModel.IsRelatedTheFollowingcategories = value;
                SetProperty(ref _needExamption, value);
            }
        }

        public bool ShowExamption
        {
            get => _showExamption;
            set => SetProperty(ref _showExamption, value);
        }

        public PersonalInformationsDto PersonalInfoModel
        {
            get => _personalInfoModel;
            set => SetProperty(ref _personalInfoModel, value);
        }

        public ObservableCollection<DesirePrograms> DesiresList
        {
            get => _desiresList;
            set => SetProperty(ref _desiresList, value);
        }

        public List<LookupValue> EducationalCountriesList
        {
            get => _educationalCountriesList;
            set => SetProperty(ref _educationalCountriesList, value);
        }

        public LookupValue SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // The value must not be null, because its Code is read before storing. The Code,
                // not the Id, is what PersonalInfoModel keeps, and LoadPersonalInfoAsync matches
                // on Code when restoring.
                PersonalInfoModel.CountryPreferParticipate = value.Code;
                SetProperty(ref _selectedCountry, value);
            }
        }

        public List<LookupValue> FutrueDomainsList
        {
            get => _futureDomainsList;
            set => SetProperty(ref _futureDomainsList, value);
        }

        public LookupValue SelectedFutureDomain
        {
            get => _selectedFutureDomain;
            set
            {
                // The domain Id is stored as a string. LoadPersonalInfoAsync parses it back with
                // int.Parse to find the matching entry in FutrueDomainsList.
                PersonalInfoModel.FutureSpecialty = value.Id.ToString();
                SetProperty(ref _selectedFutureDomain, value);
            }
        }

        public bool HasHealthProblemsBind
        {
            get => _hasHealthProblemsBind;
            set
            {
                // Maps the bound bool onto the model's numeric field: true stores 1 and false
                // stores 0.
                if (value)
                    PersonalInfoModel.HasHealthProblems = 1;
                else if (!value)
                    PersonalInfoModel.HasHealthProblems = 0;
                else
                    PersonalInfoModel.HasHealthProblems = null;
                SetProperty(ref _hasHealthProblemsBind, value);
            }
        }

        public string ProgramsInformationInstructions
        {
            get => _programsInformationInstructions;
            set => SetProperty(ref _programsInformationInstructions, value);
        }

        public bool ProgramsInformationInstructionsVisible
        {
            get => _programsInformationInstructionsVisible;
            set => SetProperty(ref _programsInformationInstructionsVisible, value);
        }

        public bool TermsApproved
        {
            get => _termsApproved;
            set
            {
                // Uses the incoming value, so submit becomes enabled only when the terms are
                // ticked and IsEditEnabled is already true at that moment.
                IsSubmitEnabled = value && IsEditEnabled;
                SetProperty(ref _termsApproved, value);
            }
        }

        public bool IsSubmitEnabled
        {
            get => _isSubmitEnabled;
            set => SetProperty(ref _isSubmitEnabled, value);
        }

        public Dictionary<string, string> ValidationsList
        {
            get => _validationsList;
            set => SetProperty(ref _validationsList, value);
        }

        /// <summary>
        /// Editing is allowed only while the registration status is New or Saved. RegistrationModel
        /// must already be assigned, because LoadExemptAsync reads RegistrationId.Value. The
        /// country and domain lists load here, before any step can call LoadPersonalInfoAsync,
        /// which looks values up in them.
        /// </summary>
        public async Task InitializeViewModelAsync()
        {
            // New application
            IsEditEnabled = RegistrationModel.RegistrationStatusID == (int)SofraaRegistrationStatuses.New || RegistrationModel.RegistrationStatusID == (int)SofraaRegistrationStatuses.Saved;

            await LoadExemptAsync();
            await ValidateSurveyAsync();
            await LoadEducationalCountriesAsync();
            await LoadFutureDomainsAsync();
        }

        /// <summary>
        /// Each title is passed through Translate before the step indicator shows it.
        /// </summary>
        public override string[] StepIndicatorTitles =>
            new string[] {
                "Partial Exemption".Translate().Translate(),
                "Personal Information".Translate().Translate(),
                "Desires and questionnaire".Translate().Translate(),
                "Educational data".Translate().Translate()
            };

        /// <summary>
        /// The wizard has five entries: exemption, personal info, desires, and two educational
        /// steps that NavigateNextAsync treats as indexes 3 and 4.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new WizardViewNavigationStatus[]
        {
            new WizardViewNavigationStatus(typeof(_ExemptionStep), true),
            new WizardViewNavigationStatus(typeof(_PersonalInfoStep), true),
            new WizardViewNavigationStatus(typeof(_DesireStep), true),
            new WizardViewNavigationStatus(typeof(_EducationalInfoStep), true),
            new WizardViewNavigationStatus(typeof(_EducationalInfoStep2))
        };

        /// <summary>
        /// A new AsyncCommand is built on each read, and it routes the forward button through
        /// NavigateNextAsync instead of advancing directly.
        /// </summary>
        public override ICommand MoveToNext => new AsyncCommand(NavigateNextAsync);

        /// <summary>
        /// Any early return leaves the wizard on the current step. Only reaching the base
        /// MoveToNext at the end advances it.
        /// </summary>
        private async Task NavigateNextAsync()
        {
            try
            {
                ValidationsList.Clear();

                // The current user is stamped on the registration before any step saves, so every
                // branch below sends a user-owned record.
                RegistrationModel.UserID = CurrentUser.ID;

                // Saving exemption page
                if (this.CurrentIndex == 0)
                {
                    // The registration is saved first with status Saved. It is then reloaded so
                    // that RegistrationId and DesireId come from the stored record.
                    // LoadPersonalInfoAsync and the exemption save both depend on those ids.
                    if (!await SaveRegistrationAsync())
                        return;
                    await LoadRegistrationAsync();

                    await LoadPersonalInfoAsync();

                    // Only if not submitted
                    ExemptModel.RegistrationID = RegistrationModel.RegistrationId;
                    if (IsEditEnabled)
                    {
                        if (!await SaveExemptiontAsync())
                            return;
                    }
                }

                // Saving personal information
                else if (this.CurrentIndex == 1)
                {
                    // When the survey is shown, the step is blocked until the count of selected
                    // answers is at least one.
                    if (HasQuestions && HowKnowAnswers.Count(it => it.IsSelected) < 1)
                    {
                        await UserDialogs.Instance.AlertAsync("You must pick 3 'How did you know about us' answers at least".Translate());
                        return;
                    }

                    // All personal-info rules are checked before saving. The survey is sent only
                    // after the personal info saves, and its result is not checked here. The
                    // desires and the instruction link for the next step load afterwards.
                    await ValidatePersonalInfoAsync();
                    if (ValidationsList.Any())
                        return;

                    if (!await SavePersonalInfoAsync())
                        return;

                    // Save survey answers
                    await SendSurveyAsync();

                    await LoadDesiresProgramsAsync();
                    await LoadProgramsInformationInstructionsAsync();
                }

                // Saving desires
                else if (this.CurrentIndex == 2)
                {
                    // Dictionary raises no change notifications itself, so the property change is
                    // raised by name here to refresh bindings when the desire save fails.
                    if (!await SaveDesiresAsync())
                    {
                        OnPropertyChanged("ValidationsList");
                        return;
                    }
                }

                else if (this.CurrentIndex == 3)
                {
                    // This step only validates; nothing is saved here. PersonalInfoModel carries
                    // the edits on to step 4, which saves them.
                    await ValidateEducationalInfoAsync();
                    if (ValidationsList.Any())
                        return;
                    if (!Validator.CheckNullValidSaudiMobileNumber(PersonalInfoModel.SchoolmasterMobile))
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please enter a valid Schoolmaster Mobile number.".Translate());
                        return;
                    }
                }

                else if (this.CurrentIndex == 4)
                {
                    // Step 4 validates the second educational page and then saves
                    // PersonalInfoModel through SaveEducationInfoAsync.
                    await ValidateEducationalInfo2Async();
                    if (ValidationsList.Any())
                        return;
                    if (!await SaveEducationInfoAsync())
                        return;
                }

                // Reached only after the current step's checks and saves succeed.
                base.MoveToNext.Execute(default(object));
            }
            catch (Exception e)
            {
                // Any exception from a load, save or lookup, such as a failed First() match, is
                // reported to AppCenter and shown as a generic Arabic error. The wizard does not
                // advance.
                Crashes.TrackError(e);
                await UserDialogs.Instance.NewAlertAsync("تعذر إتمام العملية", "خطأ");
            }
        }

        // Step 2: Personal info validation
        private async Task ValidatePersonalInfoAsync()
        {
            // Every rule below runs even after an earlier one fails, so several fields can be
            // flagged in one pass, each with its own alert.
            if (PersonalInfoModel.PassportEnglishName.IsEmpty())
            {
                ValidationsList["PassportEnglishName"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("The English name has to be written".Translate());
            }

            // Passport number and expiry are required only when HasPassport is exactly true; null
            // or false skips both.
            if (PersonalInfoModel.HasPassport == true)
            {
                if (PersonalInfoModel.PassportNumber.IsEmpty())
                {
                    ValidationsList["PassportNumber"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("رقم الجواز مطلوب");
                }
                // DateTime.MinValue counts as missing because LoadPersonalInfoAsync stores
                // MinValue when the saved expiry string fails to parse.
                if (PersonalInfoModel.PassportExpiryAsDateTime == null
                    || PersonalInfoModel.PassportExpiryAsDateTime == DateTime.MinValue)
                {
                    ValidationsList["PassportExpiryDate"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("تاريخ انتهاء الجواز مطلوب");
                }
            }

            // Details are demanded only when the health-problems switch is on.
            if (HasHealthProblemsBind && PersonalInfoModel.HealthProblemsDetails.IsEmpty())
            {
                ValidationsList["HealthProblemsDetails"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("تفاصيل المشاكل الصحية مطلوبة");
            }

            // Only null fails this check, so an explicit false answer about a companion is
            // accepted.
            if (PersonalInfoModel.CanProvideCompanion == null)
            {
                ValidationsList["CanProvideCompanion"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("Please select if you can provide a companion".Translate());
            }
        }

        // Step 4: Educational info validation
        private async Task ValidateEducationalInfoAsync()
        {
            // The competition name, prize and year are required only when
            // HasInternationalProgramsBefore is exactly true. Whitespace-only text counts as empty
            // because it is trimmed first.
            if (PersonalInfoModel.HasInternationalProgramsBefore == true)
            {
                if (string.IsNullOrEmpty(PersonalInfoModel.InternationalProgramsBeforeName?.Trim()))
                {
                    ValidationsList["InternationalProgramsBeforeName"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("اسم المسابقة مطلوب");
                }
                if (string.IsNullOrEmpty(PersonalInfoModel.InternationalProgramsBeforePrize?.Trim()))
                {
                    ValidationsList["InternationalProgramsBeforePrize"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("اسم الجائزة مطلوب");
                }
                // The year must be present and at least 1900. For example, 1899 is flagged and
                // 1900 passes.
                if (PersonalInfoModel.InternationalProgramsBeforeYear == null || PersonalInfoModel.InternationalProgramsBeforeYear < 1900)
                {
                    ValidationsList["InternationalProgramsBeforeYear"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("سنة المسابقة مطلوب");
                }
            }

            if (PersonalInfoModel.HasCertificatesfromPreviousParticipates == true && string.IsNullOrEmpty(PersonalInfoModel.CertificatesfromPreviousParticipatesDetails?.Trim()))
            {
                ValidationsList["CertificatesfromPreviousParticipatesDetails"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("اسماء الشهادات مطلوبة");
            }

            if (PersonalInfoModel.HasScientificResearchBefore == true && string.IsNullOrEmpty(PersonalInfoModel.ScientificResearchBeforeDetails?.Trim()))
            {
                ValidationsList["ScientificResearchBeforeDetails"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("يجب إدخال اسم البحث ومجاله");
            }

            // An Id of 0 means no domain was picked. The initial SelectedFutureDomain is a new
            // LookupValue and is flagged unless replaced by a real selection.
            if (SelectedFutureDomain.Id == 0)
            {
                ValidationsList["SelectedFutureDomain"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("يجب إدخال المجال الذي ترغب التخصص به");
            }
        }

        // Step 5: Educational info further validation
        private async Task ValidateEducationalInfo2Async()
        {
            // Unlike the earlier validators, this one stops at the first failure, so at most one
            // field is flagged and one alert is shown per pass. The country is checked first, then
            // the ten-year answer. Country Ids start at 1 in LoadEducationalCountriesAsync, so 0
            // means nothing selected.
            if (SelectedCountry.Id == 0)
            {
                ValidationsList["SelectedCountry"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("البلد مطلوبة");
                return;
            }
            else if (string.IsNullOrEmpty(PersonalInfoModel.YourselfAfterTenYears?.Trim()))
            {
                ValidationsList["YourselfAfterTenYears"] = "Required field".Translate();
                await UserDialogs.Instance.NewAlertAsync("اين ترى نفسك بعد عشر سنوات مطلوب");
                return;
            }

            // For each test taken, the score text is checked before the attachment. If the score
            // is missing, the attachment is not checked in that pass.
            if (PersonalInfoModel.HasIELTSBefore == true)
            {
                if (string.IsNullOrEmpty(PersonalInfoModel.IELTSDetails?.Trim()))
                {
                    ValidationsList["IELTSDetails"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("درجة IELTS مطلوبة");
                    return;
                }
                else if (PersonalInfoModel.IELTSAttachmentUrl.IsEmpty())
                {
                    ValidationsList["IELTSAttachmentUrl"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("IELTS مطلوب ملف");
                    return;
                }
            }

            if (PersonalInfoModel.HasSATBefore == true)
            {
                if (string.IsNullOrEmpty(PersonalInfoModel.SATDetails?.Trim()))
                {
                    ValidationsList["SATDetails"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("درجة SAT مطلوبة");
                    return;
                }
                else if (PersonalInfoModel.SATAttachmentUrl.IsEmpty())
                {
                    ValidationsList["SATAttachmentUrl"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("SAT مطلوب ملف");
                    return;
                }
            }

            if (PersonalInfoModel.HasTOEICBefore == true)
            {
                if (string.IsNullOrEmpty(PersonalInfoModel.HasTOEICBeforeDetail?.Trim()))
                {
                    ValidationsList["HasTOEICBeforeDetail"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("درجة TOEIC مطلوبة");
                    return;
                }
                else if (PersonalInfoModel.TOEICAttachmentUrl.IsEmpty())
                {
                    ValidationsList["TOEICAttachmentUrl"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("TOEIC مطلوب ملف");
                    return;
                }
            }

            // The TOEFL branch has no return statements, but it is the last check, so it still
            // flags at most one field.
            if (PersonalInfoModel.HasTOEFLBefore == true)
            {
                if (string.IsNullOrEmpty(PersonalInfoModel.TOEFLDetails?.Trim()))
                {
                    ValidationsList["TOEFLDetails"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("درجة TOEFL مطلوبة");
                }
                else if (PersonalInfoModel.TOEFLAttachmentUrl.IsEmpty())
                {
                    ValidationsList["TOEFLAttachmentUrl"] = "Required field".Translate();
                    await UserDialogs.Instance.NewAlertAsync("TOEFL مطلوب ملف");
                }
            }
        }

        /// <summary>
        /// Reached when the base wizard moves past its last item. The Submitted status is set only
        /// on PersonalInfoModel before the educational save.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            PersonalInfoModel.RegistrationStatusID = (int)SofraaRegistrationStatuses.Submitted;

            // On failure the save method has already shown the server message and the wizard stays
            // where it is. On success the index resets and the thank-you page replaces the current
            // page.
            if (await SaveEducatinInfoAsync())
            {
                CurrentIndex = 0;
                var page = new ThankYouPage("سيتم موافاتكم بعد معالجة الطلب", "العودة", "تمت العملية بنجاح");
                await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, page);
            }
        }

        /// <summary>
        /// Replaces RegistrationModel with the server copy for the current user, whose
        /// RegistrationId and DesireId later steps read.
        /// </summary>
        public async Task LoadRegistrationAsync()
        {
            RegistrationModel = (await _registrationClient.GetRegisterationAsync(CurrentUser.ID)).ResultObject;
        }

        /// <summary>
        /// Requires RegistrationModel.DesireId to have a value. DesireId and CreatedBy are
        /// re-stamped on the loaded model before it is edited.
        /// </summary>
        public async Task LoadPersonalInfoAsync()
        {
            PersonalInfoModel = (await _registrationClient.GetPersonalInformationsAsync(RegistrationModel.DesireId.Value, CurrentUser.ID)).ResultObject;
            PersonalInfoModel.DesireId = RegistrationModel.DesireId;
            PersonalInfoModel.CreatedBy = CurrentUser.ID;
            DateTime passportExpiryDate;
            // The stored expiry is a "yyyy-MM-dd" string. If parsing fails, the out value stays
            // DateTime.MinValue, which ValidatePersonalInfoAsync then treats as missing. A value
            // such as "2030-05-01" becomes 1 May 2030.
            DateTime.TryParseExact(PersonalInfoModel.PassportExpiryDate, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.AssumeLocal, out passportExpiryDate);
            PersonalInfoModel.PassportExpiryAsDateTime = passportExpiryDate;
            HasHealthProblemsBind = (PersonalInfoModel.HasHealthProblems == 1) ? true : false;
            // Restores the saved selections through the selector properties so their setters write
            // back into the model. First() throws when no list entry matches, and the caller's
            // catch handles it.
            if (!string.IsNullOrEmpty(PersonalInfoModel.FutureSpecialty))
                SelectedFutureDomain = FutrueDomainsList.First(it => it.Id == int.Parse(PersonalInfoModel.FutureSpecialty));

            if (!string.IsNullOrEmpty(PersonalInfoModel.CountryPreferParticipate))
                SelectedCountry = EducationalCountriesList.First(it => it.Code == PersonalInfoModel.CountryPreferParticipate);
        }

        /// <summary>
        /// If the server returns no list, the previous DesiresList is kept.
        /// </summary>
        public async Task LoadDesiresProgramsAsync()
        {
            var response = await _desiresClient.GetDesireProgramsAsync(CurrentUser.ID);
            if (response.ResultObject != null)
            {
                DesiresList = new ObservableCollection<DesirePrograms>(response.ResultObject);
                // Every loaded desire is marked complete, which is what SaveDesiresAsync checks
                // before sending.
                DesiresList.ForEach(it => it.IsComplete = true);
            }
        }

        /// <summary>
        /// Reads RegistrationId.Value, so the registration must already carry an id.
        /// </summary>
        public async Task LoadExemptAsync()
        {
            ExemptModel = (await _registrationClient.GetExemptionRequestForStudentAsync(RegistrationModel.RegistrationId.Value)).ResultObject;

            // Apply default
            if (ExemptModel.RegistrationID == 0)
            {
                // A RegistrationID of 0 on the returned model is treated as "no saved exemption",
                // and the listed category flags are set to false instead of being left unset.
                ExemptModel.IsFamiliesRegisteredInSocialSecurity = false;
                ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument = false;
                ExemptModel.IsRelatedTheFollowingcategories = false;
                ExemptModel.IsSonsOfMartyrs = false;
            }
        }

        /// <summary>
        /// Sets the current service and loads the education levels. It then passes the user's
        /// registration response through CheckApiResponse with the listed status codes marked as
        /// ignored. The checked result is not stored, and the lambda returns 0.
        /// </summary>
        public async Task LoadOldRegistrationAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                CurrentService = ServicesEnum.Sofraa;
                EducationalLevels = await LoadEducationalLevels();

                var registrationResult = await SharedCommands.CheckApiResponse(await _registrationClient.GetRegisterationAsync(CurrentUser.ID), ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");

                return 0;
            });
        }

        private async Task LoadEducationalCountriesAsync()
        {
            var result = await _registrationClient.GetEducationalCountriesAsync();
            // Ids are assigned from list position, starting at 1. A real selection therefore never
            // has Id 0, which is the "not selected" test in ValidateEducationalInfo2Async. For
            // example, the third country gets Id 3.
            EducationalCountriesList = result.ResultObject.Select((it, index) => new LookupValue
            {
                Code = it.ConstantCode,
                Name = it.ConstantName,
                EnglishName = it.ConstantName,
                Id = index + 1
            }).ToList();
        }

        private async Task LoadFutureDomainsAsync()
        {
            var result = await _registrationClient.GetAllFutureDomains();
            // The server's domain ID becomes the lookup Id, and the domain name fills Name,
            // EnglishName and Code.
            FutrueDomainsList = result.ResultObject.Select(it => new LookupValue
            {
                Id = it.ID,
                EnglishName = it.DomainName,
                Name = it.DomainName,
                Code = it.DomainName
            }).ToList();
        }

        private async Task LoadProgramsInformationInstructionsAsync()
        {
            var result = await _desiresClient.GetProgramsInformationInstructionsAsync();
            ProgramsInformationInstructions = result.ResultObject.ToString();
            // The instructions text is later opened as a URI by
            // OpenProgramsInformationInstructionsAsync. The button is visible only when the text
            // is non-empty.
            ProgramsInformationInstructionsVisible = string.IsNullOrEmpty(ProgramsInformationInstructions) ? false : true;
        }

        #region Saving actions

        /// <summary>
        /// Each save method returns false after showing the server's ResultMessage whenever
        /// ResultCode differs from the success code. Callers use that bool to stop without showing
        /// a second alert.
        /// </summary>
        private async Task<bool> SaveRegistrationAsync()
        {
            RegistrationModel.RegistrationStatusID = (int)SofraaRegistrationStatuses.Saved;
            // Every registration save marks the record Saved and sets this exemption status code.
            // SubmitAsync changes RegistrationStatusID beforehand, but this line overwrites it.
            RegistrationModel.ExemptionStatusCode = "ESC01";
            var result = await _registrationClient.SaveRegisterationAsync(RegistrationModel);

            if (result.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage);
                return false;
            }

            return true;
        }

        public async Task<bool> SaveExemptiontAsync()
        {
            // A report URL is kept only when its category flag is exactly true. A null or false
            // flag clears the matching URL, so stale attachments are not sent.
            if (!(ExemptModel.IsFamiliesRegisteredInSocialSecurity == true))
                ExemptModel.FamiliesRegisteredInSocialSecurityReportURL = null;
            if (!(ExemptModel.IsRelatedToCharities == true))
                ExemptModel.RelatedToCharitiesReportURL = null;
            if (!(ExemptModel.IsSonsOfMartyrs == true))
                ExemptModel.SonsOfMartyrsReportURL = null;
            if (!(ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true))
                ExemptModel.HavingLegalStatusAsInsolvencyInstrumentReportURL = null;

            ExemptModel.CreatedBy = CurrentUser.ID;
            ExemptModel.RegistrationID = RegistrationModel.RegistrationId;

            var result = await _registrationClient.SaveExemptionRequestAsync(ExemptModel);

            if (result.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage);
                return false;
            }

            return true;
        }

        private async Task<bool> SavePersonalInfoAsync()
        {
            // Converts the picked expiry back to the "yyyy-MM-dd" string the load step parses.
            // .Value throws if the date is null. A MinValue date is written as "0001-01-01".
            PersonalInfoModel.PassportExpiryDate = PersonalInfoModel.PassportExpiryAsDateTime.Value.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
            var result = await _registrationClient.SavePersonalInformationsAsync(PersonalInfoModel);

            if (result.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves through SavePersonalInformationsAsync after stamping RegistrationID.
        /// SaveEducatinInfoAsync below uses SaveEducationalInformationsAsync instead.
        /// </summary>
        private async Task<bool> SaveEducationInfoAsync()
        {
            PersonalInfoModel.RegistrationID = RegistrationModel.RegistrationId.Value;
            var result = await _registrationClient.SavePersonalInformationsAsync(PersonalInfoModel);

            if (result.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage);
                return false;
            }

            return true;
        }

        private async Task<bool> SaveDesiresAsync()
        {
            // Any desire with IsComplete false blocks the save before the server is called.
            if (DesiresList.Any(it => it.IsComplete == false))
            {
                await UserDialogs.Instance.AlertAsync("You must select all desires".Translate());
                return false;
            }

            // The whole ordered list is sent together with the registration and user ids, so the
            // current Order values are what the server receives.
            var result = await _desiresClient.SaveDesireProgramsAsync(DesiresList, RegistrationModel.RegistrationId.Value, CurrentUser.ID);

            if (result.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Used by EndOfWizard and by SubmitAsync from index 3 onward. It sends PersonalInfoModel
        /// to the educational-information endpoint.
        /// </summary>
        private async Task<bool> SaveEducatinInfoAsync()
        {
            PersonalInfoModel.RegistrationID = RegistrationModel.RegistrationId.Value;
            var result = await _registrationClient.SaveEducationalInformationsAsync(PersonalInfoModel);

            if (result.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage);
                return false;
            }

            return true;
        }

        #endregion Saving actions

        public ICommand OpenProgramsInformationInstructionsCommand => new AsyncCommand(OpenProgramsInformationInstructionsAsync);

        /// <summary>
        /// Passes the instructions text to the system launcher, which opens it as a URI.
        /// </summary>
        private async Task OpenProgramsInformationInstructionsAsync()
        {
            await Launcher.OpenAsync(ProgramsInformationInstructions);
        }

        // Desire reorder
        public Command<DesirePrograms> ShowDesireDetailsCommand => new Command<DesirePrograms>(ShowDesireDetails);

        /// <summary>
        /// Both commands shift the order of the whole list by one place, wrapping at the ends. The
        /// tapped item only triggers the shift.
        /// </summary>
        public Command<DesirePrograms> MoveUpCommand => new Command<DesirePrograms>(item => ChangeDesireOrder(item, -1));

        public Command<DesirePrograms> MoveDownCommand => new Command<DesirePrograms>(item => ChangeDesireOrder(item, 1));

        private void ShowDesireDetails(DesirePrograms item)
        {
            SharedCommands.ShowAlertCommand.Execute(item.Name);
        }

        /// <summary>
        /// The desire argument is not read. Every item's Order moves by step and wraps between 1
        /// and the current maximum. For example, orders 1,2,3 with step -1 become 0,1,2, then 0
        /// wraps to 3, giving 3,1,2, and the list is re-sorted to show the former second item
        /// first.
        /// </summary>
        private void ChangeDesireOrder(DesirePrograms desire, int step)
        {
            // The maximum is taken before any Order changes, so the wrap bounds stay fixed during
            // the loop.
            var maxOrder = DesiresList.Max(it => it.Order);

            foreach (var desireItem in DesiresList)
            {
                desireItem.Order = desireItem.Order + step;

                if (desireItem.Order > maxOrder)
                    desireItem.Order = 1;
                else if (desireItem.Order < 1)
                    desireItem.Order = maxOrder;
            }

            DesiresList = new ObservableCollection<DesirePrograms>(DesiresList.OrderBy(it => it.Order));
            OnPropertyChanged("DesiresList");
        }

        public AsyncCommand<DesirePrograms> OpenOrderListCommand => new AsyncCommand<DesirePrograms>(OpenOrderListAsync);

        /// <summary>
        /// Offers the existing Order values as choices. Picking one swaps orders with the desire
        /// that holds it, so the set of Order values is unchanged.
        /// </summary>
        private async Task OpenOrderListAsync(DesirePrograms desire)
        {
            var options = DesiresList.OrderBy(it => it.Order).Select(it => it.Order.ToString()).ToArray();
            // Cancel returns the cancel text, and the current-order button returns its own text.
            // Neither parses as a number.
            var result = await Application.Current.MainPage.DisplayActionSheet($"{desire.Order}- {desire.Name}", "إلغاء", $"الترتيب الحالي {desire.Order}", options);
            try
            {
                var oldOrder = desire.Order;
                // A non-numeric choice makes int.Parse throw, and the empty catch ends the method
                // with no change. A missing match for the chosen order also lands in the catch.
                var newOrder = int.Parse(result);
                if (oldOrder == newOrder)
                    return;
                var desireToSwitch = DesiresList.FirstOrDefault(it => it.Order == newOrder);
                desire.Order = newOrder;
                desireToSwitch.Order = oldOrder;
                DesiresList = new ObservableCollection<DesirePrograms>(DesiresList.OrderBy(it => it.Order));
            }
            catch (Exception)
            { }
        }

        public AsyncCommand<DesirePrograms> DesireTappedCommand => new AsyncCommand<DesirePrograms>(DesireTappedAsync);

        private async Task DesireTappedAsync(DesirePrograms args)
        {
            await PopupNavigation.Instance.PushAsync(new DesireDetailsPopup(args), true);
        }

        public Command<DesirePrograms> DesireDragCommand => new Command<DesirePrograms>(DesireDrag);

        private void DesireDrag(DesirePrograms item)
        {
            currentDragDesire = item;
        }

        public Command<DesirePrograms> DesireDroppedCommand => new Command<DesirePrograms>(DesireDropped);

        /// <summary>
        /// Swaps Order values between the dragged desire and the one it is dropped on, then
        /// rebuilds the list sorted by Order. Dropping onto an item with the same order does
        /// nothing.
        /// </summary>
        private void DesireDropped(DesirePrograms item)
        {
            var currentOrder = currentDragDesire.Order;
            var replacedOrder = item.Order;

            if (currentOrder == replacedOrder)
                return;

            item.Order = currentOrder;
            currentDragDesire.Order = replacedOrder;

            var newDesiresList = DesiresList.OrderBy(it => it.Order);
            DesiresList = new ObservableCollection<DesirePrograms>(newDesiresList);
        }

        // Temp Save
        public AsyncCommand TempSaveCommand => new AsyncCommand(async () => await SubmitAsync((int)SofraaRegistrationStatuses.Saved));

        // Submit
        public AsyncCommand SendData => new AsyncCommand(async () => await SubmitAsync((int)SofraaRegistrationStatuses.Submitted));

        // Save stage and move to next stage
        private async Task SubmitAsync(int status)
        {
            // The step-5 checks run only on step 5, so a draft from an earlier step saves without
            // its country and ten-year answer.
            ValidationsList.Clear();

            // Validation before a draft or submit covers only step 4's fields, and only when the
            // wizard is on step 4.
            if (CurrentIndex == 4) await ValidateEducationalInfo2Async();
            if (ValidationsList.Any())
                return;

            var thankyouMessage = "تم الحفظ بنجاح";

            // A final submit also needs approved terms and a yes on the confirmation dialog. A
            // draft save needs neither.
            if (status == (int)SofraaRegistrationStatuses.Submitted)
            {
                thankyouMessage = "تم ارسال الطلب بنجاح";

                if (!TermsApproved)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب الموافقة على الشروط");
                    return;
                }

                if (!await UserDialogs.Instance.NewConfirmAsync("هل أنت متأكد من الإرسال؟", null, "نعم", "لا"))
                    return;
            }

            // The chosen status is copied onto both models before any save runs.
            RegistrationModel.RegistrationStatusID = status;
            PersonalInfoModel.RegistrationStatusID = status;

            // Each save starts running as soon as it is called and added, so the selected saves
            // run concurrently rather than one after another.
            var tasks = new List<Task<bool>>();

            // Saves accumulate with the current step. Index 0 saves registration and exemption.
            // Index 1 adds personal info and survey. Index 2 adds desires. Index 3 or 4 adds
            // educational info. For example, at index 2 five saves run.
            if (CurrentIndex >= 0)
            {
                tasks.Add(SaveRegistrationAsync());
                tasks.Add(SaveExemptiontAsync());
            }

            if (CurrentIndex > 0)
            {
                tasks.Add(SavePersonalInfoAsync());
                tasks.Add(SendSurveyAsync());
            }

            if (CurrentIndex > 1)
            {
                tasks.Add(SaveDesiresAsync());
            }

            if (CurrentIndex > 2)
            {
                tasks.Add(SaveEducatinInfoAsync());
            }

            // Task.WhenAll waits for every save. Each failing save has already shown its own
            // alert.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var results = await Task.WhenAll(tasks);

                // Saved success
                if (results.All(it => it))
                {
                    // Only when every save returns true is the wizard reset and the thank-you page
                    // shown. Otherwise the user stays on the current step.
                    CurrentIndex = 0;
                    var page = new ThankYouPage(thankyouMessage, "العودة", thankyouMessage);
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, page);
                }

                return results;
            }, true);
        }

        /// <summary>
        /// True only when ValidateSurveyAsync found survey questions the user has not yet answered.
        /// It gates the survey check in step 1.
        /// </summary>
        public bool HasQuestions
        {
            get => _hasQuestions;
            set => SetProperty(ref _hasQuestions, value);
        }

        public List<LookupValue> HowKnowAnswers
        {
            get => _howKnowTypes;
            set => SetProperty(ref _howKnowTypes, value);
        }

        public bool OtherAnswerShown
        {
            get => _otherAnswerShown;
            set => SetProperty(ref _otherAnswerShown, value);
        }

        public string OtherHowDidYouKnow
        {
            get => _otherHowDidYouKnow;
            set => SetProperty(ref _otherHowDidYouKnow, value);
        }

        /// <summary>
        /// For the answer with Id 17, the free-text field's visibility is set to the opposite of
        /// that item's IsSelected as read when the command runs. The selected count is computed but
        /// not used for anything else.
        /// </summary>
        public ICommand HowKnowChanged => new Command<object>(async (parameter) =>
        {
            if (parameter != null)
            {
                var lookupValue = parameter as LookupValue;
                if (lookupValue != null && lookupValue.Id == 17)
                {
                    OtherAnswerShown = !lookupValue.IsSelected;
                }
            }

            var count = HowKnowAnswers.Count(a => a.IsSelected);
            ChangeCanSubmit();
        });

        private void ChangeCanSubmit()
        {
            var count = HowKnowAnswers.Count(a => a.IsSelected);
        }

        /// <summary>
        /// If the user has already answered this survey, the questions stay hidden. Any exception
        /// is swallowed, leaving HasQuestions at its previous value.
        /// </summary>
        public async Task ValidateSurveyAsync()
        {
            try
            {
                var userService = new UserService();
                if (await userService.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)ApplicationSurvey.Sofraa))
                {
                    HasQuestions = false;
                    return;
                }

                // Each survey entry becomes a selectable lookup value whose Id is later sent back
                // as the answer id.
                var serviceSurvey = await userService.GetSurveyQuestions();
                if (serviceSurvey != null && serviceSurvey.Any())
                {
                    HowKnowAnswers = new List<LookupValue>(serviceSurvey.Select(it => new LookupValue()
                    {
                        Id = it.Id,
                        Name = it.String
                    }));
                    HasQuestions = true;
                }
                else
                {
                    HasQuestions = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Send survey answers
        /// </summary>
        /// <returns></returns>
        private async Task<bool> SendSurveyAsync()
        {
            try
            {
                // With no list or nothing selected, it returns true so the survey never causes a
                // save in SubmitAsync to be counted as failed.
                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected))
                {
                    return true;
                }

                var userService = new UserService();
                // All selected answers go in one request under the HowDidYouKnow question for this
                // service.
                var request = new UserAnswerDto()
                {
                    ServiceId = (int)ApplicationSurvey.Sofraa,
                    UserId = (int)CurrentAppUser.ID,
                    UserAnswerDetails = new List<UserAnswerDetails>()
                };
                // Add survey answers
                foreach (var answer in HowKnowAnswers.Where(a => a.IsSelected).ToList())
                {
                    // Only the answer with Id 17, the one HowKnowChanged watches, carries the
                    // OtherHowDidYouKnow text. Every other answer sends null.
                    request.UserAnswerDetails.Add(new UserAnswerDetails()
                    {
                        AnswerId = answer.Id,
                        QuestionId = (int)QuestionId.HowDidYouKnow,
                        Other = answer.Id == 17 ? OtherHowDidYouKnow : null
                    });
                }

                // Submit
                return await userService.SurveySendAnswer(request);
            }
            catch (Exception ex)
            {
                // A failure is logged with the exception text and reported as false, which counts
                // as a failed save in SubmitAsync.
                App.LogEvent(LoginEventsNames.TamayozSurveyFailed, ex.ToString());
                return false;
            }
        }
    }
}
