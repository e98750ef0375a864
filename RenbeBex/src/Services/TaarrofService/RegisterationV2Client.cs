using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.TaarrofService
{
    /// <summary>
    /// The Taarrof registration service (version 2): nomination checks, the registration itself and
    /// the Qiyas account and sign-on token that follow it.
    /// </summary>
    public class RegisterationV2Client : ClientBase
    {
        protected override string BaseUrl => "https://api.portal.example/Taarrof";

        /// <summary>
        /// Builds the query from name/value tuples. A repeated name does not throw: the later value
        /// replaces the earlier one, so Query(("userId", 1), ("userId", 2)) yields { userId: 2 }.
        /// </summary>
        private static Dictionary<string, object> Query(params (string, object)[] args)
        {
            var query = new Dictionary<string, object>();
            foreach (var (name, value) in args) query[name] = value;
            return query;
        }

        public Task<ApiResultG<int>> CheckNominationTypeAsync(int userId) =>
            GetAsync<int>("/api/RegisterationV2/CheckNominationType", CancellationToken.None, Query(("userId", userId)));

        public Task<ApiResultG<int>> CheckNominationClassAsync(int userId, int nomType) =>
            GetAsync<int>("/api/RegisterationV2/CheckNominationClass", CancellationToken.None, Query(("userId", userId), ("nomType", nomType)));

        /// <summary>
        /// Takes userId as long, while the nomination checks above take int.
        /// </summary>
        public Task<ApiResultG<bool>> CheckRegisterationOpenSettingsForUserAsync(int nomType, long userId) =>
            GetAsync<bool>("/api/RegisterationV2/CheckRegisterationOpenSettingsForUser", CancellationToken.None, Query(("nomType", nomType), ("userId", userId)));

        public Task<ApiResultG<AcceleratedStudents>> GetAcceleratedStudentByUserIdAsync(int userId) =>
            GetAsync<AcceleratedStudents>("/api/RegisterationV2/GetAcceleratedStudentByUserId", CancellationToken.None, Query(("userId", userId)));

        public Task<ApiResultG<Registration>> GetRegisterationAsync(int userId) =>
            GetAsync<Registration>("/api/RegisterationV2/GetRegisteration", CancellationToken.None, Query(("userId", userId)));

        /// <summary>
        /// Goes through SendAsync with ApiResult as the target type, so the response body is read
        /// directly as an ApiResult rather than through the typed GetAsync/PostAsync wrapper.
        /// </summary>
        public Task<ApiResult> SaveRegisterationFromAngularAsync(Registration registration) =>
            SendAsync<ApiResult>(System.Net.Http.HttpMethod.Post, "/api/RegisterationV2/SaveRegisterationFromAngular", registration, CancellationToken.None);

        public Task<ApiResult> CheckQiyasAccountAsync(long userId) =>
            SendAsync<ApiResult>(System.Net.Http.HttpMethod.Get, "/api/RegisterationV2/CheckQiyasAccount", null, CancellationToken.None, Query(("userId", userId)));

        /// <summary>
        /// This is a POST with no body, so the user id is sent only in the query.
        /// </summary>
        public Task<ApiResult> CreateQiyasAccountAsync(long userId) =>
            SendAsync<ApiResult>(System.Net.Http.HttpMethod.Post, "/api/RegisterationV2/CreateQiyasAccount", null, CancellationToken.None, Query(("userId", userId)));

        public Task<ApiResultG<string>> GetQiyasSSOTokenAsync(long userId) =>
            GetAsync<string>("/api/RegisterationV2/GetQiyasSSOToken", CancellationToken.None, Query(("userId", userId)));
    }
}
