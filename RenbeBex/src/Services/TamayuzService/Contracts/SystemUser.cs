using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System;
using System.Xml.Serialization;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.LookupService;
using Newtonsoft.Json;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SystemUser : NotifyPropertyChange
    {
        private string _englishFamilyName;
        private string _englishFirstName;
        private string _englishSecondName;
        private string _englishThirdName;
        private string _mobile;
        private LookupValue _nationality;

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("FullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }

        [JsonProperty("Email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("Mobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile
        {
            get { return _mobile; }
            set { SetProperty(ref _mobile, value); }
        }

        [JsonProperty("Nationality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue Nationality
        {
            get { return _nationality; }
            set { SetProperty(ref _nationality, value); }
        }

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadNationalities
        {
            get
            {
                return async () =>
                {                  
                    return await ServiceCaller.CallServiceFunction(async () =>
                    {
                        LookupClient reqClient = new LookupClient();

						var res = await reqClient.GetNationalitiesAsync();						
						if (res?.ResultObject != null)
						{
							return new LookupListResultG
								{
									ResultCode = res.ResultCode,
									ResultObject = res.ResultObject,
									MoreDetails = res.MoreDetails,
									ResultMessage = res.ResultMessage
								};
						}

						return null;
					});


                };
            }
        }




        [JsonProperty("BirthDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("HijriBirthDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HijriBirthDate { get; set; }

        [JsonProperty("NationalId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string NationalId { get; set; }

        [JsonProperty("Username", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get; set; }

        [JsonProperty("Gender", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Gender { get; set; }

        [JsonProperty("IsActive", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }

        [JsonProperty("Rules", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue Rules { get; set; }

        [JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("IsCurrentSystemPeriod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrentSystemPeriod { get; set; }

        [JsonProperty("Age", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Age { get; set; }

        [JsonProperty("EnglishFirstName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishFirstName
        {
            get { return _englishFirstName; }
            set { SetProperty(ref _englishFirstName, value); }
        }

        [JsonProperty("EnglishSecondName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishSecondName
        {
            get { return _englishSecondName; }
            set { SetProperty(ref _englishSecondName, value); }
        }

        [JsonProperty("EnglishThirdName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishThirdName
        {
            get { return _englishThirdName; }
            set { SetProperty(ref _englishThirdName, value); }
        }

        [JsonProperty("EnglishFamilyName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishFamilyName
        {
            get { return _englishFamilyName; }
            set { SetProperty(ref _englishFamilyName, value); }
        }

        [JsonProperty("EnglishFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishFullName { get; set; }

        [JsonProperty("IsSaudiOrMoqueem", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSaudiOrMoqueem { get; set; }

        [JsonProperty("VerificationType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VerificationType { get; set; }

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }
        [JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("ModifiedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }


        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }
    }
}
