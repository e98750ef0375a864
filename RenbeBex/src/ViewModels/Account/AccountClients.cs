// The account part's user-profile service clients (sign-up identity checks, account recovery),
// on ClientBase; routes <BaseUrl>/api/<Controller>/<Action>.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using UserProfileGenService;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// Account recovery calls. Each one is a GET whose arguments go in the query string, under the
    /// key names given here. Each passes CancellationToken.None, so a caller cannot cancel a
    /// request.
    /// </summary>
    public class CannotAccessClient : ClientBase
    {
        /// <summary>
        /// accessWay is sent as its int value, so renumbering AccessWay changes what the server
        /// receives. value is read by the server according to that way.
        /// </summary>
        public Task<ApiResultG<UserAccessInfo>> TryAccessMyAccountAsync(AccessWay accessWay, string value)
            => GetAsync<UserAccessInfo>("/api/CannotAccess/TryAccessMyAccount", CancellationToken.None, new Dictionary<string, object> { { "accessWay", (int)accessWay }, { "value", value } });

        /// <summary>
        /// The caller makes the reset code and passes it in. The server only receives it here, so
        /// the caller must keep it to compare later.
        /// </summary>
        public Task<ApiResultG<string>> RequestPasswordResetByEmailAsync(long userId, string email, long modifiedBy, string code)
            => GetAsync<string>("/api/CannotAccess/RequestPasswordResetByEmail", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "email", email }, { "modifiedBy", modifiedBy }, { "code", code } });

        /// <summary>
        /// The same contract as the e-mail version, keyed "mobile" instead of "email".
        /// </summary>
        public Task<ApiResultG<string>> RequestPasswordResetByMobileAsync(long userId, string mobile, long modifiedBy, string code)
            => GetAsync<string>("/api/CannotAccess/RequestPasswordResetByMobile", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "mobile", mobile }, { "modifiedBy", modifiedBy }, { "code", code } });

        public Task<ApiResultG<bool>> UpgradeToAdvancedUserAsync(long userId, string email, string mobile, string password)
            => GetAsync<bool>("/api/CannotAccess/UpgradeToAdvancedUser", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "email", email }, { "mobile", mobile }, { "password", password } });
    }

    public partial class LookupsClient
    {
        /// <summary>The services a new account can be made for (registration's service picker).</summary>
        public async Task<LookupListResultG> GetServicesRequireRegistrationAsync()
            => LookupListResultG.ConvertList(await GetAsync<List<LookupValue>>("/api/Lookups/GetServicesRequireRegistration", CancellationToken.None));
    }

    /// <summary>
    /// One GET keyed "userId" and "password".
    /// </summary>
    public class RecoverUserClient : ClientBase
    {
        public Task<ApiResultG<bool>> ResetPasswordAsync(long userId, string password)
            => GetAsync<bool>("/api/RecoverUser/ResetPassword", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "password", password } });
    }

    /// <summary>
    /// Both checks post the whole User as the body and answer a bool in ApiResultG.
    /// </summary>
    public class IdentityVerificationClient : ClientBase
    {
        public Task<ApiResultG<bool>> VerifyCitizenDataAsync(User user)
            => PostAsync<bool>("/api/IdentityVerification/VerifyCitizenData", user, CancellationToken.None);

        public Task<ApiResultG<bool>> VerifyMuqeemAsync(User user)
            => PostAsync<bool>("/api/IdentityVerification/VerifyMuqeem", user, CancellationToken.None);
    }

    public class IdentityVerificationRequestsClient : ClientBase
    {
        /// <summary>
        /// The body is the whole request. The answer is a long in ResultObject.
        /// </summary>
        public Task<ApiResultG<long>> SaveVerificationRequestAsync(IdentityVerificationRequests request)
            => PostAsync<long>("/api/IdentityVerificationRequests/SaveVerificationRequest", request, CancellationToken.None);
    }

    public class RegistrationIdentityVerificationRequestsClient : ClientBase
    {
        public Task<ApiResultG<long>> InsertAsync(RegistrationIdentityVerificationRequests request)
            => PostAsync<long>("/api/RegistrationIdentityVerificationRequests/Insert", request, CancellationToken.None);

        /// <summary>
        /// The query key is "registrationId", which must match the server's parameter name,
        /// whatever this method is called.
        /// </summary>
        public Task<ApiResultG<RegistrationIdentityVerificationRequests>> GetDataByRegistrationIDAsync(long registrationId)
            => GetAsync<RegistrationIdentityVerificationRequests>("/api/RegistrationIdentityVerificationRequests/GetDataByRegistrationID", CancellationToken.None, new Dictionary<string, object> { { "registrationId", registrationId } });
    }

    /// <summary>The account found by TryAccessMyAccount: where a reset code can be sent.</summary>
    public class UserAccessInfo
    {
        /// <summary>
        /// Nullable: read it only after checking HasValue.
        /// </summary>
        public long? ID { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public DateTime? BirthDate { get; set; }
    }

    /// <summary>A request to recover an account by proving the identity (checked by staff).</summary>
    public class IdentityVerificationRequests
    {
        public long ID { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// BirthDate is a string here, unlike UserAccessInfo's DateTime?, so it is sent in whatever
        /// format the caller writes.
        /// </summary>
        public string BirthDate { get; set; }
        public string IdentityNumber { get; set; }
        public string IdentityCopyUrl { get; set; }
        public LookupValue Nationality { get; set; }
        public string IdentityExpireDate { get; set; }
        public string QiyasIdentifier { get; set; }
        public string NewEmail { get; set; }
        public string NewMobile { get; set; }
        public string RequestGuid { get; set; }
        public LookupValue UserVerificationType { get; set; }
        public User ModifiedBy { get; set; }
    }

    /// <summary>A new account's identity request for users without a national or residence id.</summary>
    public class RegistrationIdentityVerificationRequests
    {
        public long ID { get; set; }
        public long RegistrationID { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string LastName { get; set; }
        public string FirstNameEn { get; set; }
        public string SecondNameEn { get; set; }
        public string ThirdNameEn { get; set; }
        public string LastNameEn { get; set; }
        public string BirthDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public string IdentityNumber { get; set; }
        public string IdentityCopyUrl { get; set; }
        public string IdentityExpireDate { get; set; }
        public LookupValue Nationality { get; set; }
        public string QiyasIdentifier { get; set; }
        public LookupValue UserVerificationType { get; set; }
        public LookupValue RegistrationIdentityVerificationRequestsStatus { get; set; }
    }
}

namespace UserProfileGenService
{
    /// <summary>A sign-up (the user profile service's registration record).</summary>
    public class Registeration
    {
        /// <summary>
        /// Nullable, unlike the long that SaveRegisteration answers.
        /// </summary>
        public long? ID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public bool? Gender { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthDateHijri { get; set; }
        /// <summary>
        /// Fully qualified because this namespace does not import
        /// RenbeBex.Services.CommonContracts.
        /// </summary>
        public RenbeBex.Services.CommonContracts.LookupValue Nationality { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// Ids of the chosen types. OtherType carries free text next to them.
        /// </summary>
        public List<int> Types { get; set; }
        public string OtherType { get; set; }
        public int RegistrationType { get; set; }
        public bool? IsEmailActivated { get; set; }
    }
}

// In the registration view models' namespace: the services' own RegisterationClients share the
// others' namespaces with RenbeBex.Services.UserProfileService.Client.
namespace RenbeBex.ViewModels.Registration
{
    using RenbeBex.Services;
    using RenbeBex.Services.CommonContracts;

    /// <summary>A new account: the sign-up form, its e-mail and SMS codes, its activation.</summary>
    public class RegisterationClient : ClientBase
    {
        /// <summary>
        /// Overrides ClientBase's base address. Each route below is appended to it as
        /// &lt;BaseUrl&gt;/api/Registeration/&lt;Action&gt;. The spelling "Registeration" is part
        /// of the route and must stay.
        /// </summary>
        protected override string BaseUrl => "https://api.portal.example/UserProfileService";

        /// <summary>
        /// One value is checked against both the identity number and the e-mail.
        /// </summary>
        public Task<ApiResultG<bool>> CheckIfUserExistByIdentityorEmailAsync(string value)
            => GetAsync<bool>("/api/Registeration/CheckIfUserExistByIdentityorEmail", CancellationToken.None, new Dictionary<string, object> { { "value", value } });

        public Task<ApiResultG<long>> SaveRegisterationAsync(Registeration registeration)
            => PostAsync<long>("/api/Registeration/SaveRegisteration", registeration, CancellationToken.None);

        public Task<ApiResultG<Registeration>> GetByEmailAsync(string email)
            => GetAsync<Registeration>("/api/Registeration/GetByEmail", CancellationToken.None, new Dictionary<string, object> { { "email", email } });

        /// <summary>The code sent (the phone compares it with what the user types).</summary>
        public Task<ApiResultG<string>> SendEmailToActivateEmailAsync(string email)
            => GetAsync<string>("/api/Registeration/SendEmailToActivateEmail", CancellationToken.None, new Dictionary<string, object> { { "email", email } });

        public Task<ApiResultG<string>> SendSMSToActivateMobileAsync(string mobile)
            => GetAsync<string>("/api/Registeration/SendSMSToActivateMobile", CancellationToken.None, new Dictionary<string, object> { { "mobile", mobile } });

        /// <summary>
        /// POST with a null body: both arguments travel as query keys, and "registrationId" is
        /// spelled differently from the parameter. ConfirmDataVm passes a signed-in user's ID here.
        /// </summary>
        public Task<ApiResultG<bool>> UpdateRegisterationEmailActivatedAsync(long registerationId, string email)
            => PostAsync<bool>("/api/Registeration/UpdateRegisterationEmailActivated", null, CancellationToken.None, new Dictionary<string, object> { { "registrationId", registerationId }, { "email", email } });

        /// <summary>Activates the account; answers "userId,..." of the user made from it.</summary>
        public Task<ApiResultG<string>> ActivateByMobileAsync(long registerationId)
            => PostAsync<string>("/api/Registeration/ActivateByMobile", null, CancellationToken.None, new Dictionary<string, object> { { "registrationId", registerationId } });
    }
}
