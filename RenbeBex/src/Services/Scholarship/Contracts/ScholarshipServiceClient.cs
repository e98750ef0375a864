namespace RenbeBex.Services.Scholarship.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    
    using RenbeBex.MarkupExtension;
    using Newtonsoft.Json;
    using Xamarin.Forms;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ScholarshipRegistration : RenbeBex.Models.NotifyPropertyChange
    {
		private readonly RenbeBex.Services.LookupService.LookupClient _lookupClient = new RenbeBex.Services.LookupService.LookupClient();


		[JsonIgnore]
		public bool IsSaudia => _Country?.Id == 1;
		
        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }
        
        private string _mobile;

        [JsonProperty("Mobile", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile 
        {
            get => _mobile;
            set => SetProperty(ref _mobile, value);
        }
        
        private string _emailAddress;

        [JsonProperty("EmailAddress", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string EmailAddress 
        {
            get => _emailAddress;
            set => SetProperty(ref _emailAddress, value);
        }
        
        [JsonProperty("UserId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers UserId { get; set; }
        
        
        [JsonProperty("EducationalLogId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? EducationalLogId { get; set; }
        
        [JsonProperty("WishToContinue", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public WishToContinue? WishToContinue { get; set; }
        
        [JsonProperty("CreatedOn", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedOn { get; set; }
        
        [JsonProperty("ModifiedOn", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ModifiedOn { get; set; }


		[JsonProperty("SchoolArea", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolArea { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _schoolArea;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _SchoolArea
        {
            get => _schoolArea;
            set => this.SetProperty(ref _schoolArea, value, nameof(_SchoolArea), () => _SchoolEducationalRegion = null);
        }
        
        [JsonProperty("SchoolEducationalRegion", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolEducationalRegion { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _schoolEducationalRegion;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _SchoolEducationalRegion
        {
            get => _schoolEducationalRegion;
            set => this.SetProperty(ref _schoolEducationalRegion, value, nameof(_SchoolEducationalRegion), () => _SchoolName = null);
        }

        [JsonIgnore]
        public List<RenbeBex.Services.CommonContracts.LookupValue> AllClasses => new List<RenbeBex.Services.CommonContracts.LookupValue>()
        {
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 1, Name = "First grade primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 2, Name = "Second grade primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 3, Name = "Third grade primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 4, Name = "fourth grade primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 5, Name = "fifth year primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 6, Name = "sixth grade primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 7, Name = "Middle First Grade".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 8, Name = "Middle Second Grade".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 9, Name = "Middle third grade".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 10, Name = "First grade high school".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 11, Name = "Second grade high school".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue()
            {Id = 12, Name = "Third grade high school".Translate()}
        };

        [JsonProperty("SchoolEducationalLevel", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolEducationalLevel { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _schoolEducationalLevel;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _SchoolEducationalLevel
        {
            get => _schoolEducationalLevel;
            set => this.SetProperty(ref _schoolEducationalLevel, value, nameof(_SchoolEducationalLevel), () =>
            {
                if (_SchoolEducationalLevel == null)
                {
                    Classes = AllClasses;
                    return;
                }

                _SchoolClass = null;
                switch (_SchoolEducationalLevel.Id)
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
            });
        }
        
        [JsonProperty("SchoolType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolType { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _schoolType;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _SchoolType
        {
            get => _schoolType;
            set => this.SetProperty(ref _schoolType, value, nameof(_SchoolType), () => _SchoolName = null);
        }
        
        [JsonProperty("SchoolName", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolName { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _schoolName;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _SchoolName
        {
            get => _schoolName;
            set => this.SetProperty(ref _schoolName, value);
        }
        
        private string _gurdianMobile;
       
        [JsonProperty("GurdianMobile", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianMobile 
        { 
            get => _gurdianMobile;
            set => this.SetProperty(ref _gurdianMobile, value);
        }
        
        [JsonProperty("SchoolClass", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolClass { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _schoolClass;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _SchoolClass
        {
            get => _schoolClass;
            set => this.SetProperty(ref _schoolClass, value, nameof(_SchoolClass), () => _SchoolName = null);
        }

        [JsonProperty("Country", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Country { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _country;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _Country
        {
            get => _country;
            set => this.SetProperty(ref _country, value, nameof(_Country), () =>
            {
                OnPropertyChanged(nameof(IsSaudia));
                _City = null;
            });
        }
        
        [JsonProperty("City", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp City { get; set; }

        private RenbeBex.Services.CommonContracts.LookupValue _city;

        [JsonIgnore]
        public RenbeBex.Services.CommonContracts.LookupValue _City
        {
            get => _city;
            set => this.SetProperty(ref _city, value);
        }

        private bool _isEvvalixStudent;

        [JsonProperty("IsEvvalixStudent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsEvvalixStudent
        {
            get => _isEvvalixStudent;
            set => this.SetProperty(ref _isEvvalixStudent, value);
        }

        [JsonProperty("RegisterationStatus", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp _RegisterationStatus { get; set; }

        [JsonProperty("AccountStatus", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp _AccountStatus { get; set; }

        [JsonProperty("RetireReason", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string RetireReason { get; set; }

        [JsonIgnore]
        public Func<Task<RenbeBex.Services.CommonContracts.LookupListResultG>> LoadSchoolEducationalRegions => async () =>
        {
            var lookupService = new RenbeBex.Services.General.LookupService();

            var status = SharedStatuses.Ibda.IbdaUser?.Gender ?? true;

            if (_SchoolArea == null)
            {
                await Application.Current.MainPage.DisplayAlert("Please select the School's Administration Area first"
                    .Translate(), "Error".Translate(), "OK".Translate());
                return new RenbeBex.Services.CommonContracts.LookupListResultG();
            }

            return await lookupService.GetEducationalAdministrationByAreaId(_SchoolArea.Id, status);
        };


		private async Task<RenbeBex.Services.CommonContracts.LookupListResultG> LoadSchoolsMethod()
        {
			var lookupService = new RenbeBex.Services.General.LookupService();

            if (_SchoolEducationalRegion == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(),
                    "Please select the Educational Administration first".Translate(), "OK".Translate());
                return new RenbeBex.Services.CommonContracts.LookupListResultG();
            }

            if (_SchoolClass == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please select the Class first".Translate(), "OK".Translate());
                return new RenbeBex.Services.CommonContracts.LookupListResultG();
            }

            if (_SchoolType == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "School type must be chosen".Translate(),"OK".Translate());
                return new RenbeBex.Services.CommonContracts.LookupListResultG();
            }

            return await lookupService.GetSchools(_SchoolEducationalRegion.Id, _SchoolClass.Id, _SchoolType.Id, 1);
        }

        [JsonIgnore]
        public List<RenbeBex.Services.CommonContracts.LookupValue> Countries
        {
            get => _countries;
            set => SetProperty(ref _countries, value);
        }

        [JsonIgnore]
        public List<RenbeBex.Services.CommonContracts.LookupValue> SchoolAreas
        {
            get => _schoolAreas;
            set => SetProperty(ref _schoolAreas, value);
        }
        
        [JsonIgnore]
        public List<RenbeBex.Services.CommonContracts.LookupValue> Levels => new List<RenbeBex.Services.CommonContracts.LookupValue>
        {
            new RenbeBex.Services.CommonContracts.LookupValue()
                {Id = 1, Name = "Primary".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue() {Id = 2, Name = "Intermediate".Translate()},
            new RenbeBex.Services.CommonContracts.LookupValue() {Id = 3, Name = "Secondary".Translate()},
        };
        
        private List<RenbeBex.Services.CommonContracts.LookupValue> _countries;

        private List<RenbeBex.Services.CommonContracts.LookupValue> _schoolAreas;

        private List<RenbeBex.Services.CommonContracts.LookupValue> _classes;

        [JsonIgnore]
        public List<RenbeBex.Services.CommonContracts.LookupValue> Classes 
        {
            get => _classes;
            set => this.SetProperty(ref _classes, value);
        }
        

        private List<RenbeBex.Services.CommonContracts.LookupValue> _schoolTypes;
        
        [JsonIgnore]
        public List<RenbeBex.Services.CommonContracts.LookupValue> SchoolTypes
        {
            get => _schoolTypes;
            set => this.SetProperty(ref _schoolTypes, value);
        }
        
        [JsonIgnore]
        public Func<Task<RenbeBex.Services.CommonContracts.LookupListResultG>> LoadSchoolsFunction => LoadSchoolsMethod;

        [JsonIgnore]
        public Func<Task<RenbeBex.Services.CommonContracts.LookupListResultG>> LoadCitiesFunction => async () =>
        {
            var lookupService = new RenbeBex.Services.General.LookupService();
            if (_Country == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(),
                    "The country must be chosen first.".Translate(), "OK".Translate());
                return new RenbeBex.Services.CommonContracts.LookupListResultG();
            }

            return await lookupService.GetCitiesByCountryID(_Country.Id);
        };

        public async Task LoadLookups()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var countriesTask = _lookupClient.GetCountriesAsync();
                var schoolTypesTask = _lookupClient.GetSchoolTypesAsync();
                var areasTask = _lookupClient.GetAreasAsync();

                await Task.WhenAll(countriesTask, schoolTypesTask, areasTask);
                
                Countries = countriesTask.Result.ResultObject;
                SchoolTypes = schoolTypesTask.Result.ResultObject;
                SchoolAreas = areasTask.Result.ResultObject;

                return 0;
            });
        }
    }
    
    public class SpecializationInfo
    {
        
        public int Id { get; set; }
        
        public LookUp Specialization { get; set; }
        
        public bool IsDeleted { get; set; }
    
    }
    
    public class SystemUsers
    {

        [JsonProperty("UserId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        [JsonProperty("FullName33", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Fullname { get; set; }

        [JsonProperty("Email", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("Mobile", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty("Nationality", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Nationality { get; set; }

        [JsonProperty("BirthDate", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("HijriBirthDate", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string HijriBirthDate { get; set; }

        [JsonProperty("NationalId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string NationalId { get; set; }

        [JsonProperty("Username", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get; set; }

        [JsonProperty("Gender", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Gender { get; set; }

        [JsonProperty("IsActive", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }

        [JsonProperty("Rules", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Rules { get; set; }
    }
    
    public class UniversityLookup
    {
        public int Id { get; set; }

        public LookUp Country { get; set; }

        public LookUp City { get; set; }

        public int UniversityId { get; set; }

        public string UniversityArabicName { get; set; }

        public string UniversityEnglishName { get; set; }

        public bool IsEnabled { get; set; }
    
    }
}
