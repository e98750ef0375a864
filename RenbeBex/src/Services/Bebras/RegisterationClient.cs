#pragma warning disable
namespace RenbeBex.Services.Bebras {
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using RenbeBex.Common;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Views.WebViews.Payment;

    /// <summary>The Bebras contest (https://api.portal.example/Bebras/api/Registeration/...).</summary>
    public class RegisterationClient : ClientBase {
        /// <summary>
        /// Paths are relative to BaseUrl, which ClientBase takes from the namespace segment Bebras.
        /// The spelling "Registeration" is part of the route.
        /// </summary>
        const string P = "/api/Registeration/";
        /// <summary>
        /// A query with one pair. RequestAsync leaves it out when the value is null.
        /// </summary>
        static Dictionary<string, object> Q(string n, object v) => new Dictionary<string, object> { { n, v } };
        /// <summary>RES00 with the registration as JSON text when the user has one.</summary>
        public Task<CommonContracts.ApiResult> GetRegisterationAsync(long userId)
            => SendAsync<CommonContracts.ApiResult>(HttpMethod.Get, P + "GetRegisteration", null, CancellationToken.None, Q("userId", userId));
        /// <summary>
        /// Goes through CallAsync, so an HTTP or JSON failure comes back as a result with a
        /// message. The SendAsync calls in this class throw ApiException on a non-2xx status
        /// instead.
        /// </summary>
        public Task<ApiResultG<bool?>> IsCloseRegistrationAsync(int periodId)
            => GetAsync<bool?>(P + "IsCloseRegistration", CancellationToken.None, Q("periodId", periodId));
        /// <summary>Inserts the registration, or updates the user's own one; OPP00.</summary>
        public Task<CommonContracts.ApiResult> InsertRegisterationAsync(BebrasRegistertion registration)
            => SendAsync<CommonContracts.ApiResult>(HttpMethod.Post, P + "InsertRegisteration", registration, CancellationToken.None);
        public Task<ApiResultG<SessionResult>> GeneratePaymentAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>(P + "GeneratePayment", invoice, CancellationToken.None);
        public Task<ApiResultG<SessionResult>> GetSessionDataAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>(P + "GetSessionData", invoice, CancellationToken.None);
        /// <summary>
        /// A successful answer that is not JSON gives null.
        /// </summary>
        public Task<LookupListResultG> GetEducationalClassesAsync(int educationalLevelId)
            => SendAsync<LookupListResultG>(HttpMethod.Get, P + "GetEducationalClasses", null, CancellationToken.None, Q("educationalLevelId", educationalLevelId));
    }
}
