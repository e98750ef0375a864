#pragma warning disable
namespace RenbeBex.Services.TamayuzService.Client {
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.TamayuzService.Contracts;
    using static RenbeBex.Services.TamayuzService.Client.TamayuzApi;

    /// <summary>Base address and query building shared by the Tamayuz clients.</summary>
    public static class TamayuzApi {
        /// <summary>
        /// This is the single address for every Tamayuz client in both namespaces; each one
        /// overrides BaseUrl with this constant.
        /// </summary>
        public const string BaseUrl = "https://api.portal.example/Tamayuz";
        /// <summary>Pairs of name and value as query parameters ("userId", 5, "periodId", 2).</summary>
        public static Dictionary<string, object> Q(params object[] p) {
            var d = new Dictionary<string, object>();
            // Even positions hold names and odd positions their values. The loop stops before an
            // unpaired tail, so Q("a", 1, "b") gives { a: 1 } and silently drops "b". A later pair
            // with the same name overwrites the earlier one. A non-string name throws
            // InvalidCastException, and a null name throws on the dictionary indexer. With no
            // arguments the result is an empty dictionary. Null values are kept as entries.
            for (int i = 0; i + 1 < p.Length; i += 2) d[(string)p[i]] = p[i + 1];
            return d;
        }
    }

