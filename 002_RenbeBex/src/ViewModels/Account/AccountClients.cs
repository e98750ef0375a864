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
    public class CannotAccessClient : ClientBase
    {
        public Task<ApiResultG<User>> TryAccessMyAccountAsync(AccessWay accessWay, string value)
            => GetAsync<User>("/api/CannotAccess/TryAccessMyAccount", CancellationToken.None, new Dictionary<string, object> { { "accessWay", (int)accessWay }, { "value", value } });

        public Task<ApiResultG<string>> RequestPasswordResetByEmailAsync(long userId, string email, long modifiedBy, string code)
            => GetAsync<string>("/api/CannotAccess/RequestPasswordResetByEmail", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "email", email }, { "modifiedBy", modifiedBy }, { "code", code } });

        public Task<ApiResultG<string>> RequestPasswordResetByMobileAsync(long userId, string mobile, long modifiedBy, string code)
            => GetAsync<string>("/api/CannotAccess/RequestPasswordResetByMobile", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "mobile", mobile }, { "modifiedBy", modifiedBy }, { "code", code } });

        public Task<ApiResultG<bool>> UpgradeToAdvancedUserAsync(long userId, string email, string mobile, string password)
            => GetAsync<bool>("/api/CannotAccess/UpgradeToAdvancedUser", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "email", email }, { "mobile", mobile }, { "password", password } });
    }

    public class RecoverUserClient : ClientBase
    {
        public Task<ApiResultG<bool>> ResetPasswordAsync(long userId, string password)
            => GetAsync<bool>("/api/RecoverUser/ResetPassword", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "password", password } });
    }

    public class IdentityVerificationClient : ClientBase
    {
        public Task<ApiResultG<bool>> VerifyCitizenDataAsync(User user)
            => PostAsync<bool>("/api/IdentityVerification/VerifyCitizenData", user, CancellationToken.None);

        public Task<ApiResultG<bool>> VerifyMuqeemAsync(User user)
            => PostAsync<bool>("/api/IdentityVerification/VerifyMuqeem", user, CancellationToken.None);
    }

    public class IdentityVerificationRequestsClient : ClientBase
    {
        public Task<ApiResultG<long>> SaveVerificationRequestAsync(IdentityVerificationRequests request)
            => PostAsync<long>("/api/IdentityVerificationRequests/SaveVerificationRequest", request, CancellationToken.None);
    }

    public class RegistrationIdentityVerificationRequestsClient : ClientBase
    {
        public Task<ApiResultG<long>> InsertAsync(RegistrationIdentityVerificationRequests request)
            => PostAsync<long>("/api/RegistrationIdentityVerificationRequests/Insert", request, CancellationToken.None);

        public Task<ApiResultG<RegistrationIdentityVerificationRequests>> GetDataByRegistrationIDAsync(long registrationId)
            => GetAsync<RegistrationIdentityVerificationRequests>("/api/RegistrationIdentityVerificationRequests/GetDataByRegistrationID", CancellationToken.None, new Dictionary<string, object> { { "registrationId", registrationId } });
    }

    /// <summary>A request to recover an account by proving the identity (checked by staff).</summary>
    public class IdentityVerificationRequests
    {
        public long ID { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string LastName { get; set; }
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
    using RenbeBex.Services.CommonContracts;
    using AccountType = RenbeBex.Services.General.Contracts.AccountType;

    /// <summary>The user-profile service's user, as the identity checks and the profile update send it.</summary>
    public class User
    {
        public long? ID { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string FamilyName { get; set; }
        public string FullName { get; set; }
        public string SubtribeName { get; set; }
        public string EnglishFirstName { get; set; }
        public string EnglishSecondName { get; set; }
        public string EnglishThirdName { get; set; }
        public string EnglishFamilyName { get; set; }
        public string EnglishFullName { get; set; }
        public string BirthPlace { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthDateHijri { get; set; }
        public LookupValue BirthCountry { get; set; }
        public LookupValue Nationality { get; set; }
        public LookupValue ResidenceCountry { get; set; }
        public LookupValue ResidenceArea { get; set; }
        public LookupValue ResidenceCity { get; set; }
        public string ResidenceOtherCity { get; set; }
        public int Age { get; set; }
        public bool IsAlive { get; set; }
        public long PostalCode { get; set; }
        public long MailBoxNumber { get; set; }
        public string HomePhone { get; set; }
        public string Fax { get; set; }
        public bool IsYakeen { get; set; }
        public long? YakeenID { get; set; }
        public string YakeenIssuePlace { get; set; }
        public string YakeenIssueHijriDate { get; set; }
        public string YakeenExpirationHijriDate { get; set; }
        public bool? IsMuqeem { get; set; }
        public string IqamaID { get; set; }
        public string IqamaIssuePlace { get; set; }
        public string IqamaIssueDate { get; set; }
        public string IqamaExpirationDate { get; set; }
        public int VerificationType { get; set; }
        public DateTime? VerificationDate { get; set; }
        public bool? IsSaudiMother { get; set; }
        public bool? MobileActivation { get; set; }
        public bool? EmailActivation { get; set; }
        public AccountType AccountType { get; set; }
        public bool AccountActivation { get; set; }
        public bool IsActiveDirectoryEnabled { get; set; }
        public string ActiveDirectoryGuid { get; set; }
        public long ActivationByID { get; set; }
        public UserActivation Activation { get; set; }
        public string UserPassportNumber { get; set; }
        public string UserPassportExpireDate { get; set; }
        public User CreatedBy { get; set; }
        public User UpdatedBy { get; set; }
        public string Temp { get; set; }
        public string PersonalImageUrl { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public DateTime? LastUpdated { get; set; }
        public long SchoolMinistryID { get; set; }
        public long ClassID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string EmailActivationCode { get; set; }
        public string MobileActivationCode { get; set; }
        public bool Gender { get; set; }
        public List<int> Types { get; set; }
        public string OtherType { get; set; }
        public DateTime? Updated { get; set; }
        public DateTime? Created { get; set; }
        public bool IsCollaborator { get; set; }
        public bool? IsResidenceConFirm { get; set; }
        public bool? IsEmailActivated { get; set; }
        public int ServiceYouWishToRegister { get; set; }
        public int RegistrationType { get; set; }
    }
}
