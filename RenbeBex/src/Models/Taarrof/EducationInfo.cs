/*
 * Holds the bindable education answers of a nomination form: administrative area, educational
 * administration, city, class, school type and school, plus a validity flag for several of them.
 * Picker controls get their option lists through the Func loaders. Each loader first checks that
 * the parent selections exist. If one is missing, it shows a translated alert and returns an empty
 * LookupListResultG; otherwise it asks LookupService. Selections form a chain: changing the area
 * clears the administration and the city, and changing the administration, the class or, in some
 * cases, the school type clears the school. ValidateSelectedClass asks TaarrofService whether the
 * current class fits the user and records the answer in IsClassValid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TaarrofService;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;

namespace RenbeBex.Models.Taarrof
{
    public class EducationInfo : NotifyPropertyChange
    {
        /// <summary>
        /// Services are created per instance; the loaders and LoadSchoolTypes go through
        /// _lookupService, and ValidateSelectedClass goes through _taarrofService.
        /// </summary>
        private readonly LookupService _lookupService = new LookupService();
        private readonly TaarrofService _taarrofService = new TaarrofService();
        private LookupValue _administrativeArea;
        private List<LookupValue> _administrativeAreas;
        private bool _areDegreesShown;
        private List<LookupValue> _cities;
        private LookupValue _city;
        private LookupValue _class;
        private LookupValue _educationalAdministration;
        private List<LookupValue> _educationalAdministrations;
        private string _englishDegreeLabel;
        private string _englishLastYear;
        private LookupValue _howKnowAboutOption;
        private LookupValue _howKnowAboutProject;
        /// <summary>
        /// The how-know options and the languages start from DummyData lists and are not reassigned
        /// inside this class; _schoolTypes also starts from DummyData, but LoadSchoolTypes
        /// overwrites it.
        /// </summary>
        private List<LookupValue> _howKnowAboutOptions = DummyData.HowKnowAboutOptions;
        private bool _isAdministrativeAreaValid;
        private bool _isCityValid;
        private bool _isClassValid;
        private bool _isEducationalAdministrationValid;
        private bool _isEnglishLastYearValid;
        private bool _isMathDegreeValid;
        private bool _isSchoolValid;
        private bool _isScienceDegreeValid;
        private bool _isTotalLastYearValid;
        private string _mathDegree;
        private string _mathDegreeLabel;
        private LookupValue _miqyasLanguage;
        private List<LookupValue> _miqyasLanguages = DummyData.Languages;
        private bool _preferredLanguage;
        private LookupValue _school;
        private List<LookupValue> _schools;
        private LookupValue _schoolType;
        private List<LookupValue> _schoolTypes = DummyData.SchoolTypes;
        private string _scienceDegree;
        private string _scienceDegreeLabel;
        private LookupValue _semester;
        private string _totalLastYear;
        private string _totalLastYearLabel;
        private bool _wishToGoInt;
        private Func<string, bool> _degreeValidationFunction;
        /// <summary>
        /// Parent view model; when it is null, ValidateSelectedClass treats the form as editable
        /// and runs the check.
        /// </summary>
        public NominationBaseVm ParentVm { get; set; }

        public EducationInfo()
        {
            // LoadSchoolTypes is started without await, so the constructor returns before
            // SchoolTypes is replaced, and bindings see the DummyData list until the service call
            // completes.
            LoadSchoolTypes();
        }

        public LookupValue SchoolType
        {
            get => _schoolType;
            set
            {
                // School is cleared only when a previous type exists and the new one has a
                // different Id. Going from Id 1 to Id 2 clears it, while a first selection (old
                // null) or setting null keeps it. The clearing happens before SetProperty, so
                // listeners see School reset first.
                if (value != null && _schoolType != null && _schoolType.Id != value.Id) School = null;
                SetProperty(ref _schoolType, value);
            }
        }

        public LookupValue Semester
        {
            get => _semester;
            set => SetProperty(ref _semester, value);
        }

        public LookupValue AdministrativeArea
        {
            get => _administrativeArea;
            // Clearing EducationalAdministration goes through its own setter, whose callback
            // clears School, so one area change resets the administration, the city and the school
            // together.
            set => SetProperty(ref _administrativeArea, value,
                onChanged: () =>
                {
                    EducationalAdministration = null;
                    City = null;
                });
        }

        public LookupValue EducationalAdministration
        {
            get => _educationalAdministration;
            // Schools are looked up per administration, so picking another administration clears
            // the school.
            set => SetProperty(ref _educationalAdministration, value,
                onChanged: () => { School = null; });
        }

        public bool PreferredLanguage
        {
            get => _preferredLanguage;
            set => SetProperty(ref _preferredLanguage, value);
        }

        public LookupValue City
        {
            get => _city;
            set => SetProperty(ref _city, value);
        }

        public LookupValue School
        {
            get => _school;
            set => SetProperty(ref _school, value);
        }

        public LookupValue HowKnowAboutProject
        {
            get => _howKnowAboutProject;
            set => SetProperty(ref _howKnowAboutProject, value);
        }

        public bool WishToGoInt
        {
            get => _wishToGoInt;
            set => SetProperty(ref _wishToGoInt, value);
        }

        public List<LookupValue> SchoolTypes
        {
            get => _schoolTypes;
            set => SetProperty(ref _schoolTypes, value);
        }

        /// <summary>
        /// Wraps LoadSchoolsMethod in the same Func shape as the other loaders; each call reads the
        /// selections current at that moment.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadSchools => async () => await LoadSchoolsMethod();

        /// <summary>
        /// The city list depends on the chosen area, so without an area the user is warned and an
        /// empty result is returned instead of calling the service.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadCities => async () =>
        {
            if (AdministrativeArea == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the School's Administration Area first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            return await _lookupService.GetCitiesForTaarrof(AdministrativeArea.Id);
        };

        /// <summary>
        /// Areas have no parent selection, so the service method is exposed directly as a method
        /// group.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadAreasFunction => _lookupService.GetAreas;

        public Func<Task<LookupListResultG>> LoadEducationAdministrations => async () =>
        {
            // Gender falls back to true when there is no Taarrof user or no gender value; it is
            // passed as the isMale argument when administrations are requested.
            var isMale = SharedStatuses.Taarrof.TaarrofUser?.Gender ?? true;

            if (AdministrativeArea == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the School's Administration Area first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            return await _lookupService.GetEducationalAdministrationByAreaId(AdministrativeArea.Id, isMale);
        };

        public List<LookupValue> AdministrativeAreas
        {
            get => _administrativeAreas;

            set => SetProperty(ref _administrativeAreas, value);
        }

        public List<LookupValue> EducationalAdministrations
        {
            get => _educationalAdministrations;

            set => SetProperty(ref _educationalAdministrations, value);
        }

        public List<LookupValue> Cities
        {
            get => _cities;

            set => SetProperty(ref _cities, value);
        }

        public List<LookupValue> Schools
        {
            get => _schools;
            set => SetProperty(ref _schools, value);
        }

        /// <summary>
        /// A new list is built on every read. Outside teacher nomination it holds eight grades with
        /// Ids 3 through 10; in teacher nomination it holds only Ids 3, 6 and 9. The chosen Id is
        /// what ValidateSelectedClass and GetSchools receive.
        /// </summary>
        public List<LookupValue> ClassTypes
        {
            get
            {
                if (!SharedStatuses.Taarrof.IsTeacherNomination)
                    return new List<LookupValue>
                    {
                        new LookupValue {Name = TranslateExtension.Translate("Grade 3"), Id = 3},
                        new LookupValue {Name = TranslateExtension.Translate("Grade 4"), Id = 4},
                        new LookupValue {Name = TranslateExtension.Translate("Grade 5"), Id = 5},
                        new LookupValue {Name = TranslateExtension.Translate("Grade  6"), Id = 6},
                        new LookupValue {Name = TranslateExtension.Translate("Grade 7"), Id = 7},
                        new LookupValue {Name = TranslateExtension.Translate("Grade 8"), Id = 8},
                        new LookupValue {Name = TranslateExtension.Translate("Grade 9"), Id = 9},
                        new LookupValue {Name = TranslateExtension.Translate("Grade 10"), Id = 10}
                    };
                return new List<LookupValue>
                {
                    new LookupValue {Name = TranslateExtension.Translate("Grade 3"), Id = 3},
                    new LookupValue {Name = TranslateExtension.Translate("Grade  6"), Id = 6},
                    new LookupValue {Name = TranslateExtension.Translate("Grade 9"), Id = 9}
                };
            }
        }

        public LookupValue Class
        {
            get => _class;

            // Schools are also looked up by class, so changing the class clears the school.
            set => SetProperty(ref _class, value, onChanged: () => { School = null; });
        }

        public string ScienceDegreeLabel
        {
            get => _scienceDegreeLabel;

            set => SetProperty(ref _scienceDegreeLabel, value);
        }

        public string MathDegreeLabel
        {
            get => _mathDegreeLabel;

            set => SetProperty(ref _mathDegreeLabel, value);
        }

        public List<LookupValue> HowKnowAboutOptions
        {
            get => _howKnowAboutOptions;
            set => SetProperty(ref _howKnowAboutOptions, value);
        }

        public LookupValue HowKnowAboutOption
        {
            get => _howKnowAboutOption;
            set => SetProperty(ref _howKnowAboutOption, value);
        }

        public string EnglishDegreeLabel
        {
            get => _englishDegreeLabel;
            set => SetProperty(ref _englishDegreeLabel, value);
        }

        public List<LookupValue> MiqyasLanguages
        {
            get => _miqyasLanguages;
            set => SetProperty(ref _miqyasLanguages, value);
        }

        public LookupValue MiqyasLanguage
        {
            get => _miqyasLanguage;
            set => SetProperty(ref _miqyasLanguage, value);
        }

        public bool IsClassValid
        {
            get => _isClassValid;
            set
            {
                SetProperty(ref _isClassValid, value);
            }
        }

        public bool IsAdministrativeAreaValid
        {
            get => _isAdministrativeAreaValid;
            set => SetProperty(ref _isAdministrativeAreaValid, value);
        }

        public bool IsEducationalAdministrationValid
        {
            get => _isEducationalAdministrationValid;
            set => SetProperty(ref _isEducationalAdministrationValid, value);
        }

        public bool IsCityValid
        {
            get => _isCityValid;
            set => SetProperty(ref _isCityValid, value);
        }

        public bool IsSchoolValid
        {
            get => _isSchoolValid;
            set => SetProperty(ref _isSchoolValid, value);
        }

        /// <summary>
        /// The getter reads only IsClassValid, while the setter writes the same value to the class,
        /// area, city, administration and school flags, resetting all five at once.
        /// </summary>
        public bool IsDataValid
        {
            get => IsClassValid;
            set => IsClassValid = IsAdministrativeAreaValid = IsCityValid = IsEducationalAdministrationValid
                = IsSchoolValid = value;
        }

        /// <summary>
        /// Replaces the initial DummyData school types with the service's ResultObject once the
        /// call returns.
        /// </summary>
        private async Task LoadSchoolTypes()
        {
            SchoolTypes = (await _lookupService.GetSchoolTypes()).ResultObject;
        }

        /// <summary>
        /// The administration is checked before the class, then the school type. Each missing choice
        /// shows its own warning and returns an empty result without a service call.
        /// </summary>
        private async Task<LookupListResultG> LoadSchoolsMethod()
        {
            if (EducationalAdministration == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the Educational Administration first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (Class == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the Class first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (SchoolType == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the school type first."),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            return await _lookupService.GetSchools(EducationalAdministration.Id, Class.Id, SchoolType.Id, 1);
        }

        /// <summary>
        /// Runs inside ServiceCaller.CallServiceFunction and returns its bool result. The value
        /// parameter is overwritten with Class before use, so the check always uses the current
        /// Class, which must be set along with a current Taarrof user.
        /// </summary>
        public async Task<bool> ValidateSelectedClass(LookupValue value = null)
        {
            return await ServiceCaller.CallServiceFunction<bool>(async () =>
            {
                value = Class;

                // A null parent counts as editable. When a parent exists with editing off, nothing
                // is checked and IsClassValid keeps its previous value.
                if (ParentVm == null || ParentVm.IsEditEnabled)
                {
                    await LoadingPopup.Show(TranslateExtension.Translate(
                        "To confirm the validity of the chosen chapter..."));
                    var result = await _taarrofService.ValidateClass(SharedStatuses.Taarrof.TaarrofUser.ID, value.Id);
                    // Any result code other than "CHK01" counts as failure: the user is warned,
                    // the class is flagged invalid and false is returned; "CHK01" flags it valid.
                    if (result.ResultCode != "CHK01")
                    {
                        await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                            TranslateExtension.Translate("The age of the student does not suit the specified grade"),
                            TranslateExtension.Translate("OK"));
                        IsClassValid = false;
                        return false;
                    }
                    IsClassValid = true;
                }

                // Reached both after a passing check and when editing is off, so true alone does
                // not mean the service was called.
                return true;
            }, true, null, null, true);
        }
    }
}
