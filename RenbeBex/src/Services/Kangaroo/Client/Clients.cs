#pragma warning disable
namespace RenbeBex.Services.Kangaroo.Client {
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using RenbeBex.Common;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.CommonLookups;
    using RenbeBex.Services.General.Contracts;
    using RenbeBex.Services.Kangaroo.Contracts;
    using RenbeBex.Views.WebViews.Payment;

    /// <summary>The contests' calls (https://api.portal.example/Kangaroo/api/...), one short method a call.</summary>
    public abstract class KangarooClientBase : ClientBase {
        /// <summary>
        /// Arguments go in as name/value pairs, built by KangarooArgs.Q. For example, Q("userId",
        /// 7) gives one entry with userId set to 7.
        /// </summary>
        protected static Dictionary<string, object> Q(params object[] nv) => KangarooArgs.Q(nv);
        // For callers that want the answer as a named result class (ApiResultOf...).
        protected Task<R> Get<R>(string path, Dictionary<string, object> q = null) => SendAsync<R>(HttpMethod.Get, path, null, CancellationToken.None, q);
    }

    /// <summary>
    /// These named subclasses add no members. They exist so that Get&lt;R&gt; can be handed a
    /// concrete result class in place of the generic ApiResultG form.
    /// </summary>
    public class ApiResultOfUser : ApiResultG<User> { }
    public class ApiResultOfResultDTO : ApiResultG<ResultDTO> { }
    public class ApiResultOfListOfRegistrationsToExamViewModel : ApiResultG<List<RegistrationsToExamViewModel>> { }

    public class RegistrationsClient : KangarooClientBase {
        const string P = "/api/Registrations/";
        /// <summary>
        /// No query is sent; the answer may come back with a null value.
        /// </summary>
        public Task<ApiResultG<bool?>> GetRegistrationOpenCloseStatusAsync()
            => GetAsync<bool?>(P + "GetRegistrationOpenCloseStatus", CancellationToken.None);
        /// <summary>
        /// Q keeps all four pairs, so the -1 defaults are sent in the query like any other value.
        /// </summary>
        public Task<ApiResultOfListOfRegistrationsToExamViewModel> GetRegistrationsToExamAsync(long id, long userId, int examsSchoolId = -1, int entitiesCoordinatorsId = -1)
            => Get<ApiResultOfListOfRegistrationsToExamViewModel>(P + "GetRegistrationsToExam", Q("id", id, "userId", userId, "examsSchoolId", examsSchoolId, "entitiesCoordinatorsId", entitiesCoordinatorsId));
        public Task<ApiResultG<int?>> CreateAsync(RegistrationsToExamDTO registration)
            => PostAsync<int?>(P + "Create", registration, CancellationToken.None);
        public Task<ApiResultG<bool?>> UpdateAsync(RegistrationsToExamDTO registration)
            => PostAsync<bool?>(P + "Update", registration, CancellationToken.None);
        /// <summary>
        /// Nothing is posted in the body; userId travels in the query.
        /// </summary>
        public Task<ApiResultG<bool?>> AddMobileAppRegisterationAsync(long userId)
            => PostAsync<bool?>(P + "AddMobileAppRegisteration", null, CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// The whole invoice is posted as the body. GetSessionDataAsync does the same with a
        /// different action.
        /// </summary>
        public Task<ApiResultG<SessionResult>> GeneratePaymentAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>(P + "GeneratePayment", invoice, CancellationToken.None);
        public Task<ApiResultG<SessionResult>> GetSessionDataAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>(P + "GetSessionData", invoice, CancellationToken.None);
        /// <summary>
        /// A null nationalId is kept in the dictionary as a null value. The same holds for
        /// GetStudentUserByParentAsync.
        /// </summary>
        public Task<ApiResultOfUser> GetStudentUserByTeacherAsync(long teacherId, string nationalId)
            => Get<ApiResultOfUser>(P + "GetStudentUserByTeacher", Q("teacherId", teacherId, "nationalId", nationalId));
        public Task<ApiResultOfUser> GetStudentUserByParentAsync(long parentId, string nationalId)
            => Get<ApiResultOfUser>(P + "GetStudentUserByParent", Q("parentId", parentId, "nationalId", nationalId));
        public Task<ApiResultG<RegCountCapacityDTO>> GetRegCountCapacityAsync(int examsSchoolId)
            => GetAsync<RegCountCapacityDTO>(P + "GetRegCountCapacity", CancellationToken.None, Q("examsSchoolId", examsSchoolId));
        public Task<ApiResultG<RegisteredStudentsByOtherViewModel[]>> GetRegisteredStudentsByOtherAsync(long userId)
            => GetAsync<RegisteredStudentsByOtherViewModel[]>(P + "GetRegisteredStudentsByOther", CancellationToken.None, Q("userId", userId));
    }

