using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>UsersClient's call that answers with the portal's user (General.Contracts.User).</summary>
    public partial class UsersClient
    {
        /// <summary>
        /// Sends userId as a query argument with no cancellation token; the answer comes wrapped in
        /// ApiResultG.
        /// </summary>
        public Task<ApiResultG<User>> GetByUserIdAsync(long userId)
            => GetAsync<User>("/api/Users/GetByUserId", CancellationToken.None, Args("userId", userId));
    }
}
