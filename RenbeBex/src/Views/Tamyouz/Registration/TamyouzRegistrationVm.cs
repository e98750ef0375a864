/*
 * Drives a three-step registration wizard for the excellence program: it loads an existing
 * registration or builds a new one from the signed-in user, mirrors its score fields into
 * view-bound selections, checks each step and saves it through the registration client.
 * InitializeDataAsync must run first, because nearly every command reads Registration and
 * SelectedEnglishDegrees. Scores travel in two directions: BindDegreesList fills the editable
 * degree list and grade selections from Registration, and BindRegisterationFromDegreesList writes
 * them back before every save. Each step command validates, then calls SaveStepAsync. That saves
 * the current step number, and SendRegistrationCommand later submits the whole record with a
 * different status.
 */
using RegisterationClient = RenbeBex.Services.TamayuzService.Client.Client.RegisterationClient;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Controls;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.LookupService;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Views.Tamyouz.Registration
{
    /// <summary>
    /// View model for the wizard pages; the base class supplies navigation members such as
    /// MoveToNext, CurrentIndex and IsEditEnabled, which the step commands use.
    /// </summary>
    public class TamyouzRegistrationVm : NavigableVmWithTalvavia
    {
        #region Private fields
        private bool _conditionsAccepted;
        /// <summary>
        /// Created only when ValidateBeforeNext succeeds; PersonalDataEditGoNext relies on it
        /// having been created by then.
        /// </summary>
        private RegistrationValidator _registrationValidator;
        private readonly LookupService _lookupService = new LookupService();
        private readonly RegisterationClient _registrationClient = new RegisterationClient();
        private readonly LookupClient _lookupClient = new LookupClient();
        private RenbeBex.Services.TamayuzService.Contracts.Registeration _registration;
        private string _termsUrl;
        private LookupValue _selectedTrack;
        private List<LookupValue> _englishDegreeTypes;
        /// <summary>
        /// Full fixed catalogue of English test types; SelectedEnglishDegrees holds the ones the
        /// user has already added, each with a score.
        /// </summary>
        private List<LookupValue> _allenglishDegreeTypes;
        /// <summary>
        /// Pixel height of the degree list; it is recomputed as (count + 1) * 80 whenever the list
        /// changes.
        /// </summary>
        private int _degreesListHeight = 100;
        private List<LookupValue> _gradeScoreTypes;
        private bool _hasPassport;
        private LookupValue _selected9thScoreType;
        private LookupValue _selected10thScoreType;
        private LookupValue _selected9thSymbol;
        private LookupValue _selected10thSymbol;
        private LookupValue _selectedEnglishDegree;
        /// <summary>
        /// Score typed for the degree being added; zero means no score yet and is rejected by
        /// AddDegreeToList.
        /// </summary>
        private decimal _selectedEnglishDegreeScore;
        private List<LookupValue> _symbols;
        private UserFullInfoParentAndBank _userFullInfoParentAndBank;
        private bool _hasQuestions;
        private List<LookupValue> _howKnowTypes;
        private bool _otherAnswerShown;
        private string _otherHowDidYouKnow;


        public bool HasPassport { get => _hasPassport; set => SetProperty(ref _hasPassport, value); }
        public List<LookupValue> EnglishDegreeTypes { get => _englishDegreeTypes; set => SetProperty(ref _englishDegreeTypes, value); }
        public List<LookupValue> GradeScoreTypes { get => _gradeScoreTypes; set => SetProperty(ref _gradeScoreTypes, value); }
        public List<LookupValue> Symbols { get => _symbols; set => SetProperty(ref _symbols, value); }
        public LookupValue Selected9thScoreType { get => _selected9thScoreType; set => SetProperty(ref _selected9thScoreType, value); }
        public LookupValue Selected10thScoreType { get => _selected10thScoreType; set => SetProperty(ref _selected10thScoreType, value); }
        public LookupValue Selected9thSymbol { get => _selected9thSymbol; set => SetProperty(ref _selected9thSymbol, value); }
        public LookupValue Selected10thSymbol { get => _selected10thSymbol; set => SetProperty(ref _selected10thSymbol, value); }

        /// <summary>
        /// Picker source that offers only the test types not yet in SelectedEnglishDegrees. For
        /// example, with SAT (1) and IELTS (3) already added, it yields TOEFL, TOEIC and DUOLINGO.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadEnglishDegreeTypes => async () => LookupListResultG.ConvertList(new ApiResultG<List<LookupValue>>
        {
            ResultObject = _allenglishDegreeTypes
            .Where(a => !SelectedEnglishDegrees.Any(b => b.DegreeID == a.Id)).ToList()
        });

        public int DegreesListHeight
        {
            get { return _degreesListHeight; }
            set => SetProperty(ref _degreesListHeight, value);
        }

        /// <summary>
        /// Editable list of tests and scores. Its DegreeID values 1–5 map to the SAT, TOEFL, IELTS,
        /// TOEIC and DUOLINGO fields of Registration in both bind methods.
        /// </summary>
        public ObservableCollection<EnglishDegree> SelectedEnglishDegrees { get; set; }

        public LookupValue SelectedEnglishDegree
        {
            get => _selectedEnglishDegree;
            set => SetProperty(ref _selectedEnglishDegree, value);
        }

        public decimal SelectedEnglishDegreeScore
        {
            get => _selectedEnglishDegreeScore;
            set => SetProperty(ref _selectedEnglishDegreeScore, value);
        }
        #endregion

        /// <summary>
        /// Builds the fixed lookup lists locally instead of fetching them, so their Ids must stay
        /// in step with the switch statements and the hard-coded DegreeIDs elsewhere in this class.
        /// </summary>
        public TamyouzRegistrationVm() : base(ServicesEnum.Tamayoz)
        {
            SelectedEnglishDegrees = new ObservableCollection<EnglishDegree>();

            _allenglishDegreeTypes = new List<LookupValue>
            {
                new LookupValue(){ Name ="SAT score",Id=1 },
                new LookupValue(){ Name ="TOEFL score",Id=2 },
                new LookupValue(){ Name="IELTS score",Id=3 },
                new LookupValue(){ Name="TOEIC score",Id=4 },
                new LookupValue(){ Name="DUOLINGO score",Id=5 },
            };

            // Score type Ids drive the grade logic: 1 means a GPA out of 4.0, 2 a percentage out
            // of 100, and 3 a letter symbol from Symbols.
            GradeScoreTypes = new List<LookupValue>
            {
                new LookupValue(){ Name ="GPA (out of 4.0)",Id=1 },
                new LookupValue(){ Name ="Percentage (out of 100)",Id=2 },
                new LookupValue(){ Name ="Symbol",Id=3 }
            };

            // Both grades default to GPA, so ValidateGradesDataAsync can read their Id before the
            // user picks anything.
            Selected9thScoreType = GradeScoreTypes[0];
            Selected10thScoreType = GradeScoreTypes[0];

            Symbols = new List<LookupValue>
            {
                new LookupValue(){ Name ="A+",Id=1 },
                new LookupValue(){ Name ="A ",Id=2 },
                new LookupValue(){ Name ="A-",Id=3 },
                new LookupValue(){ Name ="B+",Id=4 },
                new LookupValue(){ Name ="B ",Id=5 },
                new LookupValue(){ Name ="B-",Id=6 },
                new LookupValue(){ Name ="C+",Id=7 },
                new LookupValue(){ Name ="C ",Id=8 },
                new LookupValue(){ Name ="C-",Id=9 },
                new LookupValue(){ Name ="D+",Id=10 },
                new LookupValue(){ Name ="D ",Id=11 },
                new LookupValue(){ Name ="D-",Id=12 },
                new LookupValue(){ Name ="F ",Id=13 }
            };
        }


        #region Methods
        /// <summary>
        /// Prepares the wizard: it loads user info, then either adopts the given registration or
        /// creates one pre-filled from the current user, and finally loads categories and the
        /// survey. Passing null starts a new, editable registration.
        /// </summary>
        public async Task InitializeDataAsync(RenbeBex.Services.TamayuzService.Contracts.Registeration registration)
        {
            // The cached profile replaces UserFullInfo only when one is returned; the mapping step
            // below then runs on whatever UserFullInfo holds.
            var user = await GlobalUserInfo.GetUserInfoAsync();

            if (user != null)
            {
                UserFullInfo = user;
            }

            UserFullInfo = await MapYassirInfoToEducationInfoAsync(UserFullInfo);
            // A new registration is always editable; an existing one is editable unless it is
            // flagged read-only.
            IsEditEnabled = registration == null || !registration.IsReadOnly;
            CurrentService = ServicesEnum.Tamayoz;
            EducationalLevels = await LoadEducationalLevels();

            var ibdaUser = SharedStatuses.Ibda.IbdaUser;
            // When no registration is passed, a new one copies identity, contact and age data from
            // the current user record.
            Registration = registration ?? new RenbeBex.Services.TamayuzService.Contracts.Registeration
            {
                User = new RenbeBex.Services.TamayuzService.Contracts.SystemUser
                {
                    ID = ibdaUser.ID,
                    UserID = ibdaUser.ID,
                    EnglishFamilyName = ibdaUser.EnglishFamilyName,
                    EnglishFirstName = ibdaUser.EnglishFirstName,
                    EnglishSecondName = ibdaUser.EnglishSecondName,
                    EnglishThirdName = ibdaUser.EnglishThirdName,
                    Nationality = ibdaUser.Nationality,
                    Mobile = ibdaUser.Mobile,
                    VerificationType = ibdaUser.VerificationType,
                    Age = ibdaUser.Age.ToInt()
                },
                EmailAddress = ibdaUser.Email,
                Mobile = ibdaUser.Mobile,
                IsSaudiMother = ibdaUser.IsSaudiMother ?? false
            };


            // A stored VerificationType of 0 is replaced with the user's current value, because
            // IsShowPassport reads the verification type to decide whether passport fields are
            // required.
            if (_registration.User.VerificationType == 0)
            {
                _registration.User.VerificationType = ibdaUser.VerificationType;
            }


            // The mobile number is always taken from the current user, even for an existing
            // registration.
            Registration.Mobile = ibdaUser.Mobile;
            if (registration != null)
            {
                try
                {
                    // Fills in the age when the stored one is missing or 0.
                    if (registration.User != null && (!registration.User.Age.HasValue || registration.User.Age == 0))
                    {
                        registration.User.Age = ibdaUser.Age.ToInt();
                    }
                }
                catch (Exception ex)
                {

                }
                Registration.SATScore = registration.SATScore;
                Registration.TOEFLScore = registration.TOEFLScore;
                Registration.IELTSScore = registration.IELTSScore;

                // Restores the academic track selection so EducationalDataGoNext writes the same
                // track back unless the user changes it.
                SelectedTrack = Registration.AcademicTracks;

                Registration.OtherExamScore = registration.OtherExamScore;

                // Rebuilds the degree list and the grade selections from the loaded score fields
                // before the grades page shows them.
                BindDegreesList();

                LoadExistingDataForSchool(registration);
            }
            else
            {
                // New registration: school and guardian details are copied from the mapped profile
                // when present, and SkypeID is filled from the email address.
                try
                {
                    if (UserFullInfo.userEducation != null)
                    {
                        Registration.SchoolEducationalLevel = new LookupValue { Id = UserFullInfo.userEducation.School.Grade.Id };
                        Registration.SchoolClass = UserFullInfo.userEducation.School.Class;
                        Registration.SchoolEnglishName = UserFullInfo.userEducation.School.SchoolEnglishName;
                    }
                    if (UserFullInfo.userGuardian != null)
                    {
                        Registration.User.EnglishFirstName = UserFullInfo.EnglishFirstName;
                        Registration.User.EnglishSecondName = UserFullInfo.EnglishSecondName;
                        Registration.User.EnglishThirdName = UserFullInfo.EnglishThirdName;
                        Registration.User.EnglishFamilyName = UserFullInfo.EnglishFamilyName;
                        Registration.GurdianEmailAddress = UserFullInfo.userGuardian.GuardianEmail;
                        Registration.GurdianMobileNumber = UserFullInfo.userGuardian.GuardianMobile;
                        Registration.SkypeID = Registration.EmailAddress;
                        Registration.GurdianName = UserFullInfo.userGuardian.GuardianFullName;
                    }
                }
                catch (Exception ex)
                {

                }
                // New registrations start with no TOEIC, DUOLINGO or other-exam score.
                Registration.TOEICScore = null;
                Registration.DUOLINGOScore = null;
                Registration.OtherExamScore = null;
            }

            // Loads the exceptional-category lookup into the registration; ResultObject is
            // enumerated directly here.
            var exceptionalCategoriesResult = await _lookupClient.GetExceptionalCategoriesAsync();
            Registration.ExceptionalCategories = exceptionalCategoriesResult.ResultObject.ToList();

            // Runs last and decides whether the "how did you know" survey is shown, through
            // HasQuestions.
            await this.ValidateSurvey();
        }

        /// <summary>
        /// Ends the wizard by popping the current page; CloseCommand uses the same path.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedStatuses.NavigationService.PopAsync();
        }

        /// <summary>
        /// The passport is required unless the current user's VerificationType is 2 or 3;
        /// ValidateEducationalDataAsync applies this rule.
        /// </summary>
        public bool IsShowPassport => CurrentUser.VerificationType != 2 && CurrentUser.VerificationType != 3;

        public LookupValue SelectedTrack { get => _selectedTrack; set => SetProperty(ref _selectedTrack, value); }
        public override string Title => "Excellence program".Translate();

        /// <summary>
        /// Three titles for the three data steps, which match CurrentIndex 0, 1 and 2 in
        /// StepSaveCommand.
        /// </summary>
        public override string[] StepIndicatorTitles => new[]
        {
            "بيانات التسجيل",
            "الدرجات",
            "المرفقات"
        };

        /// <summary>
        /// Wizard pages in order: educational data, grades, attachments, then terms. Their
        /// positions are the CurrentIndex values the save logic maps to step numbers 1–3.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_TamyouzEducationalData), true),
            new WizardViewNavigationStatus(typeof(_TamyouzGradesData), true),
            new WizardViewNavigationStatus(typeof(_TamyouzAttachments), true),
            new WizardViewNavigationStatus(typeof(_AcceptTermsAndConditions), false),
        };


        public RenbeBex.Services.TamayuzService.Contracts.Registeration Registration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }

        public bool IsSaudi => CurrentAppUser.IsSaudi;

        /// <summary>
        /// Mirrors the acceptance checkbox into the registration as the text "true" or "false", but
        /// only once Registration exists.
        /// </summary>
        public bool ConditionsAccepted
        {
            get => _conditionsAccepted;
            set
            {
                SetProperty(ref _conditionsAccepted, value);
                if (Registration != null)
                {
                    Registration.RequirementESignature = value ? "true" : "false";
                }
            }
        }

        /// <summary>
        /// Advances only when UpdateSchoolFromYasirAsync(false) returns true, and creates the
        /// validator that PersonalDataEditGoNext later uses.
        /// </summary>
        public ICommand ValidateBeforeNext => new Command(async () =>
        {
            if (await this.UpdateSchoolFromYasirAsync(false))
            {
                _registrationValidator = new RegistrationValidator(this);
                MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// Adds the chosen test and score to the list. The work is posted to the main thread, so
        /// the command's task finishes before the alerts or the list change happen.
        /// </summary>
        public ICommand AddDegreeToList => new AsyncCommand(async () =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // A null selection or an Id of 0 counts as "nothing chosen".
                if (SelectedEnglishDegree == null || SelectedEnglishDegree.Id == 0)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إختيار شهادة من القائمة", null, "OK".Translate());
                    return;
                }
                // A score of 0 is treated as missing, so a real score of zero cannot be added.
                if (SelectedEnglishDegreeScore == 0)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال درجة الإختبار", null, "OK".Translate());
                    return;
                }

                // No duplicate check happens here; LoadEnglishDegreeTypes keeps types that are
                // already added out of the picker list.
                SelectedEnglishDegrees.Add(new EnglishDegree
                {
                    DegreeID = SelectedEnglishDegree.Id,
                    DegreeName = SelectedEnglishDegree.Name,
                    DegreeValue = SelectedEnglishDegreeScore
                });

                // One extra row of 80 is reserved; for example, 2 degrees give (2 + 1) * 80 = 240.
                DegreesListHeight = (SelectedEnglishDegrees.Count + 1) * 80;

                // Clears the inputs so the next addition starts empty.
                SelectedEnglishDegree = null;
                SelectedEnglishDegreeScore = 0;
            });
        });

        /// <summary>
        /// Builds SelectedEnglishDegrees and the grade selections from the string score fields of
        /// Registration. It must run after Registration is set.
        /// </summary>
        public void BindDegreesList()
        {
            // A new collection replaces the old one, so entries added earlier are discarded.
            SelectedEnglishDegrees = new ObservableCollection<EnglishDegree>();
            // Each non-blank score field becomes one entry with its fixed DegreeID; for example,
            // SATScore "1400" becomes DegreeID 1 with value 1400.
            if (!string.IsNullOrWhiteSpace(Registration.SATScore))
            {
                SelectedEnglishDegrees.Add(new EnglishDegree
                {
                    DegreeName = "SAT score",
                    DegreeID = 1,
                    DegreeValue = Registration.SATScore.ToDecimal()
                });
            }

            if (!string.IsNullOrWhiteSpace(Registration.TOEFLScore))
            {
                SelectedEnglishDegrees.Add(new EnglishDegree
                {
                    DegreeName = "TOEFL score",
                    DegreeID = 2,
                    DegreeValue = Registration.TOEFLScore.ToDecimal()
                });
            }
            if (!string.IsNullOrWhiteSpace(Registration.IELTSScore))
            {
                SelectedEnglishDegrees.Add(new EnglishDegree
                {
                    DegreeName = "IELTS score",
                    DegreeID = 3,
                    DegreeValue = Registration.IELTSScore.ToDecimal()
                });
            }
            if (!string.IsNullOrWhiteSpace(Registration.TOEICScore))
            {
                SelectedEnglishDegrees.Add(new EnglishDegree
                {
                    DegreeName = "TOEIC score",
                    DegreeID = 4,
                    DegreeValue = Registration.TOEICScore.ToDecimal()
                });
            }
            if (!string.IsNullOrWhiteSpace(Registration.DUOLINGOScore))
            {
                SelectedEnglishDegrees.Add(new EnglishDegree
                {
                    DegreeName = "DUOLINGO score",
                    DegreeID = 5,
                    DegreeValue = Registration.DUOLINGOScore.ToDecimal()
                });
            }

            // Same height rule as when adding: for example, 3 loaded scores give 320.
            this.DegreesListHeight = (SelectedEnglishDegrees.Count + 1) * 80;

            // Saved score types and symbols are matched by Id against the local lists. An Id with
            // no match sets the selection to null, and an absent value keeps the constructor
            // default.
            if (Registration.GradeOf9THType != null)
            {
                Selected9thScoreType = GradeScoreTypes.FirstOrDefault(a => a.Id == Registration.GradeOf9THType.Id);
            }
            if (Registration.GradeOf10THType != null)
            {
                Selected10thScoreType = GradeScoreTypes.FirstOrDefault(a => a.Id == Registration.GradeOf10THType.Id);
            }
            if (Registration.GradeSymbolOf9TH != null)
            {
                Selected9thSymbol = Symbols.FirstOrDefault(a => a.Id == Registration.GradeSymbolOf9TH.Id);
            }
            if (Registration.GradeSymbolOf10TH != null)
            {
                Selected10thSymbol = Symbols.FirstOrDefault(a => a.Id == Registration.GradeSymbolOf10TH.Id);
            }
        }

        /// <summary>
        /// Reverse of BindDegreesList: it writes the list and grade selections back into
        /// Registration just before each save or send.
        /// </summary>
        public void BindRegisterationFromDegreesList()
        {
            // A test not in the list has its score field set to null, so removing a degree also
            // clears it from the saved record.
            if (SelectedEnglishDegrees.Any(a => a.DegreeID == 1))
            {
                Registration.SATScore = this.SelectedEnglishDegrees.FirstOrDefault(a => a.DegreeID == 1).DegreeValue.ToString();
            }
            else
            {
                Registration.SATScore = null;
            }
            if (SelectedEnglishDegrees.Any(a => a.DegreeID == 2))
            {
                Registration.TOEFLScore = this.SelectedEnglishDegrees.FirstOrDefault(a => a.DegreeID == 2).DegreeValue.ToString();
            }
            else
            {
                Registration.TOEFLScore = null;
            }
            if (SelectedEnglishDegrees.Any(a => a.DegreeID == 3))
            {
                Registration.IELTSScore = this.SelectedEnglishDegrees.FirstOrDefault(a => a.DegreeID == 3).DegreeValue.ToString();
            }
            else
            {
                Registration.IELTSScore = null;
            }

            if (SelectedEnglishDegrees.Any(a => a.DegreeID == 4))
            {
                Registration.TOEICScore = this.SelectedEnglishDegrees.FirstOrDefault(a => a.DegreeID == 4).DegreeValue.ToString();
            }
            else
            {
                Registration.TOEICScore = null;
            }
            if (SelectedEnglishDegrees.Any(a => a.DegreeID == 5))
            {
                Registration.DUOLINGOScore = this.SelectedEnglishDegrees.FirstOrDefault(a => a.DegreeID == 5).DegreeValue.ToString();
            }
            else
            {
                Registration.DUOLINGOScore = null;
            }

            // Copies the selections first, so the switch below can null out fields that do not
            // match the chosen type and override these copies.
            Registration.GradeOf9THType = Selected9thScoreType;
            Registration.GradeOf10THType = Selected10thScoreType;
            Registration.GradeSymbolOf9TH = Selected9thSymbol;
            Registration.GradeSymbolOf10TH = Selected10thSymbol;


            // Keeps only the field that matches the chosen type. For example, Id 2 (percentage)
            // nulls the GPA and the symbol, so a symbol picked earlier is not saved.
            if (Selected9thScoreType != null)
            {
                switch (Selected9thScoreType.Id)
                {
                    case 1:
                        Registration.GradePercentageOf9TH = null;
                        Registration.GradeSymbolOf9TH = null;
                        break;
                    case 2:
                        Registration.GradeGPAOf9TH = null;
                        Registration.GradeSymbolOf9TH = null;
                        break;
                    case 3:
                        Registration.GradePercentageOf9TH = null;
                        Registration.GradeGPAOf9TH = null;
                        break;
                }
            }

            // Same clearing rule for the 10th grade.
            if (Selected10thScoreType != null)
            {
                switch (Selected10thScoreType.Id)
                {
                    case 1:
                        Registration.GradePercentageOf10TH = null;
                        Registration.GradeSymbolOf10TH = null;
                        break;
                    case 2:
                        Registration.GradeGPAOf10TH = null;
                        Registration.GradeSymbolOf10TH = null;
                        break;
                    case 3:
                        Registration.GradePercentageOf10TH = null;
                        Registration.GradeGPAOf10TH = null;
                        break;
                }
            }

            var f = Registration.FamiliesRegisteredInSocialSecurityReportURL;
            var x = Registration.IsSonsOfMartyrs;
        }

        /// <summary>
        /// Removes the first entry whose DegreeID matches the parameter; if none matches, the list
        /// is left as it was.
        /// </summary>
        public AsyncCommand<int> RemoveDegreeFromList => new AsyncCommand<int>(async (int degreeId) =>
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The list is modified in place; the assignment back keeps the same collection
                // instance.
                var degrees = SelectedEnglishDegrees;
                degrees.Remove(degrees.FirstOrDefault(a => a.DegreeID == degreeId));
                SelectedEnglishDegrees = degrees;

                // Recomputes the height from the new count; for example, 1 remaining degree gives
                // 160.
                DegreesListHeight = (SelectedEnglishDegrees.Count + 1) * 80;

                SelectedEnglishDegree = null;
                SelectedEnglishDegreeScore = 0;
            });
        });



        /// <summary>
        /// Save-and-continue-later action: it runs the current step's command with the parameter
        /// false, which that command reads as "do not advance".
        /// </summary>
        public IAsyncCommand StepSaveCommand => new AsyncCommand(async () =>
        {
            // A status Id above 1 blocks any further changes; SendRegistrationCommand sets 2.
            if (Registration.RegisterationStatus != null && Registration.RegisterationStatus.Id > 1)
            {
                await UserDialogs.Instance.NewAlertAsync("عذراً لا يمكن التعديل على بيانات التسجيل", null, "OK".Translate());
                return;
            }

            // Only steps 0–2 have a save; on any other index nothing happens.
            switch (CurrentIndex)
            {
                case 0: EducationalDataGoNext.Execute(false); break;
                case 1: GradesGoNext.Execute(false); break;
                case 2: AttachmentsGoNext.Execute(false); break;
            }
        });

        /// <summary>
        /// Saves the current step and returns true only when the save succeeded and the wizard
        /// should advance.
        /// </summary>
        private async Task<bool> SaveStepAsync(bool goNext)
        {
            // When the user is not advancing, they are asked to confirm saving for later;
            // declining saves nothing.
            if (!goNext)
            {
                var result = await UserDialogs.Instance.ConfirmAsync("Do you want to save and complete later?".Translate(), null, "Yeah".Translate(), "No".Translate());
                if (!result) return false;
            }
            // Step saves always use status Id 1, which keeps the record editable under the status
            // check above.
            Registration.RegisterationStatus = new LookupValue { Id = 1 };
            BindRegisterationFromDegreesList();

            // add all attachments
            if (CurrentIndex == 2) Registration.AddAllAttachments();


            ApiResultG<JToken> saveResponse;
            // An ID of 0 means nothing is stored yet, so the record is inserted; otherwise it is
            // updated. The step number is the index plus one, for example 2 for the grades page.
            if (Registration.ID == 0) saveResponse = await _registrationClient.InsertStepAsync(Registration, CurrentIndex + 1);
            else saveResponse = await _registrationClient.UpdateStepAsync(Registration, CurrentIndex + 1);

            // CheckApiResponse turns the response into a success flag.
            var res = await SharedCommands.CheckApiResponse<JToken>(saveResponse);
            if (res)
            {
                // Fills the ID after the first insert, so later saves take the update path instead
                // of inserting again.
                Registration.ID = await GetRegisterationID();
                // Save-for-later replaces the page with a thank-you page and returns false, so the
                // caller does not advance.
                if (!goNext)
                {
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new ThankYouPage("تم حفظ نموذج التسجيل ويمكنك التعديل لاحقاً",
                        "الرجوع للرئيسية"));
                }
                else
                    return true;
            }
            return false;
        }
        #endregion

        #region Main Page
        public UserFullInfoParentAndBank UserFullInfo { get => _userFullInfoParentAndBank; set => SetProperty(ref _userFullInfoParentAndBank, value); }
        #endregion

        #region Review Page
        /// <summary>
        /// Final submission: it sets status Id 2, gathers attachments and degrees, then inserts or
        /// updates the full record.
        /// </summary>
        public ICommand SendRegistrationCommand => new AsyncCommand(async () =>
        {
            if (Registration.RegisterationStatus != null && Registration.RegisterationStatus.Id > 1)
            {
                await UserDialogs.Instance.NewAlertAsync("عذراً لا يمكن التعديل على بيانات التسجيل", null, "OK".Translate());
                return;
            }
            // The lambda's return value decides whether the success popup below is shown.
            if (await ServiceCaller.CallServiceFunction(async () =>
            {
                // Status 2 makes later edits hit the status guard in this command and in
                // StepSaveCommand.
                Registration.RegisterationStatus = new LookupValue { Id = 2 };
                Registration.AddAllAttachments();

                BindRegisterationFromDegreesList();

                ApiResultG<JToken> saveRegistrationResponse;
                // A full insert or update is used here, unlike the per-step calls in
                // SaveStepAsync.
                if (Registration.ID == 0) saveRegistrationResponse = await _registrationClient.InsertAsync(this.Registration);
                else saveRegistrationResponse = await _registrationClient.UpdateAsync(Registration);

                var isSuccess = await SharedCommands.CheckApiResponse<JToken>(saveRegistrationResponse);

                if (isSuccess)
                {
                    App.LogEvent(LoginEventsNames.TamayozSuccess, "");
                    // SendSurvey catches its own exceptions, so a survey failure does not stop the
                    // page from being popped.
                    await SendSurvey();
                    await SharedStatuses.NavigationService.PopAsync();
                }
                else App.LogEvent(LoginEventsNames.TamayozFailed, saveRegistrationResponse == null ? "" : saveRegistrationResponse.ResultMessage);

                // Failures are logged with the server message, or an empty text when there is no
                // response.
                return isSuccess;
            }, true, "تسجيل"))
            {
                // The popup push is started on the main thread and not awaited.
                _ = Device.InvokeOnMainThreadAsync(async () =>
                  {
                      await SharedStatuses.NavigationService.PushPopupAsync(new ThankYouWithRatingPopup("تم إرسال طلب التسجيل بنجاح", "الرجوع للرئيسية", "التسجيل", ContentDBServicesEnum.Tamayoz));
                  });
            }
        });

        public ICommand CloseCommand => new AsyncCommand(async () =>
        {
            await EndOfWizard();
        });
        #endregion

        #region Steps
        /// <summary>
        /// Step 1 action. A null parameter (a normal tap) means save and advance; any non-null
        /// parameter, even false from StepSaveCommand, means save and stay.
        /// </summary>
        public ICommand EducationalDataGoNext => new Command(async (object hasParam) =>
        {
            bool goNext = hasParam == null;
            // Read-only registrations skip validation and saving and only advance.
            if (!IsEditEnabled && goNext)
            {
                MoveToNext.Execute(null);
                return;
            }
            if (SelectedTrack != null)
            {
                Registration.AcademicTrackID = SelectedTrack.Id;
                Registration.AcademicTracks = SelectedTrack;
            }

            // Defaults the level (Id 3) and class (Id 11) when none is set, so validation and
            // saving always have values.
            Registration.SchoolEducationalLevel = Registration.SchoolEducationalLevel ?? new LookupValue { Id = 3, Name = "Secondary".Translate() };
            _registration.SchoolClass = _registration.SchoolClass ?? new LookupValue { Id = 11, Name = "The second secondary".Translate() };
            // The school name comes from GetSelectedSchool; the English name is overwritten only
            // when Yassir info is available.
            Registration.SchoolName = this.GetSelectedSchool();

            if (HasYassirInfo)
            {
                Registration.SchoolEnglishName = GetEnglishSchoolName();
            }

            // Nothing is saved unless validation passes; the validator shows its own alert.
            if (!await this.ValidateEducationalDataAsync()) return;
            if (await this.SaveStepAsync(goNext))
            {
                // Required flags are set only after a successful save, one per test type in the
                // list.
                Registration.SATRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 1);
                Registration.TOEFLRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 2);
                Registration.IELTSRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 3);
                Registration.TOEICRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 4);
                Registration.DUOLINGORequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 5);
                if (goNext) MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// Step 2 action with the same goNext rule. Its body runs on the main thread after the
        /// command returns.
        /// </summary>
        public ICommand GradesGoNext => new Command(async (object hasParam) =>
        {
            bool goNext = hasParam == null;
            if (!IsEditEnabled && goNext)
            {
                MoveToNext.Execute(null);
                return;
            }
            Device.BeginInvokeOnMainThread(async () =>
            {
                Registration.SchoolEducationalLevel = Registration.SchoolEducationalLevel ?? new LookupValue { Id = 3, Name = "Secondary".Translate() };
                _registration.SchoolClass = _registration.SchoolClass ?? new LookupValue { Id = 11, Name = "The second secondary".Translate() };
                Registration.SchoolName = this.GetSelectedSchool();


                if (HasYassirInfo)
                {
                    Registration.SchoolEnglishName = GetEnglishSchoolName();
                }

                // Grade validation reads the current selections, which SaveStepAsync writes back
                // into Registration through BindRegisterationFromDegreesList.
                if (!await this.ValidateGradesDataAsync()) return;
                if (await this.SaveStepAsync(goNext))
                {

                    Registration.SATRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 1);
                    Registration.TOEFLRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 2);
                    Registration.IELTSRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 3);
                    Registration.TOEICRequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 4);
                    Registration.DUOLINGORequired = SelectedEnglishDegrees.Any(a => a.DegreeID == 5);

                    if (goNext) MoveToNext.Execute(null);
                }
            });
        });

        /// <summary>
        /// Step 3 action. Because CurrentIndex is 2 here, SaveStepAsync also attaches all files
        /// before saving.
        /// </summary>
        public ICommand AttachmentsGoNext => new Command(async (object hasParam) =>
        {
            bool goNext = hasParam == null;
            if (!IsEditEnabled && goNext)
            {
                MoveToNext.Execute(null);
                return;
            }
            if (await SaveStepAsync(goNext))
            {
                // A null category answer becomes false, but only after a successful save, so the
                // saved record may still hold null.
                if (!Registration.IsRelatedTheFollowingcategories.HasValue)
                {
                    Registration.IsRelatedTheFollowingcategories = false;
                }
                if (goNext) MoveToNext.Execute(null);
            }
        });
        /// <summary>
        /// Checks step 1 in two stages: required fields are collected into one combined alert, then
        /// the remaining checks stop at the first failure.
        /// </summary>
        public async Task<bool> ValidateEducationalDataAsync()
        {
            // Each missing field adds one line; an empty string after the checks means none were
            // missing.
            var errorMessage = "";
            if (IsShowPassport && string.IsNullOrWhiteSpace(Registration.PassportNo))
            {
                errorMessage += "يجب إدخال رقم جواز السفر" + Environment.NewLine;
            }

            if (IsShowPassport && string.IsNullOrWhiteSpace(Registration.PassportURL))
            {
                errorMessage += "يجب إرفاق صورة جواز السفر" + Environment.NewLine;
            }

            if (string.IsNullOrWhiteSpace(Registration.Major))
            {
                errorMessage += "يجب إدخال التخصص المراد دراسته في المرحلة الجامعية" + Environment.NewLine;
            }

            if (string.IsNullOrWhiteSpace(Registration.University))
            {
                errorMessage += "يجب إدخال الجامعة التي يطمح الطالب الدراسة بها" + Environment.NewLine;
            }

            // Required-field errors are reported together and end the check before the
            // English-only rules run.
            if (errorMessage != "")
            {
                await UserDialogs.Instance.NewAlertAsync(errorMessage, null, "OK".Translate());
                return false;
            }

            // Optional text fields are checked only when filled, and each must pass
            // Validator.CheckEnglishInput.
            if (!string.IsNullOrWhiteSpace(Registration.VoluntaryWork))
            {
                if (!Validator.CheckEnglishInput(Registration.VoluntaryWork))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال حقل العمل التطوعي باللغة الإنجليزية", null, "OK".Translate());
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(Registration.InventionsOrScientificResearch))
            {
                if (!Validator.CheckEnglishInput(Registration.InventionsOrScientificResearch))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال حقل الاختراعات أو البحث العلمي باللغة الإنجليزية", null, "OK".Translate());
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(Registration.NationalInternationalContestsAndAward))
            {
                if (!Validator.CheckEnglishInput(Registration.NationalInternationalContestsAndAward))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال حقل المسابقات والجوائز الوطنية والدولية باللغة الإنجليزية", null, "OK".Translate());
                    return false;
                }
            }

            // Answering yes to belonging to the special categories requires at least one of the
            // four category flags to be true; a null flag counts as not set.
            if (Registration.IsRelatedTheFollowingcategories == true &&
                    Registration.IsFamiliesRegisteredInSocialSecurity != true &&
                    Registration.IsHavingLegalStatusAsInsolvencyInstrument != true &&
                    Registration.IsRelatedToCharities != true &&
                    Registration.IsSonsOfMartyrs != true)
            {
                await UserDialogs.Instance.NewAlertAsync("فضلاً تحديد الفئة التي تنتمي لها"
                     + "  "+  "وارفاق الملفات الثبوتية", null, "OK".Translate());
                return false;
            }

            return true;
        }
        /// <summary>
        /// Checks step 2 and returns at the first failing rule. Selected9thScoreType and
        /// Selected10thScoreType are read without a null check, so both must be set; the
        /// constructor defaults them.
        /// </summary>
        public async Task<bool> ValidateGradesDataAsync()
        {
            // At least one English test must be in the list.
            if (!SelectedEnglishDegrees.Any())
            {
                await UserDialogs.Instance.NewAlertAsync("يجب اختيار شهادة " +
                    " لغة انجليزية واحدة على " +
                    " الاقل", null, "OK".Translate());
                return false;
            }

            // Another exam's name and score must come together: a name needs a score above 0, and
            // a score above 0 needs a name.
            if (!string.IsNullOrEmpty(Registration.OtherExamName) && 
                (!Registration.OtherExamScore.HasValue || 
                 Registration.OtherExamScore==0))
                {
                   
                    await UserDialogs.Instance.NewAlertAsync("Other Exam Score is required", null, "OK".Translate());
                    return false;
                }
            if (string.IsNullOrEmpty(Registration.OtherExamName) && Registration.OtherExamScore.HasValue && Registration.OtherExamScore>0)
            {
                await UserDialogs.Instance.NewAlertAsync("Other Exam Name is required", null, "OK".Translate());
                return false;
            }
            // GPA (type 1) must be present and at most 4; a negative value is not checked here.
            if (Selected9thScoreType.Id == 1)
            {

                if (!Registration.GradeGPAOf9TH.HasValue)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال درجة 9th GPA ", null, "OK".Translate());
                    return false;
                }
                if (Registration.GradeGPAOf9TH > 4)
                {
                    await UserDialogs.Instance.NewAlertAsync("درجة 9th GPA يجب أن تكون الدرجة بين 0 و 4.0", null, "OK".Translate());
                    return false;
                }
            }
            if (Selected10thScoreType.Id == 1)
            {
                if (!Registration.GradeGPAOf10TH.HasValue)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال درجة 10th GPA ", null, "OK".Translate());
                    return false;
                }
                if (Registration.GradeGPAOf10TH > 4)
                {
                    await UserDialogs.Instance.NewAlertAsync("درجة 10th GPA يجب أن تكون الدرجة بين 0 و 4.0", null, "OK".Translate());
                    return false;
                }
            }
            // The percentage (type 2) is stored as text and parsed with ToDecimal; the range 0–100
            // is inclusive, so "100" passes and "100.5" fails.
            if (Selected9thScoreType.Id == 2)
            {
                if (string.IsNullOrWhiteSpace(Registration.GradePercentageOf9TH))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال النسبة المئوية لدرجة 9th grade", null, "OK".Translate());
                    return false;
                }

                if (Registration.GradePercentageOf9TH.ToDecimal() < 0 || Registration.GradePercentageOf9TH.ToDecimal() > 100)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب ان تكون النسبة المئوية لدرجة 9th grade بين 0 و 100", null, "OK".Translate());
                    return false;
                }
            }
            if (Selected10thScoreType.Id == 2)
            {
                if (string.IsNullOrWhiteSpace(Registration.GradePercentageOf10TH))
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال النسبة المئوية لدرجة 10th grade", null, "OK".Translate());
                    return false;
                }
                if (Registration.GradePercentageOf10TH.ToDecimal() < 0 || Registration.GradePercentageOf10TH.ToDecimal() > 100)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب ان تكون النسبة المئوية لدرجة 10th grade بين 0 و 100", null, "OK".Translate());
                    return false;
                }
            }
            // A symbol (type 3) must be selected with a nonzero Id.
            if (Selected9thScoreType.Id == 3)
            {
                if (Selected9thSymbol == null || Selected9thSymbol.Id==0)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال درجة 9th grade", null, "OK".Translate());
                    return false;
                }
            }
            if (Selected10thScoreType.Id == 3)
            {
                if (Selected10thSymbol == null || Selected10thSymbol.Id == 0)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إدخال درجة 10th grade", null, "OK".Translate());
                    return false;
                }
            }
            return true;

        }
        #endregion

        /// <summary>
        /// Personal-data step: editable registrations must pass data-step check "1" of the
        /// validator before advancing; read-only ones advance directly.
        /// </summary>
        public ICommand PersonalDataEditGoNext => new Command(() =>
        {
            if (!Registration.IsReadOnly)
            {
                if (!_registrationValidator.IsDataStepValid(_registration, "1")) return;
            }
            MoveToNext.Execute(null);
        });

        /// <summary>
        /// City picker source, delegated to the lookup service.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadCitiesFunction => _lookupService.GetSaudiCities;

        /// <summary>
        /// Opens the terms document and looks up its path only once; after a successful lookup the
        /// path is cached in _termsUrl.
        /// </summary>
        public ICommand ShowTermsAndConditionsCommand => new AsyncCommand(async () =>
        {
            // If the lookup finds no entry, _termsUrl stays null, so the next tap looks it up
            // again.
            if (_termsUrl == null)
            {

                var client = new SettingsAndTermsAndConditionsClient();

                // Resolves the current period from the registration's period; Item1 is the success
                // flag and Item2 the period id passed to the settings call.
                var cPeriod = await TamyouzHelper.GetCurrentPeriodId(Registration.SystemPeriodIdAsInt);

                if (cPeriod.Item1)
                {
                    var response = await client.GetCurrentTermAndConditionSettingsAsync(-1, null, cPeriod.Item2);
                    if (await RenbeBex.Helpers.SharedCommands.CheckApiResponse(response))
                    {
                        // Picks the setting whose Description equals the terms-and-conditions
                        // marker and takes its Value as the document path.
                        this._termsUrl = response.ResultObject?.FirstOrDefault(x => x.Description == SettingsFileTypeArabicDescription.ConditionAndTerms)?.Value;
                    }
                }

            }
            // The stored path is appended to a fixed base address.
            await LinkLauncher.OpenAsync("https://services.example" + _termsUrl);
        });



        /// <summary>
        /// Returns the known registration ID, or otherwise asks the server for the current user's
        /// registration. Returns 0 when the call fails or finds nothing.
        /// </summary>
        public async Task<int> GetRegisterationID()
        {
            if (Registration != null && Registration.ID > 0) return Registration.ID;

            // Queries by the current user's ID, with 0 as the second argument.
            var registrationResponse = await _registrationClient.GetStudentRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID, 0);
            var isSuccess = await SharedCommands.CheckApiResponse<RenbeBex.Services.TamayuzService.Contracts.Registeration>(registrationResponse);

            if (isSuccess && registrationResponse.ResultObject != null)
            {
                return registrationResponse.ResultObject.ID;
            }
            return 0;
        }


        /// <summary>
        /// True when the survey questions should be shown; set by ValidateSurvey.
        /// </summary>
        public bool HasQuestions { get => _hasQuestions; set => SetProperty(ref _hasQuestions, value); }

        /// <summary>
        /// Survey answer options built from the server's questions; the user marks them through
        /// IsSelected.
        /// </summary>
        public List<LookupValue> HowKnowAnswers { get => _howKnowTypes; set => SetProperty(ref _howKnowTypes, value); }

        public bool OtherAnswerShown { get => _otherAnswerShown; set => SetProperty(ref _otherAnswerShown, value); }
        public string OtherHowDidYouKnow { get => _otherHowDidYouKnow; set => SetProperty(ref _otherHowDidYouKnow, value); }
        /// <summary>
        /// Answer-tap handler: only the item with Id 17 affects anything, and it sets
        /// OtherAnswerShown to the opposite of that item's IsSelected at the time of the tap.
        /// </summary>
        public ICommand HowKnowChanged => new Command<object>(async (object parameter) =>
        {
            if (parameter != null)
            {
                var item = parameter as LookupValue;
                if (item != null)
                {
                    if (item.Id == 17)
                    {
                        //IDs of Others.
                        OtherAnswerShown = !item.IsSelected;
                    }
                }
            }
            var countSelected = this.HowKnowAnswers.Count(a => a.IsSelected);
        });

        /// <summary>
        /// Decides whether to show the survey: hidden when the user has already answered it for
        /// this service, otherwise shown only when the server returns at least one question.
        /// </summary>
        private async Task ValidateSurvey()
        {            try
            {
                UserService userService = new UserService();
                var hasAnswer = await userService.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)ServicesEnum.Tamayoz);
                if (hasAnswer)
                {
                    HasQuestions = false;
                    return;
                }
                // Each returned question becomes an option whose Name is taken from its String
                // value.
                var questions = await userService.GetSurveyQuestions();

                if (questions != null && questions.Any())
                {
                    this.HowKnowAnswers = new List<LookupValue>();
                    foreach (var answer in questions)
                    {
                        this.HowKnowAnswers.Add(new LookupValue
                        {
                            Id = answer.Id,
                            Name = answer.String
                        });
                    }

                    HasQuestions = true;
                }
                else
                {
                    HasQuestions = false;
                }

                
            }
            catch (Exception ex)
            {
                
            }

        }

        /// <summary>
        /// Sends the selected survey answers after a successful registration; if none are selected,
        /// nothing is sent.
        /// </summary>
        private async Task SendSurvey()
        {
            try
            {

                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected))
                {
                    return;
                }

                UserService userService = new UserService();
               
                // One answer record for this service and user holds one detail per selected
                // option.
                var answer = new RenbeBex.Services.General.Surveys.UserAnswerDto
                {
                    ServiceId = (int)ServicesEnum.Tamayoz,
                    UserId = (int)CurrentAppUser.ID,
                    UserAnswerDetails = new List<RenbeBex.Services.General.Surveys.UserAnswerDetails>()
                };

                // Every detail uses question 1. The free text from OtherHowDidYouKnow is attached
                // only to option 17.
                foreach (var item in HowKnowAnswers.Where(a => a.IsSelected).ToList())
                {
                    answer.UserAnswerDetails.Add(new RenbeBex.Services.General.Surveys.UserAnswerDetails
                    {
                        AnswerId = item.Id,
                        QuestionId = 1,
                        Other = item.Id == 17 ? OtherHowDidYouKnow : null
                    });
                }
               
                // Any exception from building or sending the answers is logged under the
                // survey-failed event and not rethrown.
                await userService.SurveySendAnswer(answer);
            }
            catch (Exception ex)
            {
                App.LogEvent(LoginEventsNames.TamayozSurveyFailed, ex.ToString());
            }
        }
    }
}
