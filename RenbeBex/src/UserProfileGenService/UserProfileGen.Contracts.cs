using System;
using System.Collections.Generic;
using RenbeBex.Services.CommonContracts;

namespace UserProfileGenService
{
    /// <summary>A user of the portal as the user profile service reads and saves it.</summary>
    public class User
    {
        public long ID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public bool? Gender { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string FamilyName { get; set; }
        public string SubtribeName { get; set; }
        public string FullName { get; set; }
        public string EnglishFirstName { get; set; }
        public string EnglishSecondName { get; set; }
        public string EnglishThirdName { get; set; }
        public string EnglishFamilyName { get; set; }
        public string EnglishFullName { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// The Hijri date is a string beside BirthDate; nothing here converts between the two.
        /// </summary>
        public string BirthDateHijri { get; set; }
        public string BirthPlace { get; set; }
        public LookupValue BirthCountry { get; set; }
        public int? Age { get; set; }
        public bool? IsAlive { get; set; }
        public LookupValue Nationality { get; set; }
        public LookupValue ResidenceCountry { get; set; }
        public LookupValue ResidenceArea { get; set; }
        public LookupValue ResidenceCity { get; set; }
        public string ResidenceOtherCity { get; set; }
        public int? PostalCode { get; set; }
        public int? MailBoxNumber { get; set; }
        public string HomePhone { get; set; }
        public string Fax { get; set; }
        public bool? IsYakeen { get; set; }
        public long? YakeenID { get; set; }
        public string YakeenIssuePlace { get; set; }
        public string YakeenIssueHijriDate { get; set; }
        public string YakeenExpirationHijriDate { get; set; }
        public bool? IsMuqeem { get; set; }
        public string IqamaID { get; set; }
        public string IqamaIssuePlace { get; set; }
        public string IqamaIssueDate { get; set; }
        public string IqamaExpirationDate { get; set; }
        public int? VerificationType { get; set; }
        public DateTime? VerificationDate { get; set; }
        public bool? IsSaudiMother { get; set; }
        public bool? MobileActivation { get; set; }
        public bool? EmailActivation { get; set; }
        public string EmailActivationCode { get; set; }
        public string MobileActivationCode { get; set; }
        public AccountType AccountType { get; set; }
        public bool? AccountActivation { get; set; }
        public bool? IsActiveDirectoryEnabled { get; set; }
        public string ActiveDirectoryGuid { get; set; }
        public long? ActivationByID { get; set; }
        public UserActivation? Activation { get; set; }
        public string UserPassportNumber { get; set; }
        public string UserPassportExpireDate { get; set; }
        public string Temp { get; set; }
        public string PersonalImageUrl { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public DateTime? LastUpdated { get; set; }
        public long? SchoolMinistryID { get; set; }
        public long? ClassID { get; set; }
        /// <summary>
        /// Plain ints, not instances of the Types class below.
        /// </summary>
        public List<int> Types { get; set; }
        public string OtherType { get; set; }
        public bool? IsCollaborator { get; set; }
        public bool? IsResidenceConFirm { get; set; }
        public bool? IsEmailActivated { get; set; }
        public int? ServiceYouWishToRegister { get; set; }
        public int? RegistrationType { get; set; }
        /// <summary>
        /// CreatedBy and UpdatedBy nest whole User objects.
        /// </summary>
        public User CreatedBy { get; set; }
        public User UpdatedBy { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Updated { get; set; }
    }

    public class AccountType
    {
        public int? ID { get; set; }
        public string Name { get; set; }
    }

    public class Bank
    {
        public int? ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A service the user has registered in.</summary>
    public class ServiceName
    {
        public int? ID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
    }

    /// <summary>A kind of beneficiary of a bank account.</summary>
    public class Types
    {
        /// <summary>
        /// The key is named Id here, while the other lookup classes in this file use ID.
        /// </summary>
        public int? Id { get; set; }
        public string Name { get; set; }
    }

    public class Department
    {
        public int? ID { get; set; }
        public string Name { get; set; }
    }
}
