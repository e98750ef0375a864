using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;

namespace RenbeBex.Services.TaarrofService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v12.0.0.0)")]
    public class Registration
    {
        [JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }

        [JsonProperty("Mobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty("PeriodId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? PeriodId { get; set; }

        [JsonProperty("UserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User UserId { get; set; }

        [JsonProperty("Status", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Status { get; set; }

        [JsonProperty("NomType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? NomType { get; set; }

        [JsonProperty("QiyasExamLanguage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string QiyasExamLanguage { get; set; }

        [JsonProperty("IdentityDocUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IdentityDocUrl { get; set; }

        [JsonProperty("CreatedOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? CreatedOn { get; set; }

        [JsonProperty("UpdatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }

        [JsonProperty("NomBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User NomBy { get; set; }

        [JsonProperty("UpdatedOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? UpdatedOn { get; set; }

        [JsonProperty("SchoolName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolName { get; set; }

        [JsonProperty("HomePhone", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HomePhone { get; set; }

        [JsonProperty("City", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string City { get; set; }

        [JsonProperty("SchoolClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SchoolClass { get; set; }

        [JsonProperty("MotherName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherName { get; set; }

        [JsonProperty("MotherNationalId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherNationalId { get; set; }

        [JsonProperty("MotherMobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherMobile { get; set; }

        [JsonProperty("MotherIdImgUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherIdImgUrl { get; set; }

        [JsonProperty("StudentBirthIdImgUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StudentBirthIdImgUrl { get; set; }

        [JsonProperty("IsSaudiMotherCheck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSaudiMotherCheck { get; set; }

        [JsonProperty("SaudiMotherApproval", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SaudiMotherApproval { get; set; }

        [JsonProperty("SaudiMotherRejectReason", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SaudiMotherRejectReason { get; set; }

        [JsonProperty("AnnouncementConfirm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? AnnouncementConfirm { get; set; }
        public LookUp StudentSchoolName { get; set; }
        public bool IsAccelerated { get; set; }
        public bool IsClassEditable { get; set; }
        public int? AcceleratedClassID { get; set; }
        public int? NominationClassID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v12.0.0.0)")]
    public class LookUp
    {
        [JsonProperty("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("ArabicName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ArabicName { get; set; }

        [JsonProperty("EnglishName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishName { get; set; }
    }

    public class User
    {
        public long UserId { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string Mobile { get; set; }

        public bool IsSaudiMother { get; set; }

        public string SchoolName { get; set; }

        public LookUp ClassName { get; set; }

        public int QiyasDegree { get; set; }

        public string HomePhone { get; set; }

        public string Username { get; set; }

        public string NationalID { get; set; }

        public LookUp Nationality { get; set; }

        public bool Gender { get; set; }
        public override string ToString()
        {
            return FullName;
        }

        public UserVerificationType VerificationType { get; set; }
    }

    public class AcceleratedStudents
    {
        public int ID { get; set; }
        public User Student { get; set; }
        public LookUp SystemPeriod { get; set; }
        public User CreatedBy { get; set; }
        public System.DateTime CreatedOn { get; set; }
    }

    public class TaarrofService
    {
        private const string BaseUrl = "https://sapi.evvalix.org";

        public async Task<ApiResult> SendSelfNominationRequest(Contracts.TaarrofRegistration selfNominationRequestArgs)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/SaveRegisteration")
                    .WithHeader("Accept", "application/json")
                    .PostJsonAsync(selfNominationRequestArgs).ReceiveJson<ApiResult>();
                await UserControls.LoadingPopup.Hide();
                return result;
            });
        }

        /// <summary>
        /// Validates taarrofUserId against classId to see if it's matching or not
        /// </summary>
        /// <returns></returns>
        public async Task<ApiResultG<bool>> ValidateClass(int taarrofUserId,int classId)
        {
            try
            {
                return await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/CheckUserAgeRange")
               .SetQueryParam("userid", taarrofUserId)
               .SetQueryParam("classId", classId)
               .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<bool>>();
            }
            catch (System.Exception ex)
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(ex.Message, TranslateExtension.Translate("Error"));
                return default;
            }
        }

        public async Task<ApiResultG<Contracts.TaarrofRegistration>> GetTaarrofRegistrationData(int userId)
        {
            return await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/GetRegisteration")
               .SetQueryParam("userId", userId)
               .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<Contracts.TaarrofRegistration>>();
        }

        public async Task<ApiResultG<object>> CheckRegisterationOpenSettings(int nominationType)
        {
            return await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/CheckRegisterationOpenSettings")
                .SetQueryParam("RegistertionType", nominationType)
            .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<object>>();
        }

        public async Task<ApiResultG<System.Collections.Generic.List<Contracts.StudSurvey>>> GetQuestionsSurveyAnswers(int oldRegistrationId, int nominationType)
        {
            return await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/GetQuestionsSurveyAnswers")
                .SetQueryParam("nomId", oldRegistrationId)
                .SetQueryParam("nomType", nominationType)
            .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<System.Collections.Generic.List<Contracts.StudSurvey>>>();
        }

        public async Task<ApiResultG<System.Collections.Generic.List<Contracts.InclinationQuestion>>> GetInclinationQuestions(int classId)
        {
            return await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/GetQuestionnaireQuestionsList")
                .SetQueryParam("classId", classId)
            .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<System.Collections.Generic.List<Contracts.InclinationQuestion>>>();
        }

        public async Task<ApiResultG<System.Collections.Generic.List<Contracts.InclinationQuestionAnswer>>> GetInclinationQuestionsAnswers(int oldRegistrationId, int nominationType)
        {
            return await BaseUrl.AppendPathSegment("/Taarrof/api/Registeration/GetQuestionnaireUsersAnswers")
                .SetQueryParam("registerationId", oldRegistrationId)
                .SetQueryParam("nominationType", nominationType)
            .WithHeader("Accept", "application/json").GetJsonAsync<ApiResultG<System.Collections.Generic.List<Contracts.InclinationQuestionAnswer>>>();
        }
    }
}
