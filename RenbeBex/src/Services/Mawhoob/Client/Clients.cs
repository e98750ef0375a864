#pragma warning disable
namespace RenbeBex.Services.Mawhoob.Client {
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;
    using RenbeBex.Common;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.Mawhoob.Contracts;
    using RenbeBex.Views.WebViews.Payment;

    /// <summary>The Mawhoob exams (https://api.portal.example/Mawhoob/api/...).</summary>
    public abstract class MawhoobClientBase : ClientBase {
        /// <summary>
        /// Items are name/value pairs. An odd trailing item is dropped, a repeated name keeps its
        /// last value, and a name that is not a string throws InvalidCastException.
        /// </summary>
        protected static Dictionary<string, object> Q(params object[] nv) {
            var d = new Dictionary<string, object>();
            for (var i = 0; i + 1 < nv.Length; i += 2) d[(string)nv[i]] = nv[i + 1];
            return d;
        }
    }

    public class ServicesClient : MawhoobClientBase {
        /// <summary>The services with their exams, each marked with the user's registration (status, ids, bill).</summary>
        public Task<ApiResultG<ServicesList[]>> GetAllandSelectedServicesbyUserIdAsync(long userId)
            => GetAsync<ServicesList[]>("/api/Services/GetAllandSelectedServicesbyUserId", CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// The invoice is posted as the body; the answer is the gateway session.
        /// </summary>
        public Task<ApiResultG<SessionResult>> GeneratePaymentAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>("/api/Services/GeneratePayment", invoice, CancellationToken.None);
        public Task<ApiResultG<SessionResult>> GetSessionDataAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>("/api/Services/GetSessionData", invoice, CancellationToken.None);
    }

    public class ExamsRegisterationClient : MawhoobClientBase {
        const string P = "/api/ExamsRegisteration/";
        /// <summary>
        /// The bool? answer may be null, so a caller should not read it as false.
        /// </summary>
        public Task<ApiResultG<bool?>> CheckUserToExamAsync(long userId, int examId)
            => GetAsync<bool?>(P + "CheckUserToExam", CancellationToken.None, Q("userId", userId, "examId", examId));
        /// <summary>"Ok", or the reason the user may not take the exam.</summary>
        public Task<ApiResultG<string>> CheckExamPrerequistsAndConflictsAsync(int examId, long userId)
            => GetAsync<string>(P + "CheckExamPrerequistsAndConflicts", CancellationToken.None, Q("examId", examId, "userId", userId));
        /// <summary>
        /// The answer is left as raw JSON (JToken) for the caller to read. The other JToken actions
        /// here do the same.
        /// </summary>
        public Task<ApiResultG<JToken>> SaveRegisterationAsync(ExamRegistertion registration)
            => PostAsync<JToken>(P + "SaveRegisteration", registration, CancellationToken.None);
        /// <summary>
        /// Nothing is posted in the body; both ids go in the query.
        /// </summary>
        public Task<ApiResultG<JToken>> DeleteExamRegisterationRequestAsync(int registrationId, long userId)
            => PostAsync<JToken>(P + "DeleteExamRegisterationRequest", null, CancellationToken.None, Q("registrationId", registrationId, "userId", userId));
        public Task<ApiResultG<ExamRegistertion>> GetExamRegisterationRequestAsync(long userId, int examId)
            => GetAsync<ExamRegistertion>(P + "GetExamRegisterationRequest", CancellationToken.None, Q("userId", userId, "examId", examId));
        public Task<ApiResultG<JToken>> ChangeExamRegisterationAsync(ExamChangeRegistertion change)
            => PostAsync<JToken>(P + "ChangeExamRegisteration", change, CancellationToken.None);
    }

    public class SchoolsClient : MawhoobClientBase {
        /// <summary>
        /// areaId is sent under the name "cityId" and educationalLevelsId under "gradeId". The key
        /// order also differs from the parameter order.
        /// </summary>
        public Task<ApiResultG<List<School>>> GetSchoolsAsync(int areaId, int eduDepId, int schoolTypeId, int gender, string educationalLevelsId)
            => GetAsync<List<School>>("/api/Schools/GetSchools", CancellationToken.None, Q("cityId", areaId, "educationalAdministrationId", eduDepId, "schoolTypeId", schoolTypeId, "gender", gender, "gradeId", educationalLevelsId));
    }
}
