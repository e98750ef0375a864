// The Sofraa service clients beside RequestsClient (Generated.cs), on ClientBase:
// <BaseUrl>/api/<Controller>/<Action>, simple arguments as query parameters, one object argument as the JSON body.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.Sofraa
{
    /// <summary>
    /// This client sets no BaseUrl, so requests go to the address ClientBase gives. DesiresClient
    /// below sets the Sofraa address itself.
    /// </summary>
    public class RegisterationClient : ClientBase
    {
        /// <summary>
        /// Builds a one-entry query for the common single-argument call, e.g. Q("userId", 7) gives
        /// { userId: 7 }. It is internal so DesiresClient can reuse it.
        /// </summary>
        internal static Dictionary<string, object> Q(string name, object value) => new Dictionary<string, object> { { name, value } };

        /// <summary>
        /// Awaits the typed call and copies its four result fields into a plain ApiResult, keeping
        /// the raw JToken as ResultObject. An exception thrown by the call passes through
        /// unchanged.
        /// </summary>
        internal static async Task<ApiResult> AsResult(Task<ApiResultG<JToken>> call)
        {
            var r = await call;
            return new ApiResult { ResultCode = r.ResultCode, ResultMessage = r.ResultMessage, ResultObject = r.ResultObject, MoreDetails = r.MoreDetails };
        }

        public Task<ApiResult> CheckUserAndSettingsAsync(int userId)
            => AsResult(GetAsync<JToken>("/api/Registeration/CheckUserAndSettings", CancellationToken.None, Q("userId", userId)));

        public Task<ApiResultG<RegistrationDto>> GetRegisterationAsync(int userId)
            => GetAsync<RegistrationDto>("/api/Registeration/GetRegisteration", CancellationToken.None, Q("userId", userId));

        public Task<ApiResult> SaveRegisterationAsync(RegistrationDto registration)
            => AsResult(PostAsync<JToken>("/api/Registeration/SaveRegisteration", registration, CancellationToken.None));

        public Task<ApiResultG<PersonalInformationsDto>> GetPersonalInformationsAsync(int desireId, int userId)
            => GetAsync<PersonalInformationsDto>("/api/Registeration/GetPersonalInformations", CancellationToken.None, new Dictionary<string, object> { { "desireId", desireId }, { "userId", userId } });

        public Task<ApiResult> SavePersonalInformationsAsync(PersonalInformationsDto info)
            => AsResult(PostAsync<JToken>("/api/Registeration/SavePersonalInformations", info, CancellationToken.None));

        /// <summary>
        /// Sends the same PersonalInformationsDto type as SavePersonalInformationsAsync; only the
        /// action path differs.
        /// </summary>
        public Task<ApiResult> SaveEducationalInformationsAsync(PersonalInformationsDto info)
            => AsResult(PostAsync<JToken>("/api/Registeration/SaveEducationalInformations", info, CancellationToken.None));

        public Task<ApiResultG<ExemptDto>> GetExemptionRequestForStudentAsync(int registrationId)
            => GetAsync<ExemptDto>("/api/Registeration/GetExemptionRequestForStudent", CancellationToken.None, Q("registrationId", registrationId));

        public Task<ApiResult> SaveExemptionRequestAsync(ExemptDto exemption)
            => AsResult(PostAsync<JToken>("/api/Registeration/SaveExemptionRequest", exemption, CancellationToken.None));

        public Task<ApiResultG<List<EducationalCountry>>> GetEducationalCountriesAsync()
            => GetAsync<List<EducationalCountry>>("/api/Registeration/GetEducationalCountries", CancellationToken.None);

        public Task<ApiResultG<List<FutureDomainDto>>> GetAllFutureDomains()
            => GetAsync<List<FutureDomainDto>>("/api/Registeration/GetAllFutureDomains", CancellationToken.None);
    }
}

namespace RenbeBex.Services.SofraaRequests
{
    using RenbeBex.Services.Sofraa;

    /// <summary>The Sofraa desires calls (same service as RegisterationClient).</summary>
    public class DesiresClient : ClientBase
    {
        protected override string BaseUrl => "https://api.portal.example/Sofraa";

        public Task<ApiResultG<List<DesirePrograms>>> GetDesireProgramsAsync(int userId)
            => GetAsync<List<DesirePrograms>>("/api/Desires/GetDesirePrograms", CancellationToken.None, RegisterationClient.Q("userId", userId));

        public Task<ApiResultG<string>> GetProgramsInformationInstructionsAsync()
            => GetAsync<string>("/api/Desires/GetProgramsInformationInstructions", CancellationToken.None);

        /// <summary>
        /// The list of desires is the JSON body, while registrationId and userId go in the query.
        /// </summary>
        public Task<ApiResult> SaveDesireProgramsAsync(ObservableCollection<DesirePrograms> desires, int registrationId, int userId)
            => RegisterationClient.AsResult(PostAsync<JToken>("/api/Desires/SaveDesirePrograms", desires, CancellationToken.None, new Dictionary<string, object> { { "registrationId", registrationId }, { "userId", userId } }));
    }
}
