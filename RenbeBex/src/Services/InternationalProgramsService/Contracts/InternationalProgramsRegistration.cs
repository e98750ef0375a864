using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.Services.LookupService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class InternationalProgramsRegistration : RenbeBex.Models.NotifyPropertyChange
    {
        private readonly LookupClient _lookupClient = new LookupClient();
        private readonly General.LookupService _lookupService = new General.LookupService();

        #region #### Fields ####

        private string _passportEnglishName;
        private LookupValue _area;
        private LookupValue _city;
        private LookupValue _educationalLevel;
        private LookupValue _gurdianEducationalLevel;
        private LookupValue _gurdianRelationshipType;
        private LookupValue _schoolArea;
        private LookupValue _schoolEducationalRegion;
        private LookupValue _schoolType;
        private string _address;
        private string _homeTel;
        private string _mailBox;
        private string _zipCode;
        private string _gurdianCareer;
        private string _gurdianEmail;
        private string _gurdianMobile;
        private string _gurdianName;        
        private string _schoolPhone;        
        private LookupValue _futureDomain;
        private LookupValue _howDidYouKnow;
        private LookupValue _schoolLevel;
        private LookupValue _schoolName;

        #region #### Constanses ####
        private const string Phone = "Phone";

        #endregion

        #endregion #### Fields ####

        #region #### Properties ####        
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("PassportEnglishName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportEnglishName
        {
            get
            {
                return _passportEnglishName;
            }
            set
            {
                SetProperty(ref _passportEnglishName, value);
            }
        }

        [JsonProperty("EducationalLogID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? EducationalLogID { get; set; }

        [JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("RassedTransactionID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RassedTransactionID { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

        [JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public UserBase UserId { get; set; }

        [JsonProperty("Area", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue Area
        {
            get
            {
                return _area;
            }
            set
            {
                SetProperty(ref _area, value, nameof(Area), () =>
                {
                    City = null;
                });
            }
        }

        [JsonProperty("City", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue City
        {
            get
            {
                return _city;
            }
            set
            {
                SetProperty(ref _city, value);
            }
        }        

        [JsonProperty("GurdianEducationalLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue GurdianEducationalLevel
        {
            get
            {
                return _gurdianEducationalLevel;
            }
            set
            {
                SetProperty(ref _gurdianEducationalLevel, value);
            }
        }

        [JsonProperty("GurdianRelationshipType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue GurdianRelationshipType
        {
            get
            {
                return _gurdianRelationshipType;
            }
            set
            {
                SetProperty(ref _gurdianRelationshipType, value);
            }
        }

        [JsonProperty("SchoolArea", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue SchoolArea
        {
            get
            {
                return _schoolArea;
            }
            set
            {
                SetProperty(ref _schoolArea, value, nameof(SchoolArea), () =>
                {
                    SchoolEducationalRegion = null;
                });
            }
        }

        [JsonProperty("SchoolEducationalRegion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue SchoolEducationalRegion
        {
            get
            {
                return _schoolEducationalRegion;
            }
            set
            {
                SetProperty(ref _schoolEducationalRegion, value);
            }
        }

        [JsonProperty("SchoolType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue SchoolType
        {
            get
            {
                return _schoolType;
            }
            set
            {
                SetProperty(ref _schoolType, value);
            }
        }

        [JsonProperty("SchoolClass", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue SchoolClass { get; set; }

        [JsonProperty("RegistrationStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue RegistrationStatus { get; set; }

        [JsonProperty("Address", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                SetProperty(ref _address, value);
            }
        }

        [JsonProperty("HomeTel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HomeTel
        {
            get
            {
                return _homeTel;
            }
            set
            {
                SetProperty(ref _homeTel, value);
            }
        }

        [JsonProperty("MailBox", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MailBox
        {
            get
            {
                return _mailBox;
            }
            set
            {
                SetProperty(ref _mailBox, value);
            }
        }

        [JsonProperty("ZipCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                SetProperty(ref _zipCode, value);
            }
        }

        [JsonProperty("GurdianCareer", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianCareer
        {
            get
            {
                return _gurdianCareer;
            }
            set
            {
                SetProperty(ref _gurdianCareer, value);
            }
        }

        [JsonProperty("GurdianEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianEmail
        {
            get
            {
                return _gurdianEmail;
            }
            set
            {
                SetProperty(ref _gurdianEmail, value);
            }
        }

        [JsonProperty("GurdianMobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianMobile
        {
            get
            {
                return _gurdianMobile;
            }
            set
            {
                SetProperty(ref _gurdianMobile, value);
            }
        }

        [JsonProperty("GurdianName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianName
        {
            get
            {
                return _gurdianName;
            }
            set
            {
                SetProperty(ref _gurdianName, value);
            }
        }

        [JsonProperty("SchoolPhone", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolPhone
        {
            get
            {
                return _schoolPhone;
            }
            set
            {
                SetProperty(ref _schoolPhone, value);
            }
        }

        [JsonProperty("FutureDomain", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue FutureDomain
        {
            get
            {
                return _futureDomain;
            }
            set
            {
                SetProperty(ref _futureDomain, value);
            }
        }

        [JsonProperty("HowDidYouKnow", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue HowDidYouKnow
        {
            get
            {
                return _howDidYouKnow;
            }
            set
            {
                SetProperty(ref _howDidYouKnow, value);
            }
        }

        [JsonProperty("SchoolLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue SchoolLevel
        {
            get
            {
                return _schoolLevel;
            }
            set
            {
                SetProperty(ref _schoolLevel, value);
            }
        }

        [JsonIgnore]
        public LookupValue InitialSchoolLevel { get; set; }

        [JsonIgnore]
        public LookupValue SchoolName
        {
            get
            {
                return _schoolName;
            }
            set
            {
                SetProperty(ref _schoolName, value, nameof(SchoolName), () =>
                {
                });
            }
        }

        [JsonProperty("SchoolName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue SchoolNameHidden { get; set; }
        #endregion #### Properties ####

        #region #### Methods ####
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadKinshipTypesFunction => () => _lookupService.GetKinshipType();

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadAreasFunction => () => _lookupService.GetAreas();

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadEducationalRegionsFunction => async () =>
        {
            var isMale = SharedStatuses.Taarrof.TaarrofUser?.Gender ?? true;
            if (SchoolArea == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please select the School's Administration Area first".Translate(), "OK".Translate());
                return new LookupListResultG();
            }

            return await _lookupService.GetEducationalAdministrationByAreaId(SchoolArea.Id, isMale);
        };

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadCitiesFunction => LoadCities;

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadCities => async () =>
        {
            if (Area == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please select the School's Administration Area first".Translate(), "OK".Translate());
                return new LookupListResultG();
            }
            return await _lookupService.GetCitiesForTaarrof(Area.Id);
        };

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadSchoolsFunction => LoadSchoolsMethod;

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadEducationalLevelsFunction => () => _lookupClient.GetAllEducationalLevelsAsync();

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadHowDidYouKnowOptionsFunction => () => _lookupClient.GetHowDidYouKnowAsync();

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadDomainsFunction => async () =>
        {
            var client = new InternationalProgramsService.Client.LookupsClient();
            var response = await client.GetAllFutureDomainsAsync();
            if (await response.CheckApiResponse())
            {
                return new LookupListResultG
                {
                    ResultObject = response.ResultObject.Select(x => new LookupValue
                    {
                        Id = x.ID,
                        Name = x.DomainName,
                    }).ToList()
                };
            }
            return new LookupListResultG{};
        };

        private async Task<LookupListResultG> LoadSchoolsMethod()
        {
            if (SchoolEducationalRegion == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please select the Educational Administration first".Translate(), "OK".Translate());
                return new LookupListResultG();
            }
            if (SchoolLevel == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "The school stage must be selected first.".Translate(), "OK".Translate());
                return new LookupListResultG();
            }
            if (SchoolType == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please select the school type first.".Translate(), "OK".Translate());
                return new LookupListResultG();
            }
            var result = await _lookupClient.GetSchoolsAsync(-1, null, SchoolEducationalRegion.Id, SchoolLevel.Id.ToString(), -1, -1, SchoolType.Id);
            var res = result.ResultObject?.Select(x => new LookupValue
            {
                Id = x.ID,
                Name = x.SchoolName,
                ExtendedProperties =
                {
                    {Phone, x.Phone }
                }
            })
        .ToList();
            return new LookupListResultG
            {
                ResultObject = res
            };
        }

        public async Task AfterApiGet()
        {
            InitialSchoolLevel = SchoolClass;
            var data = await LoadHowDidYouKnowOptionsFunction();
            if (HowDidYouKnow == null)
            {
                return;
            }
            HowDidYouKnow = data.ResultObject.FirstOrDefault(x => x.Id == HowDidYouKnow.Id);
        }
        #endregion #### Methods ####
    }
}
