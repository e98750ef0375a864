/*
 * Runs a teacher's nomination wizard for a student. SearchAndGoNextCommand finds the student by
 * national ID or email and stores the user in SharedStatuses.Taarrof. It then either loads the
 * student's existing registration or clears the forms, and moves to the personal step. MoveToNext
 * validates each later step before advancing and loads the attribute and inclination questions as
 * those pages open. It calls EndOfWizard once every inclination question is answered. The grade
 * picker reads through EducationInfo, so replacing EducationInfo re-notifies Classes and
 * SelectedClass.
 */
using RenbeBex.Models.Taarrof;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.LookupService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views;
using RenbeBex.Views.Taarrof;
using System;
using Xamarin.Forms;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Behaviors;
using RenbeBex.Services.TaarrofService;
using FFImageLoading.Svg;
using RenbeBex.Common;
using RenbeBex.Services.TaarrofService.Contracts;
using User = RenbeBex.Services.General.Contracts.User;

namespace RenbeBex.ViewModels.Taarrof
{
    public class TeacherNominationVm : NominationBaseVm
    {
        #region Reactive vars


        /// <summary>
        /// Set to false when a search returns any code other than RES02. Nothing in this class sets
        /// it to true.
        /// </summary>
        private bool _isSearchSuccess;
        public bool IsSearchSuccess
        {
            get => _isSearchSuccess;
            set => SetProperty(ref _isSearchSuccess, value);
        }

        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        private User _student;
        #endregion

        readonly UserService _userService = new UserService();

        /// <summary>
        /// Indexes of the six WizardItems entries, in order. The search step is driven by
        /// SearchAndGoNextCommand, not by MoveToNext.
        /// </summary>
        private const int SearchForStudent = 0;
        private const int PersonalDataStep = 1;
        private const int EducationalDataStep = 2;
        private const int ParentDataStep = 3;
        private const int StudentAttributeStep = 4;
        private const int InclinationsDataStep = 5;

        public TeacherNominationVm()
        {
            // Marks the shared state as a teacher nomination and drops any earlier registration
            // before a search loads one.
            SharedStatuses.Taarrof.IsTeacherNomination = true;
            SharedStatuses.Taarrof.OldTaarrofRegistration = null;
            IsEditEnabled = true;
            // Classes and SelectedClass are computed from EducationInfo, so assigning a new
            // EducationInfo also raises their notifications.
            PropertyChanged += (s, e) => { if (e.PropertyName == nameof(EducationInfo)) { OnPropertyChanged(nameof(Classes)); OnPropertyChanged(nameof(SelectedClass)); } };
        }

        public override string Title => "The National Gifted Scout Program".Translate();

        // The educational step's grade picker binds Classes and SelectedClass: the teacher's grades and choice are EducationInfo's.
        public System.Collections.Generic.List<LookupValue> Classes => EducationInfo?.ClassTypes;
        /// <summary>
        /// Reading tolerates a null EducationInfo, but assigning requires one.
        /// </summary>
        public LookupValue SelectedClass { get => EducationInfo?.Class; set => EducationInfo.Class = value; }


        public override string[] StepIndicatorTitles => new[] { "Search for a student".Translate(), "Student Information".Translate(), "Features".Translate(), "Personality and tendencies".Translate() };

        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
           new WizardViewNavigationStatus(typeof(_SearchForStudent), false),
           new WizardViewNavigationStatus(typeof(_PersonalDataStep), true),
           new WizardViewNavigationStatus(typeof(_EducationalDataStep), false),
           new WizardViewNavigationStatus(typeof(_ParentDataStep), false),
           new WizardViewNavigationStatus(typeof(_StudentAttributes), true),
           new WizardViewNavigationStatus(typeof(_Inclinations), true),
        };

        /// <summary>
        /// Each read creates a new Command. Phone validity gates the personal step. Guardian data
        /// gates the parent step, along with mother data when the guardian marks a Saudi mother.
        /// </summary>
        public override ICommand MoveToNext => new Command(async () =>
        {
            switch (CurrentIndex)
            {
                case PersonalDataStep:

                    await FireValidation();

                    await ValidateAndMoveNext(PersonalData.IsValidPhoneNumber);

                    break;
                case EducationalDataStep:

                    await FireValidation();

                    // ValidateSelectedClass is awaited first and can stop the step before
                    // EducationInfo.IsDataValid is checked.
                    if (await EducationInfo.ValidateSelectedClass())
                    {
                        await ValidateAndMoveNext(EducationInfo.IsDataValid);
                    }
                    break;
                case ParentDataStep:
                    await FireValidation();

                    if (GuardianInfo.IsDataValid)
                    {
                        if (GuardianInfo.IsSaudiMother && !MotherInfo.IsDataValid)
                        {
                            await UserDialogs.Instance.NewAlertAsync("Please make sure all data are entered correctly.".Translate(), "Error".Translate());
                            return;
                        }

                        // Questions are loaded after moving, once the attributes page is the
                        // current step.
                        await MoveToNextViewAction(++CurrentIndex);

                        await LoadQuestions();
                    }

                    break;
                case StudentAttributeStep:
                    // Advances through the base command, then loads the questions for the
                    // inclinations page.
                    if (IsAllQuestionsAnswered())
                    {
                        base.MoveToNext.Execute(null);

                        await LoadInclinationQuestions();

                    }
                    break;
                case InclinationsDataStep:
                    if (await IsAllInclinationQuestionsAnswered())
                    {
                        await EndOfWizard();
                    }
                    break;
            }
        });

        public Command SearchAndGoNextCommand => new Command(async () =>
        {
            await FireValidation();

            // Only a valid national ID or email reaches the user lookup. Anything else shows an
            // alert and the wizard stays on the search step.
            if (Validator.NationalIdNumber(SearchText) || Validator.ValidEmailAddress(SearchText))
            {
                var response = await _userService.GetUserByEmailOrIdentity(SearchText);

                // A null response returns without any alert, and the wizard stays on the search
                // step.
                if (response is null)
                    return;

                // RES02 is the code this command treats as a found student.
                if (response.ResultCode == "RES02")
                {
                    SharedStatuses.Taarrof.TaarrofUser = response.ResultObject;
                    _student = response.ResultObject;

                    var registerationResponse = await TaarrofService.GetTaarrofRegistrationData(SharedStatuses.Taarrof.TaarrofUser.ID);
                    // An existing registration (RES00) is kept in both the shared state and
                    // OldRegistration and loaded into the forms. Otherwise the forms are set to
                    // null and the answers reset, so nothing carries over from an earlier search.
                    if (registerationResponse != null && registerationResponse.ResultCode == "RES00")
                    {
                        IsEditEnabled = true;

                        SharedStatuses.Taarrof.OldTaarrofRegistration = registerationResponse.ResultObject;
                        OldRegistration = registerationResponse.ResultObject;

                        await LoadFromExistingRegistration(true);
                    }
                    else
                    {
                        IsEditEnabled = true;

                        SharedStatuses.Taarrof.OldTaarrofRegistration = null;
                        OldRegistration = null;

                        PersonalData = null;
                        EducationInfo = null;
                        GuardianInfo = null;
                        MotherInfo = null;

                        SetDefaultAnswer(Questions);
                    }

                    // Both branches then move to the personal step.
                    await MoveToNextViewAction(++CurrentIndex);
                }
                else
                {
                    IsSearchSuccess = false;

                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error".Translate(), response.ResultMessage, "OK".Translate());
                }

            }
            else
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error".Translate(), "Enter the email or student ID number in the search box.".Translate(), "OK".Translate());
            }
        });
    }
}
