/*
 * Holds a student's registration data for the Ibda forms. Identity fields are read live from
 * SharedStatuses.Ibda.IbdaUser. The editable choices form a chain from city to educational
 * administration to school, and the class list is derived from the educational level. The view
 * invokes Func properties that fetch lookup lists from LookupService. The administration and
 * school loaders show an alert and return an empty result when the earlier choice is missing.
 * Changing a parent choice clears the dependent one, and boolean flags record validity per field
 * for IsDataValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using System.Threading.Tasks;
using RenbeBex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;


namespace RenbeBex.ViewModels.Ibda
{
    public class StudentData : NotifyPropertyChange
    {
        private readonly LookupService _lookupService = new LookupService();

        #region Immutable

        /// <summary>
        /// These read-only values are computed from the shared user on each get and raise no change
        /// notification, so a view shows whatever the shared user holds at the moment it reads
        /// them.
        /// </summary>
        public string FullName => SharedStatuses.Ibda.IbdaUser?.FullName;

        /// <summary>
        /// A true Gender maps to the translated "Male" and false to "Female". IbdaUser must be
        /// non-null here, and also for IdNumber, since neither uses the null-conditional access of
        /// the neighbouring properties.
        /// </summary>
        public string Sex =>
            SharedStatuses.Ibda.IbdaUser.Gender ? "Male".Translate() : "Female".Translate();

        public string Nationality => SharedStatuses.Ibda.IbdaUser?.Nationality?.Name ;
        public string DateOfBirth => SharedStatuses.Ibda.IbdaUser?.BirthDateHijri;
        /// <summary>
        /// Excluded from JSON serialization. The "D" format prints the ID as plain digits without
        /// group separators, and an absent ID gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string IdNumber =>
            SharedStatuses.Ibda.IbdaUser.YakeenID.HasValue
                ? SharedStatuses.Ibda.IbdaUser.YakeenID.Value.ToString("D")
                : string.Empty;
        public string Email => SharedStatuses.Ibda.IbdaUser?.Email;

        #endregion

        private List<LookupValue> _cities;

        public List<LookupValue> Cities
        {
            get => _cities;
            set => SetProperty(ref _cities, value);
        }

        private LookupValue _city;

        public LookupValue City
        {
            get => _city;
            // Choosing a different city clears EducationalAdministration, whose own callback then
            // clears School, so the whole chain below the city resets.
            set => SetProperty(ref _city, value, onChanged: () => { EducationalAdministration = null; });

        }

        private List<LookupValue> _educationalAdministrations;

        public List<LookupValue> EducationalAdministrations
        {
            get => _educationalAdministrations;
            set => SetProperty(ref _educationalAdministrations, value);
        }

        private LookupValue _educationalAdministration;

        public LookupValue EducationalAdministration
        {
            get => _educationalAdministration;
            set => SetProperty(ref _educationalAdministration, value, onChanged: () => { School = null; });

        }

        public List<LookupValue> EducationalLevels => DummyData.EducationalLevels;

        /// <summary>
        /// Starts at the first level in DummyData.EducationalLevels, so EducationalLevel is
        /// non-null until it is explicitly set otherwise.
        /// </summary>
        private LookupValue _educationalLevel = DummyData.EducationalLevels[0];

        public LookupValue EducationalLevel
        {
            get => _educationalLevel;
            // Classes are rebuilt on every assignment, even when the same level is set again.
            set
            {
                SetProperty(ref _educationalLevel, value);
                LoadClassesMethod();
            }
        }

        private List<LookupValue> _schools;

        public List<LookupValue> Schools
        {
            get => _schools;
            set => SetProperty(ref _schools, value);
        }

        private LookupValue _school;

        public LookupValue School
        {
            get => _school;
            set => SetProperty(ref _school, value);
        }

        private List<LookupValue> _classes = DummyData.Classes;

        public List<LookupValue> Classes
        {
            get => _classes;
            set => SetProperty(ref _classes, value);
        }

        private LookupValue _class;

        public LookupValue Class
        {
            get => _class;
            set => SetProperty(ref _class, value);
        }

        /// <summary>
        /// Builds a new list with freshly translated names on every read, ordered from first grade
        /// primary to third grade high school with Ids 1 to 12. LoadClassesMethod slices this list
        /// by position, so the order must be kept.
        /// </summary>
        public List<LookupValue> AllClasses => new List<LookupValue>()
        {
            new LookupValue()
            {
                Id = 1,
                Name = "First grade primary".Translate()
            },
            new LookupValue()
            {
                Id = 2,
                Name = "Second grade primary".Translate()
            },
            new LookupValue()
            {
                Id =3,
                Name = "Third grade primary".Translate()
            },
            new LookupValue()
            {
                Id = 4,
                Name = "fourth grade primary".Translate()
            },
            new LookupValue()
            {
                Id = 5,
                Name = "fifth year primary".Translate()
            }  ,new LookupValue()
            {
                Id = 6,
                Name = "sixth grade primary".Translate()
            } , new LookupValue()
            {
                Id = 7,
                Name = "Middle First Grade".Translate()
            },new LookupValue()
            {
                Id = 8,
                Name = "Middle Second Grade".Translate()
            },new LookupValue()
            {
                Id = 9,
                Name = "Middle third grade".Translate()
            },new LookupValue()
            {
                Id = 10,
                Name = "First grade high school".Translate()
            },new LookupValue()
            {
                Id = 11,
                Name = "Second grade high school".Translate()
            },new LookupValue()
            {
                Id = 12,
                Name = "Third grade high school".Translate()
            }
        };

        private string _mobileNumber;

        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        private string _phoneNumber;  

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        /// <summary>
        /// Each of these Func properties returns a new delegate on every read, and the view calls
        /// it to fetch a lookup list. Cities need no earlier choice.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadCitiesFunction =>
            async () => await _lookupService.GetSaudiCities();

        public Func<Task<LookupListResultG>> LoadEducationAdministrations =>
            async () => await EducationAdministrations();

        public Func<Task<LookupListResultG>> LoadSchools =>
            async () => await LoadSchoolsMethod();

        private bool _isCityValid;

        public bool IsCityValid
        {
            get => _isCityValid;
            set => SetProperty(ref _isCityValid, value);
        }

        private bool _isEducationalAdministrationValid;
        public bool IsEducationalAdministrationValid
        {
            get => _isEducationalAdministrationValid;
            set => SetProperty(ref _isEducationalAdministrationValid, value);
        }

        private bool _isClassValid;
        public bool IsClassValid
        {
            get => _isClassValid;
            set => SetProperty(ref _isClassValid, value);
        }

        private bool _isSchoolValid;
        public bool IsSchoolValid
        {
            get => _isSchoolValid;
            set => SetProperty(ref _isSchoolValid, value);
        }

        private bool _isMobileNumberValid;
        public bool IsMobileNumberValid
        {
            get => _isMobileNumberValid;
            set => SetProperty(ref _isMobileNumberValid, value);
        }
        /// <summary>
        /// Starts true, unlike the other validity flags, so IsDataValid does not wait on a
        /// phone-number check.
        /// </summary>
        private bool _isPhoneNumberValid = true;
        public bool IsPhoneNumberValid
        {
            get => _isPhoneNumberValid;
            set => SetProperty(ref _isPhoneNumberValid, value);
        }

        /// <summary>
        /// Only the city, mobile and phone flags count here; the administration, school and class
        /// flags are tracked but not combined. The setter writes one value to all three.
        /// </summary>
        public bool IsDataValid
        {
            get => IsCityValid   && IsMobileNumberValid && IsPhoneNumberValid;
            set => IsMobileNumberValid = IsPhoneNumberValid = IsCityValid = value;
        }

        /// <summary>
        /// The administration is checked before the level, so with both missing the user sees only
        /// the administration alert. Each failed check waits for the alert to be dismissed and
        /// returns an empty LookupListResultG without calling the service.
        /// </summary>
        private async Task<LookupListResultG> LoadSchoolsMethod()
        {
            if (EducationalAdministration==null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(),
                    "Please select the Educational Administration first".Translate(), "OK".Translate());

                return new LookupListResultG();
            }
            if (EducationalLevel==null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(),
                    "The school stage must be selected first.".Translate(), "OK".Translate());

                return new LookupListResultG();
            }
            // Gender comes from SharedStatuses.Taarrof.TaarrofUser and falls back to true when
            // that user is absent.
            bool gender = SharedStatuses.Taarrof.TaarrofUser?.Gender ?? true;
            return await _lookupService.GetSchools(EducationalAdministration.Id, gender, EducationalLevel.Id);
        }

        private async Task<LookupListResultG> EducationAdministrations()
        {

            bool gender = SharedStatuses.Taarrof.TaarrofUser?.Gender ?? true;
            // City.Id is used only when a city is chosen. Otherwise an alert asks for the city
            // first and an empty result is returned.
            if (City != null) return await _lookupService.GetEducationalAdministrationByCityId(City.Id,gender);
            await Application.Current.MainPage.DisplayAlert("Error".Translate(),
                "You have to choose the city of residence first.".Translate(), "OK".Translate());

            return new LookupListResultG();
        }

        private void LoadClassesMethod()
        {
            // Level Id 1 takes the first six grades (Ids 1 to 6). Id 2 skips six and takes Ids 7
            // to 9, and Id 3 skips nine and takes Ids 10 to 12. A null level or any other Id gives
            // all twelve.
            switch (EducationalLevel?.Id)
            {
                   
                case 1:
                    Classes = AllClasses.Take(6).ToList();
                    break;
                case 2:
                    Classes = AllClasses.Skip(6).Take(3).ToList();
                    break;
                case 3:
                    Classes = AllClasses.Skip(9).Take(3).ToList();
                    break;
                default:
                    Classes = AllClasses;
                    break;
            }
        }
    }
}