    /// <summary>
    /// This is the Tamayuz LookupsClient. ShawerService has its own class of the same name in
    /// another namespace.
    /// </summary>
    public class LookupsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<FollowUpPeriod>>> GetPeriodsAsync()
            => GetAsync<List<FollowUpPeriod>>("/api/Lookups/GetPeriods", CancellationToken.None);
        public Task<ApiResultG<List<FollowUpPeriod>>> GetFollowUpPeriodsAsync()
            => GetAsync<List<FollowUpPeriod>>("/api/Lookups/GetFollowUpPeriods", CancellationToken.None);
        public Task<ApiResultG<List<CurrentFollowUpSettings>>> GetCurrentFollowUp_SettingsAsync(int id, int periodId)
            => GetAsync<List<CurrentFollowUpSettings>>("/api/Lookups/GetCurrentFollowUp_Settings", CancellationToken.None, Q("id", id, "periodId", periodId));
        public Task<ApiResultG<List<FollowUpLookUp>>> GetScholarshipTypesAsync(int registrationId)
            => GetAsync<List<FollowUpLookUp>>("/api/Lookups/GetScholarshipTypes", CancellationToken.None, Q("registrationId", registrationId));
        public Task<ApiResultG<List<LookupValue>>> GetSpecializationsAsync()
            => GetAsync<List<LookupValue>>("/api/Lookups/GetSpecializations", CancellationToken.None);
    }

    public class UserAlertsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<UserAlert>>> GetUserAlertsAsync(long userId)
            => GetAsync<List<UserAlert>>("/api/UserAlerts/GetUserAlerts", CancellationToken.None, Q("userId", userId));
    }

    public class ProgramHandoutClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<HandoutsItem>>> GetUserProgramHandoutAsync(int id, int registrationId)
            => GetAsync<List<HandoutsItem>>("/api/ProgramHandout/GetUserProgramHandout", CancellationToken.None, Q("id", id, "registrationId", registrationId));
    }

    /// <summary>
    /// Ids mix int and long here: user ids and createdBy are long, and schedule ids are int.
    /// Registration ids are int except in CheckBeforeDeleteAdvisorySessionSchedualeDetailsAsync,
    /// where registrationId is long.
    /// </summary>
    public class ManageInterviewsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<SchedualeDetail>>> LoadUserInterviewsSchedualeAsync(long userId)
            => GetAsync<List<SchedualeDetail>>("/api/ManageInterviews/LoadUserInterviewsScheduale", CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// The available schedules come back as id/text pairs, not full schedule objects.
        /// </summary>
        public Task<ApiResultG<List<KeyValuePair<int, string>>>> LoadAvaiableInterviewsSchedualesAsync()
            => GetAsync<List<KeyValuePair<int, string>>>("/api/ManageInterviews/LoadAvaiableInterviewsScheduales", CancellationToken.None);
        public Task<ApiResultG<AdvisoryMeetingsScheduale>> GetInterviewsSchedualeDetailsAsync(int schedualeId)
            => GetAsync<AdvisoryMeetingsScheduale>("/api/ManageInterviews/GetInterviewsSchedualeDetails", CancellationToken.None, Q("schedualeId", schedualeId));
        public Task<ApiResultG<JToken>> CheckBeforeDeleteUserInterviewsSchedualeDetailsAsync(int registrationId)
            => GetAsync<JToken>("/api/ManageInterviews/CheckBeforeDeleteUserInterviewsSchedualeDetails", CancellationToken.None, Q("registrationId", registrationId));
        /// <summary>
        /// This is a POST with no body, so the schedule id and createdBy travel only in the query.
        /// </summary>
        public Task<ApiResultG<JToken>> DeleteUserInterviewsSchedualeAsync(int id, long createdBy)
            => PostAsync<JToken>("/api/ManageInterviews/DeleteUserInterviewsScheduale", null, CancellationToken.None, Q("id", id, "createdBy", createdBy));
        public Task<ApiResultG<JToken>> SaveUserInterviewsSchedualeAsync(UserInterviewsSchedualeObj obj)
            => PostAsync<JToken>("/api/ManageInterviews/SaveUserInterviewsScheduale", obj, CancellationToken.None);
        public Task<ApiResultG<JToken>> CheckBeforeDeleteAdvisorySessionSchedualeDetailsAsync(long registrationId, int sessionId, int phaseId)
            => GetAsync<JToken>("/api/ManageInterviews/CheckBeforeDeleteAdvisorySessionSchedualeDetails", CancellationToken.None, Q("registrationId", registrationId, "sessionId", sessionId, "phaseId", phaseId));
    }

    public class UserAdvisoryMeetingsSchedualeClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<AdvisoryMeetingsSchedualeDetailsViewModel>>> GetUserAdvisoryMeetingsSchedualesDetailsAsync(int id, long userId)
            => GetAsync<List<AdvisoryMeetingsSchedualeDetailsViewModel>>("/api/UserAdvisoryMeetingsScheduale/GetUserAdvisoryMeetingsSchedualesDetails", CancellationToken.None, Q("id", id, "userId", userId));
        /// <summary>
        /// These three calls post no body, so their ids and userId go in the query. The excuse
        /// update and the delete take the same (id, userId) pair; only the action path tells them
        /// apart.
        /// </summary>
        public Task<ApiResultG<JToken>> UpdateUserAdvisoryMeetingsSchedualeDetailsExcuseAsync(int id, long userId)
            => PostAsync<JToken>("/api/UserAdvisoryMeetingsScheduale/UpdateUserAdvisoryMeetingsSchedualeDetailsExcuse", null, CancellationToken.None, Q("id", id, "userId", userId));
        public Task<ApiResultG<JToken>> DelteUserAdvisoryMeetingsSchedualeDetailsAsync(int id, long userId)
            => PostAsync<JToken>("/api/UserAdvisoryMeetingsScheduale/DelteUserAdvisoryMeetingsSchedualeDetails", null, CancellationToken.None, Q("id", id, "userId", userId));
        public Task<ApiResultG<JToken>> SaveUserAdvisoryMeetingsSchedualesAsync(int registrationId, int schedualeDetailsId, long userId)
            => PostAsync<JToken>("/api/UserAdvisoryMeetingsScheduale/SaveUserAdvisoryMeetingsScheduales", null, CancellationToken.None, Q("registrationId", registrationId, "schedualeDetailsId", schedualeDetailsId, "userId", userId));
    }

    public class AdvisoryMeetingsSchedualesClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<KeyValuePair<int, string>>>> GetAvaiableAdvisoryMeetingsAsync(int phaseId)
            => GetAsync<List<KeyValuePair<int, string>>>("/api/AdvisoryMeetingsScheduales/GetAvaiableAdvisoryMeetings", CancellationToken.None, Q("phaseId", phaseId));
        /// <summary>
        /// day is sent as a string exactly as given, with no date formatting applied here.
        /// </summary>
        public Task<ApiResultG<List<AdvisoryMeetingsInterviewer>>> GetInterviewersAsync(int phaseId, string day, int id)
            => GetAsync<List<AdvisoryMeetingsInterviewer>>("/api/AdvisoryMeetingsScheduales/GetInterviewers", CancellationToken.None, Q("phaseId", phaseId, "day", day, "id", id));
        /// <summary>
        /// A null interviewerId is still put in the query as a null-valued key.
        /// </summary>
        public Task<ApiResultG<List<AdvisoryMeetingsSchedualeDetails>>> GetdvisoryMeetingsSchedualeDetailsByDayAsync(int schedualeId, string day, int? interviewerId)
            => GetAsync<List<AdvisoryMeetingsSchedualeDetails>>("/api/AdvisoryMeetingsScheduales/GetdvisoryMeetingsSchedualeDetailsByDay", CancellationToken.None, Q("schedualeId", schedualeId, "day", day, "interviewerId", interviewerId));
    }

    public class CourseRequirementsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<StudentCourseRequirements>> GetUserCourseDetailsAsync(long userId)
            => GetAsync<StudentCourseRequirements>("/api/CourseRequirements/GetUserCourseDetails", CancellationToken.None, Q("userId", userId));
        public Task<ApiResultG<JToken>> SaveStudentCourseRequirementsAsync(StudentCourseRequirements requirements)
            => PostAsync<JToken>("/api/CourseRequirements/SaveStudentCourseRequirements", requirements, CancellationToken.None);
    }

    public class UserPrerequisitsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<UserPrerequisit>>> GetAllPrerequisitesWithUserPrerequisitAsync(int id, int registrationId, long userId)
            => GetAsync<List<UserPrerequisit>>("/api/UserPrerequisits/GetAllPrerequisitesWithUserPrerequisit", CancellationToken.None, Q("id", id, "registrationId", registrationId, "userId", userId));
        public Task<ApiResultG<JToken>> SaveUserPrerequisitAsync(UserPrerequisit prerequisit)
            => PostAsync<JToken>("/api/UserPrerequisits/SaveUserPrerequisit", prerequisit, CancellationToken.None);
    }

    public class UniversityScholarshipClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        /// <summary>
        /// This is a shared path prefix that each action name is appended to, e.g. P +
        /// "GetUniversities" gives "/api/UniversityScholarship/GetUniversities".
        /// </summary>
        const string P = "/api/UniversityScholarship/";
        /// <summary>
        /// The query key is the literal "registerationID", so renaming the C# parameter does not
        /// change what is sent.
        /// </summary>
        public Task<ApiResultG<List<Universities>>> GetUniversitiesAsync(int registerationID)
            => GetAsync<List<Universities>>(P + "GetUniversities", CancellationToken.None, Q("registerationID", registerationID));
        public Task<ApiResultG<List<UserPresentedUniversity>>> GetUserPresentedUniversitiesAsync(int registerationID)
            => GetAsync<List<UserPresentedUniversity>>(P + "GetUserPresentedUniversities", CancellationToken.None, Q("registerationID", registerationID));
        public Task<ApiResultG<List<UserAcceptedUniversity>>> GetUserAcceptedUniversitiesAsync(int registerationID)
            => GetAsync<List<UserAcceptedUniversity>>(P + "GetUserAcceptedUniversities", CancellationToken.None, Q("registerationID", registerationID));
        public Task<ApiResultG<List<UserDesiredUniversity>>> GetUserDesiredUniversityAsync(int registerationID)
            => GetAsync<List<UserDesiredUniversity>>(P + "GetUserDesiredUniversity", CancellationToken.None, Q("registerationID", registerationID));
        public Task<ApiResultG<List<UserScholarshipOrders>>> GetUserScholarshipOrdersAsync(int registerationID)
            => GetAsync<List<UserScholarshipOrders>>(P + "GetUserScholarshipOrders", CancellationToken.None, Q("registerationID", registerationID));
        public Task<ApiResultG<UserUniversityScholarshipInfo[]>> GetUserScholarshipInformationAsync(int registerationID)
            => GetAsync<UserUniversityScholarshipInfo[]>(P + "GetUserScholarshipInformation", CancellationToken.None, Q("registerationID", registerationID));
        /// <summary>
        /// The university object is the body, while userId and universityId go in the query;
        /// universityId is a string here, unlike the int ids elsewhere.
        /// DeleteMultiyUserPresentedUniversitiesAsync has the same shape.
        /// </summary>
        public Task<ApiResultG<JToken>> AddMultiyUserPresentedUniversitiesAsync(UserPresentedUniversity university, long userId, string universityId)
            => PostAsync<JToken>(P + "AddMultiyUserPresentedUniversities", university, CancellationToken.None, Q("userId", userId, "universityId", universityId));
        public Task<ApiResultG<JToken>> DeleteMultiyUserPresentedUniversitiesAsync(UserPresentedUniversity university, long userId, string universityId)
            => PostAsync<JToken>(P + "DeleteMultiyUserPresentedUniversities", university, CancellationToken.None, Q("userId", userId, "universityId", universityId));
        public Task<ApiResultG<JToken>> AddUserAcceptedUniversitiesAsync(UserAcceptedUniversity university)
            => PostAsync<JToken>(P + "AddUserAcceptedUniversities", university, CancellationToken.None);
        public Task<ApiResultG<JToken>> AddUserDesiredUniversitiesAsync(UserDesiredUniversity university)
            => PostAsync<JToken>(P + "AddUserDesiredUniversities", university, CancellationToken.None);
        public Task<ApiResultG<JToken>> AddUserUniversityScholarshipInfoAsync(UserUniversityScholarshipInfo info)
            => PostAsync<JToken>(P + "AddUserUniversityScholarshipInfo", info, CancellationToken.None);
        public Task<ApiResultG<JToken>> AddUserScholarshipOrdersAsync(UserScholarshipOrders order)
            => PostAsync<JToken>(P + "AddUserScholarshipOrders", order, CancellationToken.None);
        /// <summary>
        /// The id array itself is the JSON body, serialized as a plain array, with registerationID
        /// in the query. The confirm call below sends its university array the same way.
        /// </summary>
        public Task<ApiResultG<JToken>> CofirmUserAcceptedUniversitiesAsync(int[] ids, int registerationID)
            => PostAsync<JToken>(P + "CofirmUserAcceptedUniversities", ids, CancellationToken.None, Q("registerationID", registerationID));
        public Task<ApiResultG<JToken>> ConfirmUserDesiredesUniversitiesAsync(UserDesiredUniversity[] universities, int registerationID)
            => PostAsync<JToken>(P + "ConfirmUserDesiredesUniversities", universities, CancellationToken.None, Q("registerationID", registerationID));
    }

    public class SaudiMotherInfoClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<bool>> CanSaudiMotherRequestAsync(long userId)
            => GetAsync<bool>("/api/SaudiMotherInfo/CanSaudiMotherRequest", CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// Only id and userId are required. The optional filters default to null and are still
        /// added to the query as null-valued keys. GetExemptFeeRequestsAsync below builds the same
        /// query.
        /// </summary>
        public Task<ApiResultG<JToken>> GetSaudiMotherInfoAsync(int id, long userId, int? registrationId = null, string statusCode = null, int? periodId = null)
            => GetAsync<JToken>("/api/SaudiMotherInfo/GetSaudiMotherInfo", CancellationToken.None, Q("id", id, "userId", userId, "registrationId", registrationId, "statusCode", statusCode, "periodId", periodId));
        public Task<ApiResultG<JToken>> InsertSaudiMotherInfoAsync(SaudiMotherInfo info)
            => PostAsync<JToken>("/api/SaudiMotherInfo/InsertSaudiMotherInfo", info, CancellationToken.None);
        public Task<ApiResultG<JToken>> UpdateReturnedSaudiMotherInfoAsync(SaudiMotherInfo info)
            => PostAsync<JToken>("/api/SaudiMotherInfo/UpdateReturnedSaudiMotherInfo", info, CancellationToken.None);
    }

    public class ExemptFeeRequestsClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<bool>> CanExemptFeeAsync(long userId)
            => GetAsync<bool>("/api/ExemptFeeRequests/CanExemptFee", CancellationToken.None, Q("userId", userId));
        public Task<ApiResultG<JToken>> GetExemptFeeRequestsAsync(int id, long userId, int? registrationId = null, string statusCode = null, int? periodId = null)
            => GetAsync<JToken>("/api/ExemptFeeRequests/GetExemptFeeRequests", CancellationToken.None, Q("id", id, "userId", userId, "registrationId", registrationId, "statusCode", statusCode, "periodId", periodId));
        public Task<ApiResultG<JToken>> InsertExemptFeeRequestAsync(ExemptFeeRequest request)
            => PostAsync<JToken>("/api/ExemptFeeRequests/InsertExemptFeeRequest", request, CancellationToken.None);
        public Task<ApiResultG<JToken>> UpdateExemptFeeRequestsAsync(ExemptFeeRequest request)
            => PostAsync<JToken>("/api/ExemptFeeRequests/UpdateExemptFeeRequests", request, CancellationToken.None);
        /// <summary>
        /// This is a POST with no body, so registrationId and userId are sent only in the query.
        /// </summary>
        public Task<ApiResultG<JToken>> CancelExemptionRequestAsync(int registrationId, long userId)
            => PostAsync<JToken>("/api/ExemptFeeRequests/CancelExemptionRequest", null, CancellationToken.None, Q("registrationId", registrationId, "userId", userId));
    }

    public class CanceledRegisterRefundClient : ClientBase {
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        public Task<ApiResultG<List<RefundCancelRequest>>> GetCanceledRegisterRefundsAsync(long userId, int id)
            => GetAsync<List<RefundCancelRequest>>("/api/CanceledRegisterRefund/GetCanceledRegisterRefunds", CancellationToken.None, Q("userId", userId, "id", id));
        /// <summary>
        /// The answer comes back as one CancelRefundTuple rather than a bool.
        /// </summary>
        public Task<ApiResultG<CancelRefundTuple>> IsStudentCanCancelOrRefundMyRegistrationAsync(long userId, int periodId)
            => GetAsync<CancelRefundTuple>("/api/CanceledRegisterRefund/IsStudentCanCancelOrRefundMyRegistration", CancellationToken.None, Q("userId", userId, "periodId", periodId));
    }
}
