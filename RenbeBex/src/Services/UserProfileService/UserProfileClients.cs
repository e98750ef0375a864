using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.UserProfileService.Contracts;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>The user profile service (https://api.portal.example/UserProfileService).</summary>
    public abstract class UserProfileClientBase : ClientBase
    {
        /// <summary>
        /// Builds the query from alternating names and values, so Args("userId", 5, "email", "a")
        /// gives userId=5 and email=a. A trailing name with no value is dropped, and a repeated
        /// name keeps its last value. A name that isn't a string throws InvalidCastException.
        /// </summary>
        protected static Dictionary<string, object> Args(params object[] nameValues)
        {
            var args = new Dictionary<string, object>();
            // The condition i + 1 < Length stops before a lone last item, so an odd count never
            // reads past the end.
            for (var i = 0; i + 1 < nameValues.Length; i += 2)
                args[(string)nameValues[i]] = nameValues[i + 1];
            return args;
        }
    }

    /// <summary>The user's data: profile, contacts, guardian, education, bank, confirmations.</summary>
    public partial class UsersClient : UserProfileClientBase
    {
        /// <summary>
        /// Ends in a slash because the action name is appended straight after it.
        /// </summary>
        private const string Path = "/api/Users/";

        public Task<ApiResultG<UserFullInfoParentAndBank>> GetFullDetailsForServicesByUserIdAsync(long userId)
            => GetAsync<UserFullInfoParentAndBank>(Path + "GetFullDetailsForServicesByUserId", CancellationToken.None, Args("userId", userId));

        /// <summary>OPP00 when the user has confirmed the data the services use.</summary>
        public Task<ApiResult> CheckConfirmationAsync(long userId)
            => Get(Path + "CheckConfirmation", Args("userId", userId));

        public Task<ApiResult> UpdateUsersSocialInformationsAsync(UserGuardianDTO guardian)
            => Post(Path + "UpdateUsersSocialInformations", guardian);

        public Task<ApiResult> UpdateUserContactsAsync(UserContactDTO contact)
            => Post(Path + "UpdateUserContacts", contact);

        public Task<ApiResult> UpdateUserEducationalInformationAsync(EducationWorkDTO education)
            => Post(Path + "UpdateUserEducationalInformation", education);

        public Task<ApiResult> UpdateUserBankInfoAsync(UserBankAccountDTO bankAccount)
            => Post(Path + "UpdateUserBankInfo", bankAccount);

        public Task<ApiResult> UpdateBasicInfoAsync(UserProfileGenService.User user)
            => Post(Path + "UpdateBasicInfo", user);

        /// <summary>Changes the password: the current and new ones travel encrypted (EncryptorHelper).</summary>
        public Task<ApiResult> UpdatePasswordAsync(UserLoginData loginData)
            => Post(Path + "UpdatePassword", loginData);

        /// <summary>
        /// No body: the values travel only in the query string. The same holds for every call down
        /// to RequestConfirmMobileNumberWithoutCodeAsync.
        /// </summary>
        public Task<ApiResult> UpdateEmailAddressAsync(long userId, string email)
            => Post(Path + "UpdateEmailAddress", null, Args("userId", userId, "email", email));

        public Task<ApiResult> UpdateMobileWithSepratedCodeAsync(long userId, string mobile, string countryCode)
            => Post(Path + "UpdateMobileWithSepratedCode", null, Args("userId", userId, "mobile", mobile, "countryCode", countryCode));

        public Task<ApiResult> UpdateMobileForAPIAsync(long userId, string mobile, bool mobileActivation, long updatedBy)
            => Post(Path + "UpdateMobileForAPI", null, Args("userId", userId, "mobile", mobile, "mobileActivation", mobileActivation, "updatedBy", updatedBy));

        public Task<ApiResult> UpdateConfirmMobileNumberAsync(long userId, bool confirmMobileNumber, long updatedBy)
            => Post(Path + "UpdateConfirmMobileNumber", null, Args("userId", userId, "confirmMobileNumber", confirmMobileNumber, "updatedBy", updatedBy));

        /// <summary>Sends the code to the address to confirm it.</summary>
        public Task<ApiResult> RequestConfirmEmailAddressAsync(long userId, string email, string code)
            => Post(Path + "RequestConfirmEmailAddress", null, Args("userId", userId, "email", email, "code", code));

        public Task<ApiResult> RequestConfirmMobileNumberAsync(long userId, string countryCode, string mobile, string code)
            => Post(Path + "RequestConfirmMobileNumber", null, Args("userId", userId, "countryCode", countryCode, "mobile", mobile, "code", code));

        /// <summary>The portal makes the code; MoreDetails carries it encrypted.</summary>
        public Task<ApiResult> RequestConfirmEmailAddressWithoutCodeAsync(long userId, string email)
            => Post(Path + "RequestConfirmEmailAddressWithoutCode", null, Args("userId", userId, "email", email));

        public Task<ApiResult> RequestConfirmMobileNumberWithoutCodeAsync(long userId, string countryCode, string mobile)
            => Post(Path + "RequestConfirmMobileNumberWithoutCode", null, Args("userId", userId, "countryCode", countryCode, "mobile", mobile));

        /// <summary>
        /// Reads the answer as a JToken, so any JSON shape is accepted, then copies it into an
        /// untyped ApiResult.
        /// </summary>
        private async Task<ApiResult> Get(string path, Dictionary<string, object> args)
            => ToApiResult(await GetAsync<Newtonsoft.Json.Linq.JToken>(path, CancellationToken.None, args));

        private async Task<ApiResult> Post(string path, object body, Dictionary<string, object> args = null)
            => ToApiResult(await PostAsync<Newtonsoft.Json.Linq.JToken>(path, body, CancellationToken.None, args));

        /// <summary>
        /// Copies the four fields as they are. r must not be null, or reading ResultCode throws
        /// NullReferenceException.
        /// </summary>
        private static ApiResult ToApiResult(ApiResultG<Newtonsoft.Json.Linq.JToken> r)
            => new ApiResult { ResultCode = r.ResultCode, ResultMessage = r.ResultMessage, ResultObject = r.ResultObject, MoreDetails = r.MoreDetails };
    }

    public class AvailableServicesClient : UserProfileClientBase
    {
        /// <summary>The services the user has registered in.</summary>
        public Task<ApiResultG<UserProfileGenService.ServiceName[]>> GetAvailableServicesAsync(long userId)
            => GetAsync<UserProfileGenService.ServiceName[]>("/api/AvailableServices/GetAvailableServices", CancellationToken.None, Args("userId", userId));
    }

    public class UserBankClient : UserProfileClientBase
    {
        /// <summary>
        /// No query, because Lookup is passed null for its arguments.
        /// </summary>
        public Task<LookupListResultG> GetAllLocalBanksAsync()
            => Lookup("/api/UserBank/GetAllLocalBanks", null);

        public Task<ApiResultG<UserBankAccountDTO>> GetUserBankInfoAsync(long userId)
            => GetAsync<UserBankAccountDTO>("/api/UserBank/GetUserBankInfo", CancellationToken.None, Args("userId", userId));

        /// <summary>The payments made to the user's bank account (treatmentId "-1": all).</summary>
        public Task<ApiResultG<List<Transaction>>> GetAllUserBeneficiarieInfoAsync(string treatmentId, int statusId, long userId)
            => GetAsync<List<Transaction>>("/api/UserBank/GetAllUserBeneficiarieInfo", CancellationToken.None,
                Args("treatmentId", treatmentId, "statusId", statusId, "userId", userId));

        private async Task<LookupListResultG> Lookup(string path, Dictionary<string, object> args)
            => LookupListResultG.ConvertList(await GetAsync<List<LookupValue>>(path, CancellationToken.None, args));
    }

    /// <summary>The user's sign-in data when the password changes.</summary>
    public class UserLoginData
    {
        /// <summary>
        /// This is a long, unlike TrainingUser.UserId, which is an int.
        /// </summary>
        public long UserId { get; set; }
        public string UserName { get; set; }
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
    }
}

namespace RenbeBex.Services.UserProfileService.Contracts
{
    /// <summary>A payment to the user's bank account.</summary>
    public class Transaction
    {
        public long ID { get; set; }
        public DateTime? TransferDate { get; set; }
        public decimal? Rewards { get; set; }
        public decimal? HousingLiving { get; set; }
        public decimal? Tickets { get; set; }
        public decimal? CompensateFollowers { get; set; }
        /// <summary>
        /// Sent by the server rather than summed here from the parts above, and any of these
        /// amounts may be null.
        /// </summary>
        public decimal? TotalMoney { get; set; }
        public string StatusName { get; set; }
        public Treatment Treatment { get; set; }
        public UserProfileGenService.UserBankAccount UserBankAccount { get; set; }
    }

    /// <summary>The case a payment was made for, and the department that handled it.</summary>
    public class Treatment
    {
        public long ID { get; set; }
        public UserProfileGenService.Department Department { get; set; }
    }
}

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>The user profile service's lookups (the view models that hold one call none yet).</summary>
    public partial class LookupsClient : UserProfileClientBase
    {
    }
}
