#pragma warning disable // Disable all warnings


namespace RenbeBex.Services.CompleteProfileService
{
	using System;
	using System.Collections.Generic;
	using System.Dynamic;
	using System.Linq;
	using Newtonsoft.Json;
	using RenbeBex.Services.CommonContracts;
	using RenbeBex.Models;
	using RenbeBex.MarkupExtension;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class User : NotifyPropertyChange
	{

		[JsonProperty("SubtribeName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string SubtribeName { get; set; }

		private string _fullName;
		[JsonProperty("FullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string FullName
		{
			get { return _fullName; }
			set { SetProperty(ref _fullName, value); }
		}

		[JsonProperty("EnglishFirstName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EnglishFirstName { get; set; }

		[JsonProperty("EnglishSecondName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EnglishSecondName { get; set; }

		[JsonProperty("EnglishThirdName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EnglishThirdName { get; set; }

		[JsonProperty("EnglishFamilyName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EnglishFamilyName { get; set; }

		[JsonProperty("EnglishFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EnglishFullName { get; set; }

		[JsonProperty("BirthPlace", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string BirthPlace { get; set; }

		[JsonProperty("BirthCountry", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public LookUp BirthCountry { get; set; }

		[JsonProperty("Age", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? Age { get; set; }

		[JsonProperty("IsAlive", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsAlive { get; set; }

		[JsonProperty("ResidenceCountry", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public LookUp ResidenceCountry { get; set; }

		[JsonProperty("ResidenceArea", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public LookUp ResidenceArea { get; set; }

		[JsonProperty("ResidenceCity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public LookUp ResidenceCity { get; set; }

		[JsonProperty("ResidenceOtherCity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string ResidenceOtherCity { get; set; }

		[JsonProperty("PostalCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public double? PostalCode { get; set; }

		[JsonProperty("MailBoxNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public double? MailBoxNumber { get; set; }

		[JsonProperty("HomePhone", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string HomePhone { get; set; }

		[JsonProperty("Fax", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Fax { get; set; }

		[JsonProperty("IsYakeen", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsYakeen { get; set; }

		[JsonProperty("YakeenIssuePlace", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string YakeenIssuePlace { get; set; }

		[JsonProperty("YakeenIssueHijriDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string YakeenIssueHijriDate { get; set; }

		[JsonProperty("YakeenExpirationHijriDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string YakeenExpirationHijriDate { get; set; }

		[JsonProperty("IsMuqeem", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsMuqeem { get; set; }

		[JsonProperty("IqamaID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string IqamaID { get; set; }

		[JsonProperty("IqamaIssuePlace", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string IqamaIssuePlace { get; set; }

		[JsonProperty("IqamaIssueDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string IqamaIssueDate { get; set; }

		[JsonProperty("IqamaExpirationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string IqamaExpirationDate { get; set; }

		[JsonProperty("VerificationType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int VerificationType { get; set; }

		[JsonProperty("VerificationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? VerificationDate { get; set; }

		[JsonProperty("IsSaudiMother", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsSaudiMother { get; set; }

		[JsonProperty("MobileActivation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? MobileActivation { get; set; }

		[JsonProperty("EmailActivation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? EmailActivation { get; set; }

		[JsonProperty("AccountType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public AccountType AccountType { get; set; }

		[JsonProperty("AccountActivation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool AccountActivation { get; set; }

		[JsonProperty("IsActiveDirectoryEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsActiveDirectoryEnabled { get; set; }

		[JsonProperty("ActiveDirectoryGuid", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string ActiveDirectoryGuid { get; set; }

		[JsonProperty("ActivationByID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? ActivationByID { get; set; }

		[JsonProperty("Activation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public UserActivation? Activation { get; set; }

		[JsonProperty("UserPassportNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string UserPassportNumber { get; set; }

		[JsonProperty("UserPassportExpireDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string UserPassportExpireDate { get; set; }

		[JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public User CreatedBy { get; set; }

		[JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public User UpdatedBy { get; set; }

		[JsonProperty("Temp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Temp { get; set; }

		[JsonProperty("PersonalImageUrl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string PersonalImageUrl { get; set; }

		[JsonProperty("LastLoginDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? LastLoginDate { get; set; }

		[JsonProperty("LastUpdated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? LastUpdated { get; set; }

		[JsonProperty("SchoolMinistryID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? SchoolMinistryID { get; set; }

		[JsonProperty("ClassID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? ClassID { get; set; }

		[JsonProperty("Username", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Username { get; set; }

		[JsonProperty("Password", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Password { get; set; }

		[JsonProperty("Email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Email { get; set; }

		[JsonProperty("Gender", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool Gender { get; set; }

		[JsonProperty("BirthDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? BirthDate { get; set; }

		[JsonProperty("BirthDateHijri", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string BirthDateHijri { get; set; }

		[JsonProperty("Nationality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public LookUp Nationality { get; set; }

		[JsonProperty("Mobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Mobile { get; set; }

		[JsonProperty("FirstName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string FirstName { get; set; }

		[JsonProperty("SecondName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string SecondName { get; set; }

		[JsonProperty("ThirdName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string ThirdName { get; set; }

		[JsonProperty("FamilyName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string FamilyName { get; set; }

		[JsonProperty("YakeenID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public double? YakeenID { get; set; }

		[JsonProperty("EmailActivationCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EmailActivationCode { get; set; }

		[JsonProperty("MobileActivationCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string MobileActivationCode { get; set; }

		[JsonProperty("Types", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<int> Types { get; set; }

		[JsonIgnore]
		public string TypeString => DummyData
			    .UserTypes.FirstOrDefault((x) => (Types != null) && Types.Count > 0
				&& x.Id == Types.ToList()[0])?.Name;

		[JsonProperty("OtherType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string OtherType { get; set; }

		[JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? Updated { get; set; }

		[JsonProperty("IsCollaborator", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsCollaborator { get; set; }

		[JsonProperty("IsResidenceConFirm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsResidenceConFirm { get; set; }

		[JsonProperty("IsEmailActivated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsEmailActivated { get; set; }

		[JsonProperty("ServiceYouWishToRegister", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? ServiceYouWishToRegister { get; set; }

		[JsonProperty("RegistrationType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? RegistrationType { get; set; }

		[JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public long? ID { get; set; }

		[JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? Created { get; set; }


		[JsonIgnore]
        public bool IsCitizen { get => VerificationType == 2; }

        [JsonIgnore]
        public bool IsMuqeemm { get => VerificationType == 3; }

        [JsonIgnore]
        public string GenderText
        {
            get => Gender ? TranslateExtension.Translate("Male") : TranslateExtension.Translate("Female");
            set => Gender = value == TranslateExtension.Translate("Male");
        }

        [JsonIgnore]
        public string AccountActivationText
        {
            get => AccountActivation ? TranslateExtension.Translate("Enabled") : TranslateExtension.Translate("Disabled");
            set => AccountActivation = value == TranslateExtension.Translate("Enabled");
        }

    }

    public class UserActivities
    {

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("FromDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FromDate { get; set; }

        [JsonProperty("ToDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ToDate { get; set; }

        [JsonProperty("ActivityTitle", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityTitle { get; set; }

        [JsonProperty("ActivitySide", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivitySide { get; set; }

        [JsonProperty("ActivityPlace", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityPlace { get; set; }

        [JsonProperty("ActivityDesc", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityDesc { get; set; }

        [JsonProperty("ActivityURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityURL { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Created { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Updated { get; set; }

        [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("isDeleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }

        [JsonProperty("ActivityType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityType { get; set; }

        [JsonProperty("UserActivityType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ActivityTypes UserActivityType { get; set; }

        [JsonProperty("ActivityAttachments", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserActivityAttachment> ActivityAttachments { get; set; }

        [JsonProperty("IsContinuous", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsContinuous { get; set; }

        [JsonProperty("Prize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Prize { get; set; }

        [JsonProperty("PrizeDesc", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PrizeDesc { get; set; }

        [JsonProperty("PrizeCertURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PrizeCertURL { get; set; }

    }

    public class UserActivityAttachment
    {

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserActivityID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UserActivityID { get; set; }

        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("AttachmentURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentURL { get; set; }

        [JsonProperty("IsCertificate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCertificate { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("StatusCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }

        [JsonProperty("StatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }

        [JsonProperty("AttachmentTypeCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentTypeCode { get; set; }

        [JsonProperty("RejectReasons", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public AttachmentsRejectReasons RejectReasons { get; set; }

        [JsonProperty("ApprovedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ApprovedBy { get; set; }

        [JsonProperty("CanDeleteIt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanDeleteIt { get; set; }

    }
}
#pragma warning restore // Restore all warnings
