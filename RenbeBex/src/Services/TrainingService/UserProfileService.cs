using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.UserProfileService
{
    /// <summary>The user-profile calls the training part makes (route in EndPoints.UserProfile).</summary>
    public class UserProfileService : ClientBase
    {
        protected override string BaseUrl => "https://api.portal.example";

        /// <summary>
        /// bool? lets the answer be empty as well as yes or no. The route comes from
        /// EndPoints.UserProfile and the host from BaseUrl above.
        /// </summary>
        public Task<ApiResultG<bool?>> IsUserBankAccountExists(long userId)
            => GetAsync<bool?>(EndPoints.UserProfile.IsUserBankAccountExists, CancellationToken.None, new Dictionary<string, object> { { "userId", userId } });
    }
}
