/*
 * Drives a page that edits the profile held in SharedStatuses.Ibda.IbdaUser.
 * BeforeViewModelInitialized first picks which fields show, using that user's nationality id and
 * VerificationType. It then loads the nationality, country and city lists and copies the cached
 * user into the bindable properties. UpdateDataCommand checks the form with IsDataValid, which
 * uses the same nationality and level split, builds a service User with GetUserData and sends it
 * through UsersClient. On a successful response SetPersonalDataBack writes the form into the
 * cached user and the page is popped, so the cached user is read at start, used for fallbacks
 * while sending, and overwritten after success.
 */
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.LookupService;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.Helpers;
using Microsoft.AppCenter.Analytics;
using RenbeBex.Views.Account.ConfirmationViews;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using UserProfileGenService;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView.Animations;
using RenbeBex.Services;
namespace RenbeBex.ViewModels.Account
{
    /// <summary>
    /// Every property except the visibility flags notifies through SetProperty from ViewModelBase.
    /// Some setters also take a callback that keeps dependent visibility flags in step.
    /// </summary>
    public class EditUserDataVm : ViewModelBase
    {
        /// <summary>
        /// Each view model instance creates its own clients. UsersClient sends the update, and
        /// LookupClient fills the three selection lists in LoadLookups.
        /// </summary>
        private readonly UsersClient _usersClient = new UsersClient();
        private readonly LookupClient _lookupClient = new LookupClient();
        #region props
        private string _userTypeText;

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

        /// <summary>
        /// Free-text user type, shown only when UserType has Id 5. GetUserData falls back to the
        /// cached OtherType only when this is null, so an empty string is sent as it is.
        /// </summary>
        public string UserTypeText
        {
            get => _userTypeText;
            set => SetProperty(ref _userTypeText, value);
        }

        /// <summary>
        /// Written only by the UserType setter callback, never directly by the page logic.
        /// </summary>
        public bool IsUserTypeTextVisible
        {
            get => _isUserTypeTextVisible;
            set => SetProperty(ref _isUserTypeTextVisible, value);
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

        /// <summary>
        /// Snapshot of the mobile number taken in SetPersonalData. IsDataValid compares it with
        /// MobileNumber to decide whether an unconfirmed change blocks saving.
        /// </summary>
        public string OriginalMobileNumber
        {
            get => _originalNumber;
            set => SetProperty(ref _originalNumber, value);
        }
        /// <summary>
        /// Snapshot of the email from SetPersonalData, compared with UserEmail in IsDataValid in
        /// the same way as OriginalMobileNumber.
        /// </summary>
        public string OriginalEmail
        {
            get => _originalEmail;
            set => SetProperty(ref _originalEmail, value);
        }

        /// <summary>
        /// GetUserData does not send this value. It is only compared with OriginalEmail and passed
        /// to the email confirmation page by SendEmailCode.
        /// </summary>
        public string UserEmail
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }
        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        public LookupValue UserType
        {
            get => _userType;
            set
            {
                // The callback runs after the new value is stored. Id 5 shows the free-text type
                // box, any other non-null value hides it, and null leaves the flag as it was.
                SetProperty(ref _userType, value, nameof(UserType), () =>
                {
                    if (_userType != null)
                    {
                        IsUserTypeTextVisible = _userType.Id == 5;//نوع المستخدم آخر
                    }
                });
            }
        }

        public LookupValue Nationality
        {
            get => _nationality;
            set => SetProperty(ref _nationality, value);
        }

        public LookupValue Gender
        {
            get => _gender;
            set => SetProperty(ref _gender, value);
        }

        /// <summary>
        /// default(DateTime) stands for "not chosen". IsDataValid rejects it where birth date is
        /// required, and SetPersonalDataBack would format it as "1/1/0001".
        /// </summary>
        public DateTime BirthDate
        {
            get => _birthDate;
            set => SetProperty(ref _birthDate, value);
        }

        public string BirthPlace
        {
            get => _birthPlace;
            set => SetProperty(ref _birthPlace, value);
        }

