/*
 * Holds a registrant's identity-verification form: four-part Arabic and English names, birth date,
 * national ID, nationality, country and city of residence, category, ID card image and related
 * flags. Choosing a ResidenceCountry with Id 1 sets IsSaudiSelected. LoadCitiesFunction exposes
 * the city loader of the LookupService created in the constructor. IsValid collects failures from
 * the names, ID number, city, nationality and country into one text, shows it in one alert and
 * returns false, or returns true when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using static Acr.UserDialogs.UserDialogs;

namespace RenbeBex.Models.Registration
{
    public class VerificationData : NotifyPropertyChange
    {
        /// <summary>
        /// A plain auto-property with no change notification that defaults to false. Because it is
        /// bool?, a null value does not equal false, so null also skips the nationality check in
        /// IsValid.
        /// </summary>
        public bool? IsSaudi { get; set; } = false;

        /// <summary>
        /// The service is created here so that LoadCitiesFunction can bind to its GetSaudiCities
        /// method.
        /// </summary>
        public VerificationData()
        {
            _lookupService = new LookupService();
        }

        public string FirstNameArabic
        {
            get => _firstNameArabic;
            set => SetProperty(ref _firstNameArabic, value);
        }

        public string SecondNameArabic
        {
            get => _secondNameArabic;
            set => SetProperty(ref _secondNameArabic, value);
        }

        public string ThirdNameArabic
        {
            get => _thirdNameArabic;
            set => SetProperty(ref _thirdNameArabic, value);
        }

        public string FourthNameArabic
        {
            get => _fourthNameArabic;
            set => SetProperty(ref _fourthNameArabic, value);
        }

        public string FirstNameEnglish
        {
            get => _firstNameEnglish;
            set => SetProperty(ref _firstNameEnglish, value);
        }

        public string SecondNameEnglish
        {
            get => _secondNameEnglish;
            set => SetProperty(ref _secondNameEnglish, value);
        }

        public string ThirdNameEnglish
        {
            get => _thirdNameEnglish;
            set => SetProperty(ref _thirdNameEnglish, value);
        }

        public string FourthNameEnglish
        {
            get => _fourthNameEnglish;
            set => SetProperty(ref _fourthNameEnglish, value);
        }

        public DateTime BirthDate
        {
            get => _birthDate;
            set => SetProperty(ref _birthDate, value);
        }

        public string NationalId
        {
            get => _nationalId;
            set => SetProperty(ref _nationalId, value);
        }

        public List<LookupValue> Nationalities
        {
            get => _nationalities;
            set => SetProperty(ref _nationalities, value);
        }

        public LookupValue Nationality
        {
            get => _nationality;
            set => SetProperty(ref _nationality, value);
        }

        public List<LookupValue> ResidenceCountries
        {
            get => _residenceCountries;
            set => SetProperty(ref _residenceCountries, value);
        }

        public LookupValue ResidenceCountry
        {
            get => _residenceCountry;
            // For a non-null country, IsSaudiSelected becomes true when Id is 1 and false
            // otherwise. Clearing the country keeps the previous value.
            set => SetProperty(ref _residenceCountry, value, nameof(ResidenceCountry), () =>
            {
                if (_residenceCountry != null)
                {
                    IsSaudiSelected = _residenceCountry.Id == 1;
                }
            });
        }

        public List<LookupValue> Cities
        {
            get => _cities;
            set => SetProperty(ref _cities, value);
        }

        public LookupValue City
        {
            get => _city;
            set => SetProperty(ref _city, value);
        }

        /// <summary>
        /// Each read makes a new delegate bound to GetSaudiCities on the same service instance; the
        /// cities are fetched only when a caller invokes it.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadCitiesFunction =>
            _lookupService.GetSaudiCities;

        public LookupValue Category
        {
            get => _category;
            set => SetProperty(ref _category, value);
        }

        public string IdCardImageUrl
        {
            get => _idCardImageUrl;
            set => SetProperty(ref _idCardImageUrl, value);
        }

        public string QiyasId
        {
            get => _qiyasId;
            set => SetProperty(ref _qiyasId, value);
        }

        public bool IsInConfirmationPage
        {
            get => _isInConfirmationPage;
            set => SetProperty(ref _isInConfirmationPage, value);
        }


        public string ResidenceOtherCity
        {
            get => _residenceOtherCity;
            set => SetProperty(ref _residenceOtherCity, value);
        }

        public bool IsSaudiSelected
        {
            get => _isSaudiSelected;
            set => SetProperty(ref _isSaudiSelected, value);
        }


        /// <summary>
        /// Every rule runs and failures accumulate as CRLF-ended lines before a single alert. The
        /// Arabic and English name checks each add at most one Arabic-language message for their
        /// four fields.
        /// </summary>
        public async Task<bool> IsValid()
        {
            string errors = "";
            if (!Validator.CheckArabicInput(FirstNameArabic) ||
                !Validator.CheckArabicInput(SecondNameArabic) ||
                !Validator.CheckArabicInput(ThirdNameArabic)
                || !Validator.CheckArabicInput(FourthNameArabic))
            {
                errors +=
                    "يجب إستخدام حروف عربية في خانات الاسم باللغة العربية\r\n";
            }

            if (!Validator.CheckEnglishInput(FirstNameEnglish) ||
                !Validator.CheckEnglishInput(SecondNameEnglish) ||
                !Validator.CheckEnglishInput(ThirdNameEnglish)
                || !Validator.CheckEnglishInput(FourthNameEnglish))
            {
                errors +=
                    "يجب إستخدام حروف إنجليزية في خانات الاسم باللغة بالإنجليزية\r\n";
            }

            // Validator.NationalIdNumber decides the accepted format; any failure adds one generic
            // message.
            if (!Validator.NationalIdNumber(NationalId))
            {
                errors +=
                    $"{TranslateExtension.Translate("Please enter a valid ID number.")}\r\n";
            }

            // A City picked from the list or a filled ResidenceOtherCity is enough. Only both
            // missing adds the message.
            if (City is null && !Validator.IsFilled(ResidenceOtherCity))
            {
                errors +=
                    $"{TranslateExtension.Translate("The city of residence must be chosen.")}\r\n";
            }

            // Nationality is required only when IsSaudi is exactly false, which is its default;
            // true or null skips this check.
            if (IsSaudi == false && Nationality is null)
            {
                errors +=
                    $"{TranslateExtension.Translate("Please enter nationality.\u00A0\u00A0")}\r\n";
            }

            if (ResidenceCountry is null)
            {
                errors +=
                    $"{TranslateExtension.Translate("Please enter your country of residence.")}\r\n";
            }

            // No alert appears on success. On failure the alert call is awaited before false is
            // returned.
            if (errors == "")
            {
                return true;
            }
            else
            {
                await Instance.NewAlertAsync(errors, TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("OK"));
                return false;
            }
        }

        private string _firstNameArabic;
        private string _fourthNameArabic;
        private string _secondNameArabic;
        private string _thirdNameArabic;
        private string _firstNameEnglish;
        private string _fourthNameEnglish;
        private string _secondNameEnglish;
        private string _thirdNameEnglish;
        private DateTime _birthDate;
        private string _nationalId;
        private List<LookupValue> _nationalities;
        private LookupValue _nationality;
        private List<LookupValue> _residenceCountries;
        private LookupValue _residenceCountry;
        private List<LookupValue> _cities;
        private LookupValue _city;
        private LookupValue _category;
        private string _idCardImageUrl;
        private string _qiyasId;
        private string _gulfPassportNumber;
        private bool _isInConfirmationPage;
        private string _residenceOtherCity;
        private bool _isSaudiSelected;
        /// <summary>
        /// Assigned once in the constructor and used only by LoadCitiesFunction.
        /// </summary>
        private readonly LookupService _lookupService;
    }
}
