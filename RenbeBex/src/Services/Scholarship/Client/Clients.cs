#pragma warning disable
namespace RenbeBex.Services.Scholarship.Client {
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.Scholarship.Contracts;
    using static RenbeBex.Services.TamayuzService.Client.TamayuzApi;

    /// <summary>The scholarship registration: read, checks, save and the yearly confirmation.</summary>
    public class ScholarshipRegistrationClient : ClientBase {
        /// <summary>
        /// Q here is the one imported by the using static of TamayuzApi, not a member of these
        /// clients.
        /// </summary>
        const string P = "/api/ScholarshipRegistration/";
        public Task<ApiResultG<ScholarshipRegistration>> GetRegisterationAsync(long userId)
            => GetAsync<ScholarshipRegistration>(P + "GetRegisteration", CancellationToken.None, Q("userId", userId));
        public Task<ApiResultG<bool>> CheckRegisterationNotAvailableAsync(long userId)
            => GetAsync<bool>(P + "CheckRegisterationNotAvailable", CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// The check answers an int, not a bool.
        /// </summary>
        public Task<ApiResultG<int>> CheckIsValidUserForUpdateAsync(long userId)
            => GetAsync<int>(P + "CheckIsValidUserForUpdate", CancellationToken.None, Q("userId", userId));
        public Task<ApiResultG<bool>> CanShowWishToContinueAsync(long userId)
            => GetAsync<bool>(P + "CanShowWishToContinue", CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// Nothing is posted in the body; all three values go in the query, including a null
        /// reason.
        /// </summary>
        public Task<ApiResultG<JToken>> UpdateRegisterationConfirmationStatusAsync(int registrationId, bool wishToContinue, string reason)
            => PostAsync<JToken>(P + "UpdateRegisterationConfirmationStatus", null, CancellationToken.None, Q("registrationId", registrationId, "wishToContinue", wishToContinue, "reason", reason));
        /// <summary>
        /// Save and Update are separate actions, and both post the whole registration.
        /// </summary>
        public Task<ApiResultG<JToken>> SaveRegisterationAsync(ScholarshipRegistration registration)
            => PostAsync<JToken>(P + "SaveRegisteration", registration, CancellationToken.None);
        public Task<ApiResultG<JToken>> UpdateRegistrationAsync(ScholarshipRegistration registration)
            => PostAsync<JToken>(P + "UpdateRegistration", registration, CancellationToken.None);
        /// <summary>
        /// The conditions file comes back as a string.
        /// </summary>
        public Task<ApiResultG<string>> GetConditionsFileAsync()
            => GetAsync<string>(P + "GetConditionsFile", CancellationToken.None);
    }

    /// <summary>The requirements of a school class and the student's answers to each.</summary>
    public class PrerequistsClient : ClientBase {
        const string P = "/api/Prerequists/";
        public Task<ApiResultG<List<Prerequisite>>> GetPrerequisitsAsync(int classId, int typeId)
            => GetAsync<List<Prerequisite>>(P + "GetPrerequisits", CancellationToken.None, Q("classId", classId, "typeId", typeId));
        public Task<ApiResultG<PrerequisitsChecklist>> GetPrerequisitsChecklistAsync(int prerequisitId, long userId)
            => GetAsync<PrerequisitsChecklist>(P + "GetPrerequisitsChecklist", CancellationToken.None, Q("prerequisitId", prerequisitId, "userId", userId));
        public Task<ApiResultG<JToken>> SavePrerequisitsChecklistAsync(PrerequisitsChecklist item)
            => PostAsync<JToken>(P + "SavePrerequisitsChecklist", item, CancellationToken.None);
        public Task<ApiResultG<PrerequisitActivities[]>> GetPrerequisitActivitiesAsync(int prerequisitId, long userId)
            => GetAsync<PrerequisitActivities[]>(P + "GetPrerequisitActivities", CancellationToken.None, Q("prerequisitId", prerequisitId, "userId", userId));
        public Task<ApiResultG<JToken>> SavePrerequisitsActivityAsync(PrerequisitActivities activity)
            => PostAsync<JToken>(P + "SavePrerequisitsActivity", activity, CancellationToken.None);
        /// <summary>
        /// Only the id is sent, in the query, with no body. DeletePrerequisitsUniversityAsync does
        /// the same.
        /// </summary>
        public Task<ApiResultG<JToken>> DeletePrerequisitsActivityAsync(int id)
            => PostAsync<JToken>(P + "DeletePrerequisitsActivity", null, CancellationToken.None, Q("id", id));
        public Task<ApiResultG<PrerequisitUniversitiesAdmission[]>> GetPrerequisitUniversitiesAdmissionAsync(int prerequisitId, long userId)
            => GetAsync<PrerequisitUniversitiesAdmission[]>(P + "GetPrerequisitUniversitiesAdmission", CancellationToken.None, Q("prerequisitId", prerequisitId, "userId", userId));
        public Task<ApiResultG<JToken>> SaveUniversityAdmissionAsync(PrerequisitUniversitiesAdmission admission)
            => PostAsync<JToken>(P + "SaveUniversityAdmission", admission, CancellationToken.None);
        public Task<ApiResultG<JToken>> DeletePrerequisitsUniversityAsync(int id)
            => PostAsync<JToken>(P + "DeletePrerequisitsUniversity", null, CancellationToken.None, Q("id", id));
    }

    /// <summary>The student's participation: whether the required items are done, and sending them.</summary>
    public class PrerequisitsParticipationsClient : ClientBase {
        const string P = "/api/PrerequisitsParticipations/";
        public Task<ApiResultG<bool>> CheckRequiredPrerequisitCompletedAsync(long userId)
            => GetAsync<bool>(P + "CheckRequiredPrerequisitCompleted", CancellationToken.None, Q("userId", userId));
        public Task<ApiResultG<JToken>> SubmitUserParticipationAsync(long userId)
            => PostAsync<JToken>(P + "SubmitUserParticipation", null, CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// The status is sent as its int value, so renumbering PrerequisitParticipationStatus
        /// changes what the server receives.
        /// </summary>
        public Task<ApiResultG<List<PrerequisiteStatus>>> GetUsersPrerequisitsParticipationsAsync(long userId, int id, PrerequisitParticipationStatus status)
            => GetAsync<List<PrerequisiteStatus>>(P + "GetUsersPrerequisitsParticipations", CancellationToken.None, Q("userId", userId, "id", id, "status", (int)status));
    }

    public class LookupsClient : ClientBase {
        /// <summary>
        /// Both lookups answer arrays, not lists.
        /// </summary>
        public Task<ApiResultG<UniversityLookup[]>> GetUniversitiesAsync(int countryId, int cityId)
            => GetAsync<UniversityLookup[]>("/api/Lookups/GetUniversities", CancellationToken.None, Q("countryId", countryId, "cityId", cityId));
        public Task<ApiResultG<SpecializationInfo[]>> GetUniversitiesSpecialitiesAsync(int universityId)
            => GetAsync<SpecializationInfo[]>("/api/Lookups/GetUniversitiesSpecialities", CancellationToken.None, Q("universityId", universityId));
    }
}