        public LookupValue ResidenceCountry
        {
            get => _residenceCountry;
            set
            {
                // Id 1 shows the ResidenceCity picker and hides CityText; any other id, and null,
                // do the reverse. SetPersonalData assigns this after ShowFieldsBasedOnType, so
                // when the callback runs it replaces the IsResidenceCityVisible value set there.
                // Example: switching from Id 1 to Id 3 hides the picker and shows CityText, yet
                // ResidenceCity keeps its old value and GetUserData still sends it.
                SetProperty(ref _residenceCountry, value, nameof(ResidenceCountry), () =>
                {
                    if (_residenceCountry?.Id == 1)//المملكة العربية السعودية
                    {
                        IsCityTextVisible = false;
                        IsResidenceCityVisible = true;
                    }
                    else
                    {
                        IsCityTextVisible = true;
                        IsResidenceCityVisible = false;
                    }
                });
            }
        }

        /// <summary>
        /// Either this or a non-empty CityText satisfies the city check in IsDataValid.
        /// </summary>
        public LookupValue ResidenceCity
        {
            get => _residenceCity;
            set => SetProperty(ref _residenceCity, value);
        }
        private string _cityText;

        public string CityText
        {
            get => _cityText;
            set => SetProperty(ref _cityText, value);
        }
        private bool _isCityTextVisible;

        public bool IsCityTextVisible
        {
            get => _isCityTextVisible;
            set => SetProperty(ref _isCityTextVisible, value);
        }

        /// <summary>
        /// Required and checked as numeric only in the non-Saudi first-level branch of IsDataValid.
        /// SetPersonalDataBack copies it into the cached IqamaID.
        /// </summary>
        public string IqamaaNumber
        {
            get => _iqamaaNumber;
            set => SetProperty(ref _iqamaaNumber, value);
        }

        /// <summary>
        /// Loaded by writing the backing field through TryParse, so no change notification is
        /// raised when the page opens. default(DateTime) means no date, and both GetUserData and
        /// SetPersonalDataBack then keep the cached string.
        /// </summary>
        public DateTime IqamaExpiryDate
        {
            get => _iqamaExpiryDate;
            set => SetProperty(ref _iqamaExpiryDate, value);
        }

        /// <summary>
        /// Nullable so a user with no id number loads as null. IsDataValid checks its string form
        /// with Validator.NationalIdNumber only in the Saudi first-level branch.
        /// </summary>
        public long? Nid
        {
            get => _nid;
            set => SetProperty(ref _nid, value);
        }

        public string NidPlace
        {
            get => _nidPlace;
            set => SetProperty(ref _nidPlace, value);
        }

        /// <summary>
        /// Filled once by LoadLookups from the lookup service results, before SetPersonalData
        /// assigns the selected values.
        /// </summary>
        public List<LookupValue> Nationalities
        {
            get => _nationalities;
            set => SetProperty(ref _nationalities, value);
        }

        public List<LookupValue> Countries
        {
            get => _countries;
            set => SetProperty(ref _countries, value);
        }

        public List<LookupValue> Cities
        {
            get => _cities;
            set => SetProperty(ref _cities, value);
        }

        public bool IsResidenceCityVisible
        {
            get => _isResidenceCityVisible;
            set => SetProperty(ref _isResidenceCityVisible, value);
        }
        #region visibility props

        /// <summary>
        /// Plain auto-properties with no change notification. They are set once in
        /// ShowFieldsBasedOnType before the data is loaded, and later changes would not be
        /// announced to a bound view.
        /// </summary>
        public bool IsNameArabicVisible { get; set; }
        public bool IsNameEnglishVisible { get; set; }
        public bool IsMobileNumberVisible { get; set; }
        public bool IsUserTypeVisible { get; set; }
        public bool IsNationalityVisible { get; set; }
        public bool IsGenderVisible { get; set; }
        public bool IsBirthDateVisible { get; set; }
        public bool IsBirthPlaceVisible { get; set; }
        public bool IsResidenceCountryVisible { get; set; }
        public bool IsIqamaaNumberVisible { get; set; }
        public bool IsIqamaExpiryDateVisible { get; set; }
        public bool IsNidVisible { get; set; }
        public bool IsNidPlaceVisible { get; set; }
        #endregion

        private string _firstNameArabic;
        private string _secondNameArabic;
        private string _thirdNameArabic;
        private string _fourthNameArabic;
        private string _firstNameEnglish;
        private string _secondNameEnglish;
        private string _thirdNameEnglish;
        private string _fourthNameEnglish;
        private string _mobileNumber;
        private string _email;
        private string _originalNumber;
        private string _originalEmail;
        private LookupValue _userType;
        private LookupValue _nationality;
        private LookupValue _gender;
        private DateTime _birthDate;
        private string _birthPlace;
        private LookupValue _residenceCountry;
        private LookupValue _residenceCity;
        private string _iqamaaNumber;
        private DateTime _iqamaExpiryDate;
        private long? _nid;
        private string _nidPlace;
        private List<LookupValue> _nationalities;
        private List<LookupValue> _countries;
        private List<LookupValue> _cities;
        private bool _isUserTypeTextVisible;
        private bool _isResidenceCityVisible;
        #endregion

