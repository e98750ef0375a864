/*
 * Shared base for the nomination wizard view models. It holds the form sections (personal data,
 * education, guardian and mother), the survey and inclination question lists, and the registration
 * being built. EndOfWizard flattens all of these into one TaarrofRegistration and sends it through
 * TaarrofService. When SharedStatuses.Taarrof.OldTaarrofRegistration holds a stored registration,
 * LoadFromExistingRegistration first fills the sections from it, then loads the question lists,
 * and only then restores the saved answers onto those lists. ValidateAndMoveNext moves between
 * steps through CurrentIndex and the inherited MoveToNextViewAction, while a PropertyChanged
 * handler keeps IsParentNextEnabled in step with IsEditEnabled.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Taarrof;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.TaarrofService;
using RenbeBex.Services.TaarrofService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.Views.Service;
using Octane.Xamarin.Forms.VideoPlayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenbeBex.ViewModels.Taarrof
{
    using Registration = RenbeBex.Services.TaarrofService.Registration;
    using ProgramQualified = RenbeBex.Models.Taarrof.ProgramQualified;
    using User = RenbeBex.Services.General.Contracts.User;
    /// <summary>
    /// Derived wizard view models call the protected loaders and Set helpers. Public properties go
    /// through SetProperty, so replacing a whole section object or list notifies the bindings.
    /// </summary>
    public abstract class NominationBaseVm : NavigableVm
    {
        private RenbeBex.Models.Taarrof.EducationInfo _educationInfo;
        private RenbeBex.Models.Taarrof.GuardianInfo _guardianInfo;
        private bool _isParentNextEnabled;
        private RenbeBex.Models.Taarrof.MotherInfo _motherInfo;
        private RenbeBex.Models.Taarrof.PersonalData _personalData;
        private RenbeBex.Models.PoliciesModel _policiesModel;
        private Registration _currentReg;
        private List<ProgramQualified> _programQualifiedList;
        private List<Question> _questions;
        /// <summary>
        /// Source record for the Set helpers, assigned in LoadFromExistingRegistration. It must be
        /// non-null before SetPersonalData, SetEducationInfo, SetGuardianInfo or SetMotherInfo
        /// runs, because they read it without checking.
        /// </summary>
        protected TaarrofRegistration OldRegistration;
        private List<InclinationQuestion> _inclinationQuestions;
        private bool _isSaudiMother;
        private string _finalNextText;

        /// <summary>
        /// The value -1 is the unanswered marker, set by SetDefaultAnswer and by
        /// LoadQuestionsAnswers for questions that have no saved answer. A null Questions list
        /// counts as all answered. The alert call is not awaited, so the method returns false
        /// without waiting for the dialog to close.
        /// </summary>
        protected bool IsAllQuestionsAnswered()
        {
            if (Questions != null)
            {
                if (Questions.Count(x => x.SelectedAnswer == -1) > 0)
                {
                    UserDialogs.Instance.NewAlertAsync("All questions must be answered".Translate(),
                        "Error".Translate(), "OK".Translate());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each view model instance constructs its own service objects when it is created.
        /// </summary>
        protected readonly TaarrofService TaarrofService = new TaarrofService();
        protected readonly LookupService LookupService = new LookupService();


        /// <summary>
        /// Default label for the next button. The IsSaudiMother setter later replaces it with one
        /// of two fixed labels.
        /// </summary>
        private string _nextText = "التالي";

        /// <summary>
        /// The view model subscribes to its own PropertyChanged, so every change to IsEditEnabled
        /// recomputes IsParentNextEnabled.
        /// </summary>
        protected NominationBaseVm()
        {
            PropertyChanged += NominationBaseVm_PropertyChanged;
        }

        private void NominationBaseVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsEditEnabled))
            {
                // Enabled only when both flags are true. For example, IsEditEnabled true with
                // IsTeacherNomination false gives false. The value is recomputed only when
                // IsEditEnabled changes, not when IsTeacherNomination changes.
                IsParentNextEnabled = (IsEditEnabled && SharedStatuses.Taarrof.IsTeacherNomination);
            }
        }

        public Registration CurrentRegisteration
        {
            get => _currentReg;
            set => this.SetProperty(ref _currentReg, value);
        }

        public string NextText
        {
            get => _nextText;
            set => this.SetProperty(ref _nextText, value);
        }

        public string FinalNextText
        {
            get => _finalNextText;
            set => this.SetProperty(ref _finalNextText, value);
        }

        public bool IsSaudiMother
        {
            get => _isSaudiMother;
            // NextText is assigned before the backing field, so listeners to NextText see the new
            // label while IsSaudiMother still returns the old value. True picks the first label,
            // which matches the default, and false picks the second, whatever IsEditEnabled is.
            set
            {
                if (IsEditEnabled)
                {
                    NextText = value ? "التالي" : "التسجيل";
                }
                else
                {
                    NextText = value ? "التالي" : "التسجيل";
                }

                this.SetProperty(ref _isSaudiMother, value);
            }
        }
        public RenbeBex.Models.Taarrof.GuardianInfo GuardianInfo
        {
            get => _guardianInfo;
            set => this.SetProperty(ref _guardianInfo, value);
        }

        public RenbeBex.Models.Taarrof.EducationInfo EducationInfo
        {
            get => _educationInfo;
            set => this.SetProperty(ref _educationInfo, value);
        }


        /// <summary>
        /// Loads only once: a non-null Questions list skips the call. After loading, every answer
        /// is reset to -1, so IsAllQuestionsAnswered treats the questions as unanswered until they
        /// are chosen or restored by LoadQuestionsAnswers.
        /// </summary>
        protected async Task LoadQuestions()
        {
            if (Questions == null)
            {

                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var result = await LookupService.GetQuestionsList();
                    Questions = result.ResultObject;
                    SetDefaultAnswer(Questions);
                    return 0;
                }, true, "Loading questions ...".Translate());
            }
        }

        /// <summary>
        /// Also loads once, but the fetch runs only when EducationInfo.Class is set. With a null
        /// class, InclinationQuestions stays null and a later call tries again. EducationInfo
        /// itself must be non-null, because its Class is read directly.
        /// </summary>
        protected async Task LoadInclinationQuestions()
        {
            if (InclinationQuestions == null)
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    int questionnaireId = 9;
                    if (EducationInfo.Class != null)
                    {
                        InclinationQuestions = (await TaarrofService.GetInclinationQuestions(questionnaireId))
                            .ResultObject;
                    }

                    return 0;
                }, true, "Loading tendencies ...".Translate());
            }
        }

        /// <summary>
        /// Does nothing on a null list, and otherwise marks every question with the -1 unanswered
        /// marker.
        /// </summary>
        protected void SetDefaultAnswer(List<RenbeBex.Services.TaarrofService.Contracts.Question> questions)
        {
            questions?.ForEach(x => { x.SelectedAnswer = -1; });
        }

        public List<RenbeBex.Models.Taarrof.ProgramQualified> ProgramQualifiedList
        {
            get => _programQualifiedList;
            set => this.SetProperty(ref _programQualifiedList, value);
        }
        public RenbeBex.Models.Taarrof.PersonalData PersonalData
        {
            get => _personalData;
            set => this.SetProperty(ref _personalData, value);
        }

        public RenbeBex.Models.PoliciesModel PoliciesModel
        {
            get => _policiesModel;
            set => this.SetProperty(ref _policiesModel, value);
        }

        public RenbeBex.Models.Taarrof.MotherInfo MotherInfo
        {
            get => _motherInfo;
            set => this.SetProperty(ref _motherInfo, value);
        }
        public List<Question> Questions
        {
            get => _questions;
            set => this.SetProperty(ref _questions, value);
        }

        public bool IsParentNextEnabled
        {
            get => _isParentNextEnabled;
            set => this.SetProperty(ref _isParentNextEnabled, value);
        }

        public List<InclinationQuestion> InclinationQuestions
        {
            get => _inclinationQuestions;
            set => this.SetProperty(ref _inclinationQuestions, value);
        }

        protected async Task ValidateAndMoveNext(bool validationCheck, int? index = null, string errorMessage = null)
        {
            // When no index is given, CurrentIndex moves forward by one and becomes the target;
            // it moves back when the step fails validation.
            bool isAutoIndex = index == null;
            if (isAutoIndex)
            {
                CurrentIndex += 1;
                index = CurrentIndex;
            }

            // When editing is off, validationCheck is ignored and navigation always goes ahead,
            // without running FireValidation.
            if (!IsEditEnabled)
            {
                await MoveToNextViewAction(index.Value);
                return;
            }

            // validationCheck was evaluated by the caller before this method ran, so anything
            // FireValidation changes does not alter which branch is taken below.
            await FireValidation();
            await Task.Delay(100);
            if (validationCheck)
            {
                await MoveToNextViewAction(index.Value);
            }
            else
            {
                if (isAutoIndex)
                {
                    // Undoes the automatic increment so that a failed step leaves CurrentIndex
                    // unchanged. For example, 2 becomes 3 and then goes back to 2. An explicit
                    // index never touched CurrentIndex, so nothing is restored in that case.
                    CurrentIndex -= 1;
                }

                // A caller-supplied message takes precedence over the generic one.
                await UserDialogs.Instance.NewAlertAsync(
                    errorMessage ??
                   "Please make sure all data are entered correctly.".Translate(), "Error".Translate(), null);
            }
        }

        /// <summary>
        /// Builds and sends the registration. Any exception, including one thrown while
        /// GetRegistrationRequest reads a null PersonalData or TaarrofUser, is shown as an alert
        /// and is not rethrown.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            try
            {
                var request = GetRegistrationRequest();
                var result = await TaarrofService.SendSelfNominationRequest(request);
                // A null result shows no message and does not navigate.
                if (result != null)
                {
                    // TaarrofUser is replaced with the Ibda user after any non-null response,
                    // whether or not the result code is a success.
                    SharedStatuses.Taarrof.TaarrofUser = SharedStatuses.Ibda.IbdaUser;
                    // Only OPP00 counts as success, and it replaces the wizard's top page with the
                    // thank-you page. Any other code shows the server's own message.
                    if (result.ResultCode == "OPP00")
                    {
                        await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService,
                            new ThankYouPage(),
                            1);
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert(
                            "Error".Translate(),
                            result.ResultMessage,
                            "OK".Translate());
                    }
                }
            }
            catch (Exception e)
            {
                await Application.Current.MainPage.DisplayAlert(
                    "Error".Translate(),
                    e.Message,
                    "OK".Translate());
            }
        }

        /// <summary>
        /// Flattens the view model sections into a single request. PersonalData and TaarrofUser
        /// must be non-null. The other sections are optional, and their fields stay unset when a
        /// section is null. Both date fields use the invariant culture in month/day/year form
        /// without leading zeros.
        /// </summary>
        private TaarrofRegistration GetRegistrationRequest()
        {
            User user = SharedStatuses.Taarrof.TaarrofUser;
            TaarrofRegistration result = new TaarrofRegistration
            {
                CreatedOn = DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                NomBy = new RenbeBex.Services.TaarrofService.User()
                {
                    UserId = user.ID
                },
                Mobile = PersonalData.MobileNumber,
                UpdatedBy = new RenbeBex.Services.TaarrofService.User()
                {
                    UserId = user.ID
                },
                UpdatedOn = DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture)
            };

            if (EducationInfo != null)
            {
                result.Area = EducationInfo.AdministrativeArea;
                result.City = EducationInfo.City;
                // The last-year score fields are always sent as zero.
                result.EnglishLastYear = 0.0;
                // MiqyasLanguage is read without a null check whenever EducationInfo exists,
                // unlike HowKnowAboutOption, which is checked just below.
                result.QiyasExamLanguage = EducationInfo.MiqyasLanguage.Name;
                result.LastYearMath = 0.0;
                result.LastYearScience = 0.0;
                result.SchoolArea = EducationInfo.AdministrativeArea;
                result.SchoolClass = EducationInfo.Class;
                result.SchoolEducationalRegion = EducationInfo.EducationalAdministration;
                result.SchoolName = EducationInfo.School;
                result.SchoolType = EducationInfo.SchoolType;
                result.TotalLastYear = 0.0;
                result.WishToGoInt = EducationInfo.WishToGoInt;
                if (EducationInfo.HowKnowAboutOption != null)
                {
                    result.HowDidYouKnow = EducationInfo.HowKnowAboutOption.Name;
                }
            }

            if (GuardianInfo != null)
            {
                result.GurdianMobile = GuardianInfo.GuardianPhoneNumber;
                result.GurdianName = GuardianInfo.GuardianName;
                result.GurdianRelationshipType = GuardianInfo.RelativeRelation;
                result.HomePhone = GuardianInfo.HomePhoneNumber;
                result.IsSaudiMotherCheck = GuardianInfo.IsSaudiMother;
            }

            if (MotherInfo != null)
            {
                result.MotherName = MotherInfo.MotherName;
                result.MotherMobile = MotherInfo.PhoneNumber;
                result.MotherNationalId = MotherInfo.NationalId;
                result.StudentBirthIdImgUrl = MotherInfo.StudentDobImageUrl;
                result.MotherIdImgUrl = MotherInfo.MotherIdImageUrl;
            }
            // The Status lookup is always sent with Id 1.
            result.NomType = NominationType;
            result.Status = new LookupValue
            {
                Id = 1
            };

            result.UserId = new RenbeBex.Services.TaarrofService.User()
            {
                UserId = user.ID,
                Mobile = PersonalData.MobileNumber
            };
            // Survey answers are sent only for teacher nominations, and other nominations get an
            // empty list. In a teacher nomination with a null Questions list this is null.
            // Inclination answers are null when none were loaded.
            result.SurveyAnswers = SharedStatuses.Taarrof.IsTeacherNomination ? ToSurveyList(Questions) : new List<StudSurvey>();
            result.QuestionnaireAnswers = ToQuestionnaireAnswers(InclinationQuestions);
            return result;
        }

        /// <summary>
        /// A teacher nomination maps to 3 and any other nomination to 1. This value is sent in the
        /// request and also passed when fetching saved answers.
        /// </summary>
        public int NominationType => SharedStatuses.Taarrof.IsTeacherNomination ? 3 : 1;

        /// <summary>
        /// Unlike IsAllQuestionsAnswered, this awaits the alert. It treats a null SelectedAnswer as
        /// unanswered, because an inclination answer is held as a LookupValue object rather than an
        /// integer.
        /// </summary>
        protected async Task<bool> IsAllInclinationQuestionsAnswered()
        {
            if (InclinationQuestions != null)
            {
                if (InclinationQuestions.Any(x => x.SelectedAnswer == null))
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        "All questions regarding the student's inclination must be answered.".Translate(),
                        "Error".Translate(), "OK".Translate());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every question needs a non-null SelectedAnswer here, which is the condition
        /// IsAllInclinationQuestionsAnswered checks. One answer entry is produced per question, in
        /// list order.
        /// </summary>
        private List<QuestionnaireUsersAnswers> ToQuestionnaireAnswers(
            List<InclinationQuestion> inclinationQuestions)
        {
            if (inclinationQuestions == null)
            {
                return null;
            }

            return inclinationQuestions.Select(q =>
            {
                return new QuestionnaireUsersAnswers()
                {
                    QuestionId = q.Id,
                    AnswerId = q.SelectedAnswer.Id
                };
            }).ToList();
        }

        /// <summary>
        /// Unanswered questions are copied with AnswerValue -1 rather than being left out.
        /// </summary>
        private List<RenbeBex.Services.TaarrofService.Contracts.StudSurvey> ToSurveyList(
            List<Question> questions)
        {
            if (questions == null)
            {
                return null;
            }

            return questions.Select(q =>
            {
                return new StudSurvey()
                {
                    QId = q.QuestionID,
                    AnswerValue = q.SelectedAnswer
                };
            }).ToList();
        }

        /// <summary>
        /// Rebuilds EducationInfo from OldRegistration, replacing the placeholder set in
        /// LoadFromExistingRegistration. The area falls back to SchoolArea when Area is null. The
        /// exam language and the how-did-you-know option are matched by name against
        /// EducationInfo's option lists, so a stored name that is not in a list leaves that
        /// selection null.
        /// </summary>
        protected void SetEducationInfo()
        {
            EducationInfo = new EducationInfo();
            EducationInfo.ParentVm = this;
            EducationInfo.IsDataValid = true;
            EducationInfo.SchoolType = OldRegistration.SchoolType;
            EducationInfo.Class = OldRegistration.SchoolClass;
            EducationInfo.AdministrativeArea = OldRegistration.Area ?? OldRegistration.SchoolArea;
            EducationInfo.EducationalAdministration = OldRegistration.SchoolEducationalRegion;
            EducationInfo.City = OldRegistration.City;
            EducationInfo.School = OldRegistration.SchoolName;
            EducationInfo.WishToGoInt = OldRegistration.WishToGoInt;
            EducationInfo.MiqyasLanguage = EducationInfo.MiqyasLanguages.FirstOrDefault(x => x.Name == OldRegistration.QiyasExamLanguage);
            EducationInfo.HowKnowAboutOption = EducationInfo.HowKnowAboutOptions.FirstOrDefault(x =>
                x.Name == OldRegistration.HowDidYouKnow);
        }

        /// <summary>
        /// The mobile number comes from OldRegistration.UserId, which must be non-null, and is
        /// marked valid without re-checking it.
        /// </summary>
        protected void SetPersonalData()
        {
            PersonalData = new PersonalData
            {
                MobileNumber = OldRegistration.UserId.Mobile,
                IsValidPhoneNumber = true
            };
        }
        

        /// <summary>
        /// Reads GuardianInfo, so SetGuardianInfo must run first. Mother details are restored only
        /// when the stored flag says the mother is Saudi. Otherwise an empty MotherInfo holding
        /// only the student's full name is created, and its IsDataValid keeps its default value.
        /// </summary>
        protected void SetMotherInfo()
        {
            if (GuardianInfo.IsSaudiMother)
            {
                MotherInfo = new RenbeBex.Models.Taarrof.MotherInfo
                {
                    IsDataValid = true,
                    MotherName = OldRegistration.MotherName,
                    PhoneNumber = OldRegistration.MotherMobile,
                    NationalId = OldRegistration.MotherNationalId,
                    StudentDobImageUrl = OldRegistration.StudentBirthIdImgUrl,
                    MotherIdImageUrl = OldRegistration.MotherIdImgUrl
                };
            }
            else
            {
                MotherInfo = new RenbeBex.Models.Taarrof.MotherInfo()
                {
                    StudentName = SharedStatuses.Taarrof.TaarrofUser.FullName
                };
            }
        }

        protected void SetGuardianInfo()
        {
            GuardianInfo = new GuardianInfo
            {
                IsDataValid = true,
                GuardianPhoneNumber = OldRegistration.GurdianMobile,
                GuardianName = OldRegistration.GurdianName,
                RelativeRelation = OldRegistration.GurdianRelationshipType,
                HomePhoneNumber = OldRegistration.HomePhone,
                IsSaudiMother = OldRegistration.IsSaudiMotherCheck
            };
        }
        /// <summary>
        /// Returns false without any service call when no stored registration exists. The returned
        /// value is whatever the wrapped function yields through CallServiceFunction.
        /// </summary>
        public async Task<bool> LoadFromExistingRegistration(bool isEditEnabled)
        {
            // These placeholders are set before the null check, so bindings get non-null objects
            // even when this returns false. The nominating teacher picks the grade (the age check may refuse it).
            CurrentRegisteration = new Registration { IsClassEditable = true };
            EducationInfo = new EducationInfo
            {
                Class = new LookupValue
                {
                    Id = -1,
                },

            };

            if (SharedStatuses.Taarrof.OldTaarrofRegistration == null)
                return false;

            return await ServiceCaller.CallServiceFunction(async () =>
            {
                // A caller that passes false still ends up in edit mode: switching IsEditEnabled
                // on also recomputes IsParentNextEnabled through the PropertyChanged handler, and
                // a loading popup is shown.
                if (!isEditEnabled)
                {
                    IsEditEnabled = true;
                    await LoadingPopup.Show("");
                }
                OldRegistration = SharedStatuses.Taarrof.OldTaarrofRegistration;
                if (OldRegistration == null)
                {
                    return false;
                }

                // Order matters here: SetMotherInfo reads GuardianInfo, and
                // LoadInclinationQuestions reads the EducationInfo.Class set by SetEducationInfo.
                SetPersonalData();
                SetEducationInfo();
                SetGuardianInfo();
                SetMotherInfo();
               
                // The two question lists load in parallel. The answer loaders start only after
                // both finish, because they write into those lists. For nominations that are not
                // teacher nominations, the survey steps are replaced by already completed tasks.
                var t1 = LoadInclinationQuestions();
                var t2 = SharedStatuses.Taarrof.IsTeacherNomination ? LoadQuestions() : Task.FromResult(0);
                await Task.WhenAll(t1, t2);
                Task t2Answers = SharedStatuses.Taarrof.IsTeacherNomination ? LoadQuestionsAnswers() : Task.FromResult(0);
                Task t1Answers = LoadInclinationQuestionsAnswers();
                await Task.WhenAll(t2Answers, t1Answers);
               
                return true;
            }, true, "Download...".Translate());
        }

        /// <summary>
        /// Questions without a saved answer get -1. If the response holds no answers at all, the
        /// defaults from LoadQuestions stay. When several saved answers share a question id, the
        /// first one wins.
        /// </summary>
        private async Task LoadQuestionsAnswers()
        {
            if (OldRegistration == null)
                return;

            var answersResponse = await TaarrofService.GetQuestionsSurveyAnswers(OldRegistration.Id, NominationType);
            // RES00 is the success code that must be present before any answers are applied.
            var answersResult = await SharedCommands.CheckApiResponseShort(answersResponse, "RES00");
            if (answersResult)
            {
                var answers = answersResponse.ResultObject;
                if (answers != null && answers.Count > 0)
                {
                    Questions?.ForEach(x =>
                    {
                        x.SelectedAnswer = answers.FirstOrDefault(y => y.QId == x.QuestionID)?.AnswerValue ?? -1;
                    });
                }
            }
        }
        
        /// <summary>
        /// Uses the same registration id and NominationType as LoadQuestionsAnswers. Each saved
        /// answer is joined to its question by QuestionId, and then matched to an offered answer by
        /// AnswerId.
        /// </summary>
        private async Task LoadInclinationQuestionsAnswers()
        {
            if (OldRegistration == null)
                return;

            var answersResponse = await TaarrofService.GetInclinationQuestionsAnswers(OldRegistration.Id, NominationType);
            var answersResult = await SharedCommands.CheckApiResponseShort(answersResponse, "RES00");
            if (answersResult && InclinationQuestions != null)
            {
                // Nothing is restored if InclinationQuestions is null, which happens
                // when the class was null and the questions were never loaded. Answers whose id
                // matches no offered answer are skipped.
                answersResponse.ResultObject
                    .Join(InclinationQuestions, answer => answer.QuestionId,
                        inclinationQuestion => inclinationQuestion.Id,
                        (answer, inclinationQuestion) => new { inclinationQuestion, answer })
                    .ForEach(x =>
                    {
                        // The selection is rebuilt as a new LookupValue from the offered answer's
                        // id and text. If two saved answers join to the same question, the one
                        // applied last overwrites the earlier one.
                        var myAnswer = x.inclinationQuestion.Answers
                            .FirstOrDefault(y => y.Id == x.answer.AnswerId);
                        if (myAnswer != null)
                        {
                            x.inclinationQuestion.SelectedAnswer = new LookupValue()
                            {
                                Id = myAnswer.Id,
                                Name = myAnswer.Answer
                            };
                        }
                    });
            }
        }
    }
}
