#pragma warning disable
namespace RenbeBex.Services.TamayuzService.Client.Client {
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.TamayuzService.Contracts;

    /// <summary>Named settings read through GetCurrentSettingsAsync; the value is the setting's id.</summary>
    public enum Settings { ExemptionRequestastDate = 37 }

    /// <summary>
    /// Registration of the excellence program (Tamayuz service). Calls without an object argument
    /// send their arguments as query parameters; the registration itself goes as the JSON body.
    /// </summary>
    public class RegisterationClient : ClientBase {
        /// <summary>
        /// All Tamayuz clients share TamayuzApi.BaseUrl, so changing that constant moves every one
        /// of them.
        /// </summary>
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<bool>> IsValidAgeAsync(int age)
            => GetAsync<bool>("/api/Registeration/IsValidAge", CancellationToken.None, TamayuzApi.Q("age", age));
        public Task<ApiResultG<bool>> IsUserRegisteredWithCloseRegistrationAsync(long userId, int periodId)
            => GetAsync<bool>("/api/Registeration/IsUserRegisteredWithCloseRegistration", CancellationToken.None, TamayuzApi.Q("userId", userId, "periodId", periodId));
        public Task<ApiResultG<bool>> IsCloseRegistrationAsync(long userId, int periodId)
            => GetAsync<bool>("/api/Registeration/IsCloseRegistration", CancellationToken.None, TamayuzApi.Q("userId", userId, "periodId", periodId));
        public Task<ApiResultG<JToken>> CheckUserAsync(long userId)
            => GetAsync<JToken>("/api/Registeration/CheckUser", CancellationToken.None, TamayuzApi.Q("userId", userId));
        /// <summary>
        /// periodId defaults to 0 and is always sent, so a call without it asks for period 0 rather
        /// than leaving the parameter out.
        /// </summary>
        public Task<ApiResultG<Registeration>> GetStudentRegisterationAsync(long userId, int periodId = 0)
            => GetAsync<Registeration>("/api/Registeration/GetStudentRegisteration", CancellationToken.None, TamayuzApi.Q("userId", userId, "periodId", periodId));
        /// <summary>
        /// The registration goes as the JSON body and the step number in the query. UpdateStepAsync
        /// uses the same split.
        /// </summary>
        public Task<ApiResultG<JToken>> InsertStepAsync(Registeration registeration, int step)
            => PostAsync<JToken>("/api/Registeration/InsertStep", registeration, CancellationToken.None, TamayuzApi.Q("step", step));
        public Task<ApiResultG<JToken>> UpdateStepAsync(Registeration registeration, int step)
            => PostAsync<JToken>("/api/Registeration/UpdateStep", registeration, CancellationToken.None, TamayuzApi.Q("step", step));
        public Task<ApiResultG<JToken>> InsertAsync(Registeration registeration)
            => PostAsync<JToken>("/api/Registeration/Insert", registeration, CancellationToken.None);
        public Task<ApiResultG<JToken>> UpdateAsync(Registeration registeration)
            => PostAsync<JToken>("/api/Registeration/Update", registeration, CancellationToken.None);
        public Task<ApiResultG<JToken>> CancelStudentRegistrationAsync(StudentRegisteration_Cancelation cancelation)
            => PostAsync<JToken>("/api/Registeration/CancelStudentRegistration", cancelation, CancellationToken.None);
    }

    /// <summary>The program's settings for a period: the landing menu, terms files and dates.</summary>
    public class SettingsAndTermsAndConditionsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        /// <summary>
        /// Uses SendAsync with ListResponse as the target type, so this reply is not read as an
        /// ApiResultG like the other calls.
        /// </summary>
        public Task<ListResponse<TamayouzMenuItem>> GetAPIMobileSettingAsync(long userId, int periodId)
            => SendAsync<ListResponse<TamayouzMenuItem>>(System.Net.Http.HttpMethod.Get, "/api/SettingsAndTermsAndConditions/GetAPIMobileSetting", null, CancellationToken.None, TamayuzApi.Q("userId", userId, "periodId", periodId));
        public Task<ApiResultG<bool>> IsCompletedRequestDateExpiredAsync(long userId, int periodId)
            => GetAsync<bool>("/api/SettingsAndTermsAndConditions/IsCompletedRequestDateExpired", CancellationToken.None, TamayuzApi.Q("userId", userId, "periodId", periodId));
        /// <summary>
        /// A null typeId still goes into the query dictionary, as a key with a null value.
        /// </summary>
        public Task<ApiResultG<List<CurrentFollowUpSettings>>> GetCurrentTermAndConditionSettingsAsync(int id, int? typeId, int periodId)
            => GetAsync<List<CurrentFollowUpSettings>>("/api/SettingsAndTermsAndConditions/GetCurrentTermAndConditionSettings", CancellationToken.None, TamayuzApi.Q("id", id, "typeId", typeId, "periodId", periodId));
        public Task<ApiResultG<List<CurrentFollowUpSettings>>> GetCurrentSettingsAsync(int id, int periodId)
            => GetAsync<List<CurrentFollowUpSettings>>("/api/SettingsAndTermsAndConditions/GetCurrentSettings", CancellationToken.None, TamayuzApi.Q("id", id, "periodId", periodId));
        /// <summary>
        /// Maps the enum to its numeric id (ExemptionRequestastDate gives 37) and always passes -1
        /// as periodId.
        /// </summary>
        public Task<ApiResultG<List<CurrentFollowUpSettings>>> GetCurrentSettingsAsync(Settings setting)
            => GetCurrentSettingsAsync((int)setting, -1);
    }

    /// <summary>The registration's attached files, and sending again the ones an employee returned.</summary>
    public class UserAttachmentsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<JToken>> GetUserAttachmentsAsync(int registrationId)
            => GetAsync<JToken>("/api/UserAttachments/GetUserAttachments", CancellationToken.None, TamayuzApi.Q("registrationId", registrationId));
        /// <summary>
        /// Posts the whole registration, not only its attachments.
        /// </summary>
        public Task<ApiResultG<JToken>> SaveDeletedUserAttachmentsAsync(Registeration registeration)
            => PostAsync<JToken>("/api/UserAttachments/SaveDeletedUserAttachments", registeration, CancellationToken.None);
    }
}