    public class UsersClient : KangarooClientBase {
        public Task<ApiResultG<KangarooUserType?>> GetKangarooUserTypeAsync(long userId)
            => GetAsync<KangarooUserType?>("/api/Users/GetKangarooUserType", CancellationToken.None, Q("userId", userId));
        /// <summary>Adds a proxy account for a student; answers the new user's id.</summary>
        public Task<ApiResultG<long>> AddVerifiedUserAsync(AddVerifiedUserDTO user)
            => PostAsync<long>("/api/Users/AddVerifiedUser", user, CancellationToken.None);
    }

    public class ResultClient : KangarooClientBase {
        /// <summary>RES00 when the user has a result.</summary>
        public Task<ApiResultOfResultDTO> GetResultAsync(long userId)
            => Get<ApiResultOfResultDTO>("/api/Result/GetResult", Q("userId", userId));
    }

    public partial class LookupsClient {
        /// <summary>
        /// Every action in this part is relative to this prefix.
        /// </summary>
        const string L = "/api/Lookups/";
        /// <summary>
        /// A builds the same pair dictionary as KangarooClientBase.Q, through KangarooArgs.Q.
        /// </summary>
        static Dictionary<string, object> A(params object[] nv) => KangarooArgs.Q(nv);
        /// <summary>
        /// Send is always a GET with no body and no cancellation, and it returns the whole response
        /// as R.
        /// </summary>
        Task<R> Send<R>(string action, Dictionary<string, object> q = null) => SendAsync<R>(HttpMethod.Get, L + action, null, CancellationToken.None, q);
        /// <summary>
        /// The forMale flag is sent under the name "isMale", and the server reads that key.
        /// LookupClient sends the same action with "gender" in its place.
        /// </summary>
        public Task<LookupListResultG> GetEducationalAdministrationByAreaIDAsync(int areaId, bool forMale)
            => Send<LookupListResultG>("GetEducationalAdministrationByAreaID", A("areaId", areaId, "isMale", forMale));
        public Task<ApiResultG<List<ExamsEntityDTO>>> GetExamsEntityForCoordinatorsAsync(long userId, int gender)
            => GetAsync<List<ExamsEntityDTO>>(L + "GetExamsEntityForCoordinators", CancellationToken.None, A("userId", userId, "gender", gender));
        public Task<ApiResultG<List<LookupValue>>> GetExamsEntityAsync(long userId)
            => GetAsync<List<LookupValue>>(L + "GetExamsEntity", CancellationToken.None, A("userId", userId));
        public Task<ApiResultG<List<ExamsSchoolDTO>>> GetExamsSchools_V2Async(long userId)
            => GetAsync<List<ExamsSchoolDTO>>(L + "GetExamsSchools_V2", CancellationToken.None, A("userId", userId));
        /// <summary>
        /// The query names differ from the parameter names: eduDepId goes as
        /// "educationalAdministrationId" and educationalLevelsId as "gradeId".
        /// </summary>
        public Task<ApiResultG<List<SchoolDTO>>> GetSchoolsAsync(int eduDepId, string educationalLevelsId, int schoolTypeId, int gender)
            => GetAsync<List<SchoolDTO>>(L + "GetSchools", CancellationToken.None, A("educationalAdministrationId", eduDepId, "gradeId", educationalLevelsId, "schoolTypeId", schoolTypeId, "gender", gender));
        /// <summary>
        /// eduDepId is sent as "educationalAdministrationId" here too.
        /// </summary>
        public Task<ApiResultG<List<SchoolDTO>>> GetExamsSchoolsAsync(int areaId, int eduDepId, int schoolTypeId)
            => GetAsync<List<SchoolDTO>>(L + "GetExamsSchools", CancellationToken.None, A("areaId", areaId, "educationalAdministrationId", eduDepId, "schoolTypeId", schoolTypeId));
        public Task<ApiResultG<List<LookUp>>> GetSchoolTypesWithEnglishAsync()
            => GetAsync<List<LookUp>>(L + "GetSchoolTypesWithEnglish", CancellationToken.None);
        public Task<LookupListResultG> GetSchoolTypesAsync() => Send<LookupListResultG>("GetSchoolTypes");
    }

    /// <summary>
    /// This is the single pair builder shared by the Kangaroo clients.
    /// </summary>
    static class KangarooArgs {
        /// <summary>
        /// Items alternate name, value, name, value. Every name must be a string: any other type
        /// throws InvalidCastException, and a null name makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        internal static Dictionary<string, object> Q(params object[] nv) {
            var d = new Dictionary<string, object>();
            // The loop needs i + 1 < Length, so an odd trailing name is dropped: Q("a", 1, "b")
            // gives only { a = 1 }. A repeated name keeps its last value, because the indexer
            // overwrites. An empty call gives an empty dictionary.
            for (var i = 0; i + 1 < nv.Length; i += 2) d[(string)nv[i]] = nv[i + 1];
            return d;
        }
    }
}