        #region commands

        /// <summary>
        /// Each read of this property builds a new command. The flow is: validation shows its own
        /// alert and stops on failure; otherwise the update is sent inside ServiceCaller, and the
        /// cache is refreshed and the page popped only on success.
        /// </summary>
        public AsyncCommand UpdateDataCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    bool dataValid = await IsDataValid();
                    if (dataValid)
                    {
                        await ServiceCaller.CallServiceFunction(async () =>
                       {
                           // Built from the current form, with fallbacks to the cached user for
                           // unset lookups and non-editable fields.
                           var user = GetUserData();
                           var result = await _usersClient.UpdateBasicInfoAsync(user);
                           // CheckApiResponse receives the translated service name and messages
                           // and shows them. Only a true result leads to the cache update and
                           // navigation.
                           if (await SharedCommands.CheckApiResponse(result,
                                   serviceDisplayName: TranslateExtension.Translate("Edit Personal Information"),
                                   successMessage: TranslateExtension.Translate("Data has been modified."),
                                   errorMessage: TranslateExtension.Translate("Please make sure all data are entered correctly. "), showErrorMessage: true))
                           {
                               // The form is copied into the cached user only after the server
                               // accepted it, so a rejected update leaves the cache as it was
                               // loaded.
                               SetPersonalDataBack();

                               await SharedStatuses.NavigationService.PopAsync();
                           }

                           // The lambda returns 0 only so that it has a result type for
                           // CallServiceFunction.
                           return 0;
                       });


                    }
                });
            }
        }
        /// <summary>
        /// Opens the email change page. The email itself is not edited on this page.
        /// </summary>
        public AsyncCommand OpenChangeEmailCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // Navigation is marshalled to the main thread. The push task is started there,
                    // and the command completes without waiting for it.
                    Device.BeginInvokeOnMainThread(() => SharedStatuses.NavigationService.PushAsync(new Views.Account.ChangeEmail.ChangeEmailView()));
                });
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Maps the form onto a new service User for UpdateBasicInfoAsync. Name, mobile, birth data
        /// and NidPlace are taken straight from the form, even when null. Lookups and a few text
        /// fields fall back to the cached user through ??. Fields this page does not edit are
        /// copied from the cache.
        /// </summary>
        private UserProfileGenService.User GetUserData()
        {
            var user = SharedStatuses.Ibda.IbdaUser;
            UserProfileGenService.User userData = new UserProfileGenService.User();
            userData.ID = SharedStatuses.Ibda.IbdaUser.ID;
            userData.EnglishFirstName = FirstNameEnglish;
            userData.EnglishSecondName = SecondNameEnglish;
            userData.EnglishThirdName = ThirdNameEnglish;
            userData.EnglishFamilyName = FourthNameEnglish;
            userData.FirstName = FirstNameArabic;
            userData.SecondName = SecondNameArabic;
            userData.ThirdName = ThirdNameArabic;
            userData.FamilyName = FourthNameArabic;
            userData.Mobile = MobileNumber;
            // ?? only replaces null, so a cleared lookup sends the cached value rather than
            // nothing.
            userData.Nationality = Nationality ?? user.Nationality;
            // The service gender is a bool: true when the selected item equals
            // DummyData.Genders[0], and false for Genders[1] or null. SetPersonalData uses the
            // same mapping in reverse.
            userData.Gender = Gender == DummyData.Genders[0];
            userData.BirthDate = BirthDate;
            userData.BirthPlace = BirthPlace;

            // BirthCountry is not on the form and is always sent as cached.
            userData.BirthCountry = user.BirthCountry;
            userData.ResidenceCountry = ResidenceCountry ?? user.ResidenceCountry;
            userData.ResidenceCity = ResidenceCity ?? user.ResidenceCity;
            // A null CityText falls back to the cached other-city text; an empty string is sent as
            // it is.
            userData.ResidenceOtherCity = CityText ?? user.ResidenceOtherCity;
            // Only the view model's own copy of the image URL is sent. It comes from the cached
            // user in SetPersonalData and is not changed here.
            userData.PersonalImageUrl = PersonalImageUrl;
            // The service takes a list of types, but this page always sends exactly one entry,
            // using 0 when no type is selected.
            userData.Types = new List<int>
            {
                UserType?.Id ?? 0
            };
            userData.OtherType = UserTypeText ?? user.OtherType;
            userData.YakeenIssuePlace = NidPlace;
            userData.BirthDateHijri = user.BirthDateHijri;
            // The editor is recorded as the user themself, with the cached ID cast to long.
            userData.UpdatedBy = new UserProfileGenService.User() { ID = (long)user.ID };
            userData.YakeenID = user.YakeenID;
            // YakeenID and IqamaID are taken from the cached user, not from the editable Nid and
            // IqamaaNumber properties.
            userData.IqamaID = user.IqamaID;
            // default(DateTime) means no expiry date was parsed or picked, so the cached string is
            // sent as it was. Otherwise 5 March 2025 becomes "3/5/2025". The invariant culture is
            // used, so the "/" and the Gregorian calendar are kept on every device.
            userData.IqamaExpirationDate = IqamaExpiryDate != default(DateTime) ?  IqamaExpiryDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture) :user.IqamaExpirationDate;
            return userData;
        }
        private string _personalImageUrl;

        public string PersonalImageUrl
        {
            get => _personalImageUrl;
            set => SetProperty(ref _personalImageUrl, value);
        }
        /// <summary>
        /// Reads the cached user's gender directly, not the Gender property, so it does not change
        /// while the form is edited.
        /// </summary>
        public bool IsMale => SharedStatuses.Ibda.IbdaUser.Gender;
        /// <summary>
        /// Order matters. Visibility flags are set first, because they raise no notifications.
        /// Lists are loaded next, so the options exist before selections arrive. Personal data is
        /// last, so the ResidenceCountry callback can override IsResidenceCityVisible.
        /// </summary>
        public override async Task BeforeViewModelInitialized()
        {

            ShowFieldsBasedOnType();

            await LoadLookups();

            SetPersonalData();
        }

        /// <summary>
        /// The three lookup calls run one after another inside a single ServiceCaller call, and
        /// each list is assigned as soon as its call returns.
        /// </summary>
        private async Task LoadLookups()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var nationalities = await _lookupClient.GetNationalitiesAsync();
                // ResultObject is assigned without a check, so a null result leaves the list null.
                Nationalities = nationalities.ResultObject;

                var countries = await _lookupClient.GetCountriesAsync();
                Countries = countries.ResultObject;


                var cities = await _lookupClient.GetSaudiCitiesAsync();
                Cities = cities.ResultObject;

                return 0;

            });

        }

        /// <summary>
        /// Copies the cached user into the bindable properties. Most assignments go through setters
        /// and notify. BirthDate and IqamaExpiryDate are written straight to their fields.
        /// </summary>
        private void SetPersonalData()
        {
            RenbeBex.Services.General.Contracts.User user = SharedStatuses.Ibda.IbdaUser;
            FirstNameArabic = user.FirstName;
            SecondNameArabic = user.SecondName;
            ThirdNameArabic = user.ThirdName;
            FourthNameArabic = user.FamilyName;
            FirstNameEnglish = user.EnglishFirstName;
            SecondNameEnglish = user.EnglishSecondName;
            UserTypeText = user.OtherType;
            ThirdNameEnglish = user.EnglishThirdName;
            FourthNameEnglish = user.EnglishFamilyName;
            // The chained assignment stores the same value both as the editable number and as the
            // snapshot that IsDataValid compares against. The email on the next line is handled
            // the same way.
            MobileNumber = OriginalMobileNumber = user.Mobile;
            UserEmail =OriginalEmail= user.Email;
            // First throws if Types is empty or no entry in DummyData.UserTypes has a matching Id.
            // The assignment runs the UserType callback, which sets IsUserTypeTextVisible.
            UserType = DummyData.UserTypes.First(x =>
                x.Id == user.Types[0]);
            Nationality = user.Nationality;
            // true maps to Genders[0] and false to Genders[1], matching how GetUserData turns the
            // selection back into a bool.
            Gender = user.Gender ? DummyData.Genders[0] : DummyData.Genders[1];
            // TryParse writes the backing field directly, so no change notification is raised for
            // BirthDate. If the cached text does not parse, the field becomes default(DateTime),
            // which IsDataValid treats as not chosen. Parsing uses the invariant culture.
            DateTime.TryParse(user.BirthDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out _birthDate);
            BirthPlace = user.BirthPlace;
            // Setting this runs the callback that chooses between the city picker and the
            // free-text city.
            ResidenceCountry = user.ResidenceCountry;
            ResidenceCity = user.ResidenceCity;
            CityText = user.ResidenceOtherCity;
            IqamaaNumber = user.IqamaID;
            // Same parsing rule as BirthDate. A failed parse keeps the cached expiry string in
            // GetUserData and SetPersonalDataBack.
            DateTime.TryParse(user.IqamaExpirationDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out _iqamaExpiryDate);
            Nid = user.YakeenID;
            NidPlace = user.YakeenIssuePlace;
            PersonalImageUrl = user.PersonalImageUrl;
        }
        /// <summary>
        /// Writes the form back into the cached user after a successful update, so other views
        /// bound to it show the new values. The full-name and type-string notifications are raised
        /// by hand after their inputs change.
        /// </summary>
        private void SetPersonalDataBack()
        {
            RenbeBex.Services.General.Contracts.User user = SharedStatuses.Ibda.IbdaUser;
            user.SetPropertye(nameof(user.FirstName), FirstNameArabic);
            user.SetPropertye(nameof(user.FirstName), FirstNameArabic);
            user.SetPropertye(nameof(user.SecondName), SecondNameArabic);
            user.SetPropertye(nameof(user.ThirdName), ThirdNameArabic);
            user.SetPropertye(nameof(user.FamilyName), FourthNameArabic);
            user.SetPropertye(nameof(user.EnglishFirstName), FirstNameEnglish);
            user.SetPropertye(nameof(user.EnglishSecondName), SecondNameEnglish);
            user.SetPropertye(nameof(user.EnglishThirdName), ThirdNameEnglish);
            user.SetPropertye(nameof(user.EnglishFamilyName), FourthNameEnglish);
            // FullName and EnglishFullName are notified after all name parts are set, so listeners
            // see the complete new names.
            user.OnPropertyChanged(nameof(user.FullName));
            user.OnPropertyChanged(nameof(user.EnglishFullName));
            user.SetPropertye(nameof(user.OtherType), UserTypeText);
            // The comparison has to run before Mobile is overwritten on the next step. A changed
            // number clears MobileActivation, so it must be confirmed again.
            if (user.Mobile != MobileNumber)
            {
                user.SetPropertye(nameof(user.MobileActivation), (bool?)false);
            }
            user.SetPropertye(nameof(user.Mobile), MobileNumber);
            // Types is replaced with a one-item list, and TypeString is notified explicitly.
            // UserType is read without a null check here.
            user.Types = new List<int> { UserType.Id };
            user.OnPropertyChanged(nameof(user.TypeString));
            user.SetPropertye(nameof(user.Nationality), Nationality);
            // Gender is stored as true only for a selected item with Id 1; null or any other id
            // stores false.
            user.SetPropertye(nameof(user.Gender), Gender != null && Gender.Id == 1);
            // Dates are cached as invariant "M/d/yyyy" text, for example 5 March 2025 becomes
            // "3/5/2025", the same format that SetPersonalData parses back.
            user.SetPropertye(nameof(user.BirthDate), BirthDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture));
            user.SetPropertye(nameof(user.BirthPlace), BirthPlace);
            user.SetPropertye(nameof(user.ResidenceCountry), ResidenceCountry);
            user.SetPropertye(nameof(user.ResidenceCity), ResidenceCity);
            user.SetPropertye(nameof(user.ResidenceOtherCity), CityText);
            user.SetPropertye(nameof(user.IqamaID), IqamaaNumber);
            // Keeps the cached expiry string when no date was parsed or picked, the same rule
            // GetUserData applies.
            user.SetPropertye(nameof(user.IqamaExpirationDate), IqamaExpiryDate != default(DateTime) ? IqamaExpiryDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture) : user.IqamaExpirationDate);
            user.SetPropertye(nameof(user.YakeenID), Nid);
            user.SetPropertye(nameof(user.YakeenIssuePlace), NidPlace);
        }

        /// <summary>
        /// Chooses visible fields from two inputs: nationality id 1, held in isSaudi, and
        /// VerificationType above 1. Saudi above level 1 shows English name, mobile, type, country
        /// and city. Saudi level 1 adds Arabic name, nationality, gender, birth data and Nid
        /// fields. Non-Saudi above level 1 shows Arabic name, mobile and city. Non-Saudi level 1
        /// shows the full form with iqama fields.
        /// </summary>
        private void ShowFieldsBasedOnType()
        {
            // The null-conditional chain makes this false when the user or its nationality is
            // null, so such a user takes the non-Saudi branches.
            bool isSaudi = SharedStatuses.Ibda.IbdaUser?.Nationality?.Id == 1;
            // A null VerificationType makes the lifted comparison false, which counts as first
            // level.
            bool isAboveFirstLevel = SharedStatuses.Ibda.IbdaUser?.VerificationType > 1;
            if (isSaudi)
            {
                if (isAboveFirstLevel)
                {
                    IsNameEnglishVisible = true;
                    IsMobileNumberVisible = true;
                    IsUserTypeVisible = true;
                    IsResidenceCountryVisible = true;
                    IsResidenceCityVisible = true;
                }
                else
                {
                    IsNameArabicVisible = true;
                    IsNameEnglishVisible = true;
                    IsMobileNumberVisible = true;
                    IsUserTypeVisible = true;
                    IsNationalityVisible = true;
                    IsGenderVisible = true;
                    IsBirthDateVisible = true;
                    IsBirthPlaceVisible = true;
                    IsResidenceCountryVisible = true;
                    IsResidenceCityVisible = true;
                    IsNidVisible = true;
                    IsNidPlaceVisible = true;
                }

            }
            else
            {
                if (isAboveFirstLevel)
                {
                    IsNameArabicVisible = true;
                    IsMobileNumberVisible = true;
                    IsResidenceCityVisible = true;
                }
                else
                {
                    IsNameArabicVisible = true;
                    IsNameEnglishVisible = true;
                    IsMobileNumberVisible = true;
                    IsUserTypeVisible = true;
                    IsNationalityVisible = true;
                    IsGenderVisible = true;
                    IsBirthDateVisible = true;
                    IsBirthPlaceVisible = true;
                    IsResidenceCountryVisible = true;
                    IsResidenceCityVisible = true;
                    IsIqamaaNumberVisible = true;
                    IsIqamaExpiryDateVisible = true;
                }
            }

        }

        /// <summary>
        /// Mirrors the four branches of ShowFieldsBasedOnType, so only visible fields are required.
        /// Every failed check appends a translated message, and the mobile and email confirmation
        /// checks run for every branch. An empty result returns true; otherwise one alert shows all
        /// messages and false is returned.
        /// </summary>
        public async Task<bool> IsDataValid()
        {
            string message = "";
            bool isSaudi = SharedStatuses.Ibda.IbdaUser?.Nationality?.Id == 1;
            bool isAboveFirstLevel = SharedStatuses.Ibda.IbdaUser?.VerificationType > 1;
            if (isSaudi)
            {
                if (isAboveFirstLevel)
                {
                    // Saudi users above level 1 are checked only on the English name, mobile,
                    // type, country and city.
                    if (!Validator.IsFilled(FirstNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n First name must be entered in English");
                    }
                    if (!Validator.IsFilled(SecondNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n The second name must be entered in English");
                    }
                    if (!Validator.IsFilled(ThirdNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n The third name must be entered in English");
                    }
                    if (!Validator.IsFilled(FourthNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n The fourth name must be entered in English ");
                    }
                    if (!Validator.IsFilled(MobileNumber))
                    {
                        message += TranslateExtension.Translate("\r\n Mobile number must be entered ");
                    }
                    if (!Validator.IsNumber(MobileNumber))
                    {
                        message += TranslateExtension.Translate("\r\n Numbers must be entered  ");
                    }
                    if (UserType == null)
                    {
                        message += TranslateExtension.Translate("\r\n you must choose the user type.");
                    }
                    if (ResidenceCountry == null)
                    {
                        message += TranslateExtension.Translate("\r\n numbers must be entered in the mobile number box  ");
                    }
                    // A city passes when either the picker has a value or the free-text CityText
                    // is filled, whichever of the two is shown.
                    if (ResidenceCity == null && !Validator.IsFilled(CityText))
                    {
                        message += TranslateExtension.Translate("The city of residence must be chosen.");
                    }
                }
                else
                {
                    if (!Validator.IsFilled(FirstNameArabic))
                    {
                        message += TranslateExtension.Translate("The first name must be entered");
                    }
                    if (!Validator.IsFilled(SecondNameArabic))
                    {
                        message += TranslateExtension.Translate("Please enter your second name.");
                    }
                    if (!Validator.IsFilled(ThirdNameArabic))
                    {
                        message += TranslateExtension.Translate("Please enter the third name.");
                    }
                    if (!Validator.IsFilled(FourthNameArabic))
                    {
                        message += TranslateExtension.Translate("Please enter the fourth name.");
                    }
                    if (!Validator.IsFilled(FirstNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n First name must be entered in English");
                    }
                    if (!Validator.IsFilled(SecondNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n The second name must be entered in English");
                    }
                    if (!Validator.IsFilled(ThirdNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n The third name must be entered in English");
                    }
                    if (!Validator.IsFilled(FourthNameEnglish))
                    {
                        message += TranslateExtension.Translate("\r\n The fourth name must be entered in English ");
                    }
                    if (!Validator.IsFilled(MobileNumber))
                    {
                        message += TranslateExtension.Translate("\r\n Mobile number must be entered ");
                    }
                    if (!Validator.IsNumber(MobileNumber))
                    {
                        message += TranslateExtension.Translate("\r\n numbers must be entered in the mobile number box  ");
                    }
                    if (UserType == null)
                    {
                        message += TranslateExtension.Translate("\r\n you must choose the user type.");
                    }
                    if (Nationality == null)
                    {
                        message += TranslateExtension.Translate("Nationality must be chosen.");
                    }
                    if (Gender == null)
                    {
                        message += TranslateExtension.Translate("\r\n Sex must be chosen.");
                    }
                    if (BirthDate == default(DateTime))
                    {
                        message += TranslateExtension.Translate("\r\n You must choose the date of birth.");
                    }
                    if (!Validator.IsFilled(BirthPlace))
                    {
                        message += TranslateExtension.Translate("\r\n You have to choose where to be born.");
                    }
                    if (ResidenceCountry == null)
                    {
                        message += TranslateExtension.Translate("\r\n numbers must be entered in the mobile number box  ");
                    }
                    if (ResidenceCity == null && !Validator.IsFilled(CityText))
                    {
                        message += TranslateExtension.Translate("The city of residence must be chosen.");
                    }
                    // The nullable id is converted to text before Validator.NationalIdNumber
                    // checks it.
                    if (!Validator.NationalIdNumber(Nid.ToString()))
                    {
                        message += TranslateExtension.Translate("\r\n you must choose the number of residence.");
                    }
                    if (!Validator.IsFilled(NidPlace))
                    {
                        message += TranslateExtension.Translate("\r\n you must choose the property.");
                    }
                }
            }
            else if (isAboveFirstLevel)
            {
                if (!Validator.IsFilled(FirstNameArabic))
                {
                    message += TranslateExtension.Translate("The first name must be entered");
                }
                if (!Validator.IsFilled(SecondNameArabic))
                {
                    message += TranslateExtension.Translate("Please enter your second name.");
                }
                if (!Validator.IsFilled(ThirdNameArabic))
                {
                    message += TranslateExtension.Translate("Please enter the third name.");
                }
                if (!Validator.IsFilled(FourthNameArabic))
                {
                    message += TranslateExtension.Translate("Please enter the fourth name.");
                }
                if (!Validator.IsFilled(MobileNumber))
                {
                    message += TranslateExtension.Translate("\r\n Mobile number must be entered ");
                }
                if (!Validator.IsNumber(MobileNumber))
                {
                    message += TranslateExtension.Translate("\r\n numbers must be entered in the mobile number box  ");
                }
                if (ResidenceCity == null && !Validator.IsFilled(CityText))
                {
                    message += TranslateExtension.Translate("The city of residence must be chosen.");
                }
            }
            else
            {
                // Non-Saudi first-level users get the full check, including a numeric iqama number
                // and a non-default expiry date.
                if (!Validator.IsFilled(FirstNameArabic))
                {
                    message += TranslateExtension.Translate("The first name must be entered");
                }
                if (!Validator.IsFilled(SecondNameArabic))
                {
                    message += TranslateExtension.Translate("Please enter your second name.");
                }
                if (!Validator.IsFilled(ThirdNameArabic))
                {
                    message += TranslateExtension.Translate("Please enter the third name.");
                }
                if (!Validator.IsFilled(FourthNameArabic))
                {
                    message += TranslateExtension.Translate("Please enter the fourth name.");
                }
                if (!Validator.IsFilled(FirstNameEnglish))
                {
                    message += TranslateExtension.Translate("\r\n First name must be entered in English");
                }
                if (!Validator.IsFilled(SecondNameEnglish))
                {
                    message += TranslateExtension.Translate("\r\n The second name must be entered in English");
                }
                if (!Validator.IsFilled(ThirdNameEnglish))
                {
                    message += TranslateExtension.Translate("\r\n The third name must be entered in English");
                }
                if (!Validator.IsFilled(FourthNameEnglish))
                {
                    message += TranslateExtension.Translate("\r\n The fourth name must be entered in English ");
                }
                if (!Validator.IsFilled(MobileNumber))
                {
                    message += TranslateExtension.Translate("\r\n Mobile number must be entered ");
                }
                if (!Validator.IsNumber(MobileNumber))
                {
                    message += TranslateExtension.Translate("\r\n numbers must be entered in the mobile number box  ");
                }
                if (UserType == null)
                {
                    message += TranslateExtension.Translate("\r\n you must choose the user type.");
                }
                if (Nationality == null)
                {
                    message += TranslateExtension.Translate("Nationality must be chosen.");
                }
                if (Gender == null)
                {
                    message += TranslateExtension.Translate("\r\n Sex must be chosen.");
                }
                if (BirthDate == default(DateTime))
                {
                    message += TranslateExtension.Translate("\r\n You must choose the date of birth.");
                }
                if (!Validator.IsFilled(BirthPlace))
                {
                    message += TranslateExtension.Translate("\r\n You have to choose where to be born.");
                }
                if (ResidenceCountry == null)
                {
                    message += TranslateExtension.Translate("\r\n numbers must be entered in the mobile number box  ");
                }
                if (!Validator.IsFilled(IqamaaNumber))
                {
                    message += TranslateExtension.Translate("\r\n you must choose the number of residence.");
                }
                if (!Validator.IsNumber(IqamaaNumber))
                {
                    message += TranslateExtension.Translate("\r\n you must choose numbers in the residence number box.");
                }
                if (IqamaExpiryDate == default(DateTime))
                {
                    message += TranslateExtension.Translate("\r\n You must choose the expiry date of the stay.");
                }
            }

            // A changed mobile blocks saving only while the cached user's MobileActivation is
            // false. This message is appended untranslated, and the email check below works the
            // same way.
            if (OriginalMobileNumber != MobileNumber && SharedStatuses.Ibda.IbdaUser.MobileActivation==false)
            {
                message += "\r\n" + "لم يتم تأكيد رقم الجوال  .";
            }
            if (OriginalEmail != UserEmail && SharedStatuses.Ibda.IbdaUser.EmailActivation == false)
            {
              message += "\r\n" + "لم يتم تأكيد البريد الإلكتروني  .";
            }

            // No appended text means every check passed.
            if (message == "")
            {
                return true;
            }

            // All collected messages are shown in one alert, and the caller stops without sending
            // anything.
            await UserDialogs.Instance.NewAlertAsync(message, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
            return false;
        }
        /// <summary>
        /// Both resend commands are rebuilt on each read. Each one opens a confirmation page for
        /// the number or email currently typed.
        /// </summary>
        public ICommand ResendSmsCodeCommand => new AsyncCommand(SendSms);
        public ICommand ResendEmailCodeCommand => new AsyncCommand(SendEmailCode);

        /// <summary>
        /// The confirmation page is pushed only when SetContentView returns true. Otherwise nothing
        /// is shown, and the page object is dropped.
        /// </summary>
        private async Task SendSms()
        {
            var confirmationPage = new ConfirmationPage();

            if (await confirmationPage.SetContentView("Mobile", null, MobileNumber))
            {
                await SharedStatuses.NavigationService.PushAsync(confirmationPage);
            }
        }

        /// <summary>
        /// Same flow as SendSms, but in "Email" mode with UserEmail as the address to confirm.
        /// </summary>
        private async Task SendEmailCode()
        {
            var confirmationPage = new ConfirmationPage();
            if (await confirmationPage.SetContentView("Email", null, UserEmail))
            {
                await SharedStatuses.NavigationService.PushAsync(confirmationPage);
            }
        }


        #endregion
    }
}
