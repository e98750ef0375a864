/*
 * Holds one HTTP client and several Newtonsoft.Json contracts for a registration service: program
 * choices, a student profile, exemption claims and payment records. RequestsClient takes an id,
 * passes it to the inherited GetAsync as a query parameter, and returns the ApiResultG wrapper
 * around a RequestDto unchanged. The registration lookup is keyed by a user id and the exemption
 * lookup by a registration id, so a caller that starts from a user must take the registration id
 * from its own data before asking about exemption. The contract classes share no state. ExemptDto
 * sends every write through its base class's SetProperty, while the other classes are plain
 * property bags.
 */
#pragma warning disable
namespace RenbeBex.Services.Sofraa {
	using System = global::System;
    using System.Collections.Generic;
    using RenbeBex.Services.CommonContracts;
    using System.Threading.Tasks;
    using BelneTro.Generic;

    /// <summary>
    /// Adds two read-only lookups to ClientBase. Both follow the same pattern: a fixed path, a
    /// one-entry query dictionary, and no cancellation. The URL, HTTP handling, deserialization
    /// into RequestDto and error reporting in the ApiResultG all belong to the inherited GetAsync.
    /// </summary>
    public class RequestsClient : ClientBase {

        /// <summary>
        /// Get registration request for this user if exist
        /// </summary>
        /// <returns> Success </returns>
        public async Task<ApiResultG<RequestDto>> GetRegistrationRequestAsync(int userId)
        {
            // The interpolated path has no placeholders, so it is a constant string and the id
            // travels only in the query dictionary. For example, userId 42 is stored under the key
            // "userId" as a boxed int, and GetAsync decides how it is written into the URL.
            // Passing CancellationToken.None means the caller cannot abort the request; it runs
            // until GetAsync completes or throws.
            return await GetAsync<RequestDto>($"/api/Registeration/GetRegistrationRequest", System.Threading.CancellationToken.None, queryParams: new Dictionary<string, object>() {
				{ "userId", userId }
			});
        }

        /// <summary>
        /// Check if there is a submitted exemption payemnt request for a submitted request 
        /// </summary>
        /// <returns> Success </returns>
        public async Task<ApiResultG<RequestDto>> GetExemptionRequestAsync(int registrationId)
        {
            // Same shape as the registration lookup, but keyed by registrationId instead of a user
            // id, so the two values must not be swapped. The awaited result is returned as is, and
            // any exception from GetAsync reaches the caller unchanged.
            return await GetAsync<RequestDto>($"/api/Registeration/GetExemptionRequest", System.Threading.CancellationToken.None, queryParams: new Dictionary<string, object>() {
				{ "registrationId", registrationId }
			});
        }
    }
	/// <summary>
	/// Ties a desire, a program and a registration together by nullable ids, and adds a name, an
	/// order and a completion flag. Every mapped property uses NullValueHandling.Ignore. A null
	/// value is therefore left out when serializing, and a JSON null is skipped when reading, so
	/// the property keeps its current value.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class DesirePrograms
    {
        [Newtonsoft.Json.JsonProperty("DesireID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DesireID { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ProgramID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ProgramID { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RegistrationID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        /// <summary>
        /// Order is a plain int, unlike the ids around it. A missing or null "Order" in the JSON
        /// leaves it at 0, so 0 cannot be told apart from an unset value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Order", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Order { get; set; }
        
        [Newtonsoft.Json.JsonProperty("IsComplete", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsComplete { get; set; }

        /// <summary>
        /// Carries no JsonProperty attribute, but Newtonsoft still maps public properties by name,
        /// so it reads and writes the JSON key "Requirment", spelled exactly as the property is.
        /// Nulls are written as JSON null here, unlike the attributed properties above.
        /// </summary>
        public string Requirment { get; set; }
        /// <summary>
        /// Computed on every read from Requirment through the IsEmpty extension and has no setter.
        /// Newtonsoft therefore writes it out as a "HasRequirment" key when serializing but never
        /// sets it when reading, and changing Requirment changes it at once.
        /// </summary>
        public bool HasRequirment => !Requirment.IsEmpty();
    }
	/// <summary>
	/// A flat student profile, with one nullable property per answer. Each yes/no question pairs a
	/// bool? flag with a free-text details string, and nothing in this class keeps the two
	/// consistent. A details text may be present while its flag is false or null.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class DesireStudentInformation
    {
        [Newtonsoft.Json.JsonProperty("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ID { get; set; }
        
        [Newtonsoft.Json.JsonProperty("DesireID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DesireID { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasPassport", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasPassport { get; set; }
        
        [Newtonsoft.Json.JsonProperty("PassportEnglishName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PassportEnglishName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("PassportNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PassportNumber { get; set; }
        
        /// <summary>
        /// Kept as a string rather than a date, so whatever text the JSON carries is stored
        /// unparsed. Any date validation or comparison must happen in the code that uses it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PassportExpiryDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PassportExpiryDate { get; set; }
        
        /// <summary>
        /// Phone numbers here are held as 64-bit integers, so only digits fit. A value sent as a
        /// JSON string with separators will not convert, and a leading zero in the number is not
        /// kept after a round trip. UserCellularPhoneNumber, further down, is a string and follows
        /// neither limit.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("GuardianMobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? GuardianMobile { get; set; }
        
        [Newtonsoft.Json.JsonProperty("GuardianName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GuardianName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("GuardianCareer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GuardianCareer { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasInterestInScientificResearch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasInterestInScientificResearch { get; set; }
        
        [Newtonsoft.Json.JsonProperty("GuardianEmail", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GuardianEmail { get; set; }
        
        [Newtonsoft.Json.JsonProperty("SchoolmasterName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchoolmasterName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("SchoolmasterMobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? SchoolmasterMobile { get; set; }
        
        [Newtonsoft.Json.JsonProperty("SchoolmasterEmail", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchoolmasterEmail { get; set; }
        
        [Newtonsoft.Json.JsonProperty("RankInFamily", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RankInFamily { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasHealthProblems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasHealthProblems { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HealthProblemsDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HealthProblemsDetails { get; set; }
        
        [Newtonsoft.Json.JsonProperty("BestThreeCourseMaterials", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BestThreeCourseMaterials { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasParticipatedGiftedPrograms", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasParticipatedGiftedPrograms { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ParticipatedGiftedProgramsDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipatedGiftedProgramsDetails { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasCertificatesfromPreviousParticipates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasCertificatesfromPreviousParticipates { get; set; }
        
        [Newtonsoft.Json.JsonProperty("CertificatesfromPreviousParticipatesDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CertificatesfromPreviousParticipatesDetails { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasScientificResearchBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasScientificResearchBefore { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ScientificResearchBeforeDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ScientificResearchBeforeDetails { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasParticipatedOutsideSABefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasParticipatedOutsideSABefore { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ParticipatedOutsideSABeforeDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipatedOutsideSABeforeDetails { get; set; }
        
        /// <summary>
        /// Holds a country code and, in the next property, its display name as two separate
        /// strings. Setting one does not update the other, so a caller that changes the code must
        /// also set the name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CountryPreferParticipate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CountryPreferParticipate { get; set; }
        
        [Newtonsoft.Json.JsonProperty("CountryPreferParticipateName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CountryPreferParticipateName { get; set; }
        
        /// <summary>
        /// Typed as string, unlike the bool? HasParticipatedOutsideSABefore above it. Code that
        /// expects a boolean must parse this value, and its name alone does not say which values it
        /// carries.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("HasParticipatedOutsideSA", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HasParticipatedOutsideSA { get; set; }
        
        [Newtonsoft.Json.JsonProperty("DescribeYourself", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DescribeYourself { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ThreeAttributesDescribedByYourFriends", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ThreeAttributesDescribedByYourFriends { get; set; }
        
        [Newtonsoft.Json.JsonProperty("FutureSpecialty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FutureSpecialty { get; set; }
        
        [Newtonsoft.Json.JsonProperty("YourselfAfterTenYears", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string YourselfAfterTenYears { get; set; }
        
        [Newtonsoft.Json.JsonProperty("UserArabicFullName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserArabicFullName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("UserEmailAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserEmailAddress { get; set; }
        
        [Newtonsoft.Json.JsonProperty("UserCellularPhoneNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserCellularPhoneNumber { get; set; }
        
        [Newtonsoft.Json.JsonProperty("EducationalClassName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EducationalClassName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("SystemPeriodID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }
        
        /// <summary>
        /// The audit fields use long? ids and DateTimeOffset? times, which keep the UTC offset sent
        /// by the server. PaymentRequestDto below uses DateTime? for its Created field instead, so
        /// timestamps from the two classes should not be compared directly.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Created { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ModifiedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Modified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Modified { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasInternationalProgramsBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasInternationalProgramsBefore { get; set; }
        
        [Newtonsoft.Json.JsonProperty("InternationalProgramsDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InternationalProgramsDetails { get; set; }
        
        /// <summary>
        /// The SAT, TOEFL and IELTS pairs follow the same flag-plus-details pattern as the earlier
        /// questions. Each details string is free text, so any score inside it is never read as a
        /// number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("HasSATBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasSATBefore { get; set; }
        
        [Newtonsoft.Json.JsonProperty("SATDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SATDetails { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasTOEFLBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasTOEFLBefore { get; set; }
        
        [Newtonsoft.Json.JsonProperty("TOEFLDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TOEFLDetails { get; set; }
        
        [Newtonsoft.Json.JsonProperty("HasIELTSBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasIELTSBefore { get; set; }
        
        [Newtonsoft.Json.JsonProperty("IELTSDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IELTSDetails { get; set; }
    }
    /// <summary>
    /// A code/name pair. Its attributes set no NullValueHandling, so a null ConstantCode or
    /// ConstantName is written as an explicit JSON null rather than left out.
    /// </summary>
    public class EducationalCountry
    {
        [Newtonsoft.Json.JsonProperty("ConstantCode")]
        public string ConstantCode { get; set; }

        [Newtonsoft.Json.JsonProperty("ConstantName")]
        public string ConstantName { get; set; }
    }
	/// <summary>
	/// An exemption claim made of yes/no grounds, most of them paired with a report URL string. It
	/// derives from Models.NotifyPropertyChange, and every property keeps a private backing field
	/// and writes it only through SetProperty. Newtonsoft fills objects through their setters, so
	/// each property that appears in the JSON also goes through SetProperty; JSON nulls are skipped
	/// and leave the field untouched.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class ExemptDto : Models.NotifyPropertyChange
    {
        /// <summary>
        /// The backing field is what the getter returns. Assigning the field directly inside this
        /// class would bypass SetProperty and whatever notification the base class raises, so the
        /// public setter is the only route that keeps bound listeners in step.
        /// </summary>
        private int? _RegistrationID;
        [Newtonsoft.Json.JsonProperty("RegistrationID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegistrationID
        {
            get => _RegistrationID;
            // Passes the backing field by reference, so the base class performs the assignment
            // itself. Each later property follows exactly this pattern. A new property added here
            // should do the same to keep the class consistent.
            set => SetProperty(ref _RegistrationID, value);
        }

        /// <summary>
        /// An int? here, while DesireStudentInformation.CreatedBy is a long?. Copying a long id
        /// into this property needs an explicit cast and fails for values above int.MaxValue.
        /// </summary>
        private int? _CreatedBy;
        [Newtonsoft.Json.JsonProperty("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CreatedBy
        {
            get => _CreatedBy;
            set => SetProperty(ref _CreatedBy, value);
        }

        private string _ExemptionStatusCode;
        [Newtonsoft.Json.JsonProperty("ExemptionStatusCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExemptionStatusCode
        {
            get => _ExemptionStatusCode;
            set => SetProperty(ref _ExemptionStatusCode, value);
        }

        /// <summary>
        /// Each "Is..." flag is followed by a "...ReportURL" string meant for the matching
        /// supporting report. The two are independent properties, so a true flag with a null URL,
        /// or a URL with a false flag, is allowed by this class.
        /// </summary>
        private bool? _IsFamiliesRegisteredInSocialSecurity;
        [Newtonsoft.Json.JsonProperty("IsFamiliesRegisteredInSocialSecurity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsFamiliesRegisteredInSocialSecurity
        {
            get => _IsFamiliesRegisteredInSocialSecurity;
            set => SetProperty(ref _IsFamiliesRegisteredInSocialSecurity, value);
        }

        private string _FamiliesRegisteredInSocialSecurityReportURL;
        [Newtonsoft.Json.JsonProperty("FamiliesRegisteredInSocialSecurityReportURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FamiliesRegisteredInSocialSecurityReportURL
        {
            get => _FamiliesRegisteredInSocialSecurityReportURL;
            set => SetProperty(ref _FamiliesRegisteredInSocialSecurityReportURL, value);
        }

        private bool? _IsRelatedToCharities;
        [Newtonsoft.Json.JsonProperty("IsRelatedToCharities", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsRelatedToCharities
        {
            get => _IsRelatedToCharities;
            set => SetProperty(ref _IsRelatedToCharities, value);
        }

        private string _RelatedToCharitiesReportURL;
        [Newtonsoft.Json.JsonProperty("RelatedToCharitiesReportURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RelatedToCharitiesReportURL
        {
            get => _RelatedToCharitiesReportURL;
            set => SetProperty(ref _RelatedToCharitiesReportURL, value);
        }

        private bool? _IsSonsOfMartyrs;
        [Newtonsoft.Json.JsonProperty("IsSonsOfMartyrs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsSonsOfMartyrs
        {
            get => _IsSonsOfMartyrs;
            set => SetProperty(ref _IsSonsOfMartyrs, value);
        }

        private string _SonsOfMartyrsReportURL;
        [Newtonsoft.Json.JsonProperty("SonsOfMartyrsReportURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SonsOfMartyrsReportURL
        {
            get => _SonsOfMartyrsReportURL;
            set => SetProperty(ref _SonsOfMartyrsReportURL, value);
        }

        private bool? _IsHavingLegalStatusAsInsolvencyInstrument;
        [Newtonsoft.Json.JsonProperty("IsHavingLegalStatusAsInsolvencyInstrument", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsHavingLegalStatusAsInsolvencyInstrument
        {
            get => _IsHavingLegalStatusAsInsolvencyInstrument;
            set => SetProperty(ref _IsHavingLegalStatusAsInsolvencyInstrument, value);
        }

        private string _HavingLegalStatusAsInsolvencyInstrumentReportURL;
        [Newtonsoft.Json.JsonProperty("HavingLegalStatusAsInsolvencyInstrumentReportURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HavingLegalStatusAsInsolvencyInstrumentReportURL
        {
            get => _HavingLegalStatusAsInsolvencyInstrumentReportURL;
            set => SetProperty(ref _HavingLegalStatusAsInsolvencyInstrumentReportURL, value);
        }

        /// <summary>
        /// The last flag in the class, and the only one with no report URL beside it. A false or
        /// null value needs nothing further from this object.
        /// </summary>
        private bool? _IsRelatedTheFollowingcategories;
        [Newtonsoft.Json.JsonProperty("IsRelatedTheFollowingcategories", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsRelatedTheFollowingcategories
        {
            get => _IsRelatedTheFollowingcategories;
            set => SetProperty(ref _IsRelatedTheFollowingcategories, value);
        }
    }
	/// <summary>
	/// A flat payment, refund and reissue record. Its attributes set only a JSON name, so nulls are
	/// written out explicitly. Nullable properties read a JSON null as null, but a JSON null sent
	/// to any of the three non-nullable value properties (ID, ID1, LastPaymentDate) makes
	/// Newtonsoft throw when reading.
	/// </summary>
	public class PaymentRequestDto
    {
        
        /// <summary>
        /// A non-nullable int, so an absent "ID" key leaves 0, which looks the same as a real id of
        /// zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ID")]
        public int ID { get; set; }
        [Newtonsoft.Json.JsonProperty("NationalId")]
        public string NationalId { get; set; }
        [Newtonsoft.Json.JsonProperty("UserArabicFullName")]
        public string UserArabicFullName { get; set; }
        [Newtonsoft.Json.JsonProperty("Email")]
        public string Email { get; set; }
        [Newtonsoft.Json.JsonProperty("BeneficaryUserId")]
        public int? BeneficaryUserId { get; set; }
        [Newtonsoft.Json.JsonProperty("Mobile")]
        public string Mobile { get; set; }
        [Newtonsoft.Json.JsonProperty("BillingAccount")]
        public string BillingAccount { get; set; }
        /// <summary>
        /// A double, while RefundAmount below is a float. Float keeps only about seven significant
        /// digits, so an amount such as 12345.678 can come back slightly different from what was
        /// sent, and the two amounts should not be tested for exact equality.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("BillAmount")]
        public double? BillAmount { get; set; }
        [Newtonsoft.Json.JsonProperty("BillingRequestID")]
        public int? BillingRequestID { get; set; }
        /// <summary>
        /// Typed as object, so Newtonsoft stores whatever token arrives. A primitive becomes a
        /// boxed value such as a string, long, double, bool or, for date-like text, DateTime, while
        /// an object or array becomes a JObject or JArray. Every object-typed property in this
        /// class behaves the same way, and readers must check the runtime type before using it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PayDate")]
        public object PayDate { get; set; }
        [Newtonsoft.Json.JsonProperty("PaymentDate")]
        public object PaymentDate { get; set; }
        /// <summary>
        /// BillDate and Created are DateTime?, so a missing or null value reads as null, unlike
        /// LastPaymentDate further down.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("BillDate")]
        public System.DateTime? BillDate { get; set; }
        [Newtonsoft.Json.JsonProperty("PayStatus")]
        public string PayStatus { get; set; }
        /// <summary>
        /// A second non-nullable id next to ID, mapped from the JSON key "ID1". Like ID, it reads
        /// as 0 when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ID1")]
        public int ID1 { get; set; }
        [Newtonsoft.Json.JsonProperty("AdminCoordinatorId")]
        public int? AdminCoordinatorId { get; set; }
        [Newtonsoft.Json.JsonProperty("Created")]
        public System.DateTime? Created { get; set; }
        [Newtonsoft.Json.JsonProperty("ExceptionReason")]
        public object ExceptionReason { get; set; }
        [Newtonsoft.Json.JsonProperty("PayStatusName")]
        public string PayStatusName { get; set; }
        [Newtonsoft.Json.JsonProperty("ExemptionStatusCode")]
        public string ExemptionStatusCode { get; set; }
        [Newtonsoft.Json.JsonProperty("ExemptionStatus")]
        public string ExemptionStatus { get; set; }
        /// <summary>
        /// RefundStatusID is a nullable int, while RefundRequestId and BillsReissueRequestStatusID
        /// below are object-typed. An id read from one of those two must be converted from whatever
        /// token type arrived, while this one is already an int?.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RefundStatusID")]
        public int? RefundStatusID { get; set; }
        [Newtonsoft.Json.JsonProperty("Reason")]
        public object Reason { get; set; }
        [Newtonsoft.Json.JsonProperty("RefundRequestId")]
        public object RefundRequestId { get; set; }
        [Newtonsoft.Json.JsonProperty("RefundRejectReason")]
        public string RefundRejectReason { get; set; }
        [Newtonsoft.Json.JsonProperty("RefundScienario")]
        public object RefundScienario { get; set; }
        [Newtonsoft.Json.JsonProperty("RefundReason")]
        public object RefundReason { get; set; }
        [Newtonsoft.Json.JsonProperty("ReissueRequestNotes")]
        public object ReissueRequestNotes { get; set; }
        [Newtonsoft.Json.JsonProperty("BillsReissueRequestStatusID")]
        public object BillsReissueRequestStatusID { get; set; }
        [Newtonsoft.Json.JsonProperty("ReissueRequestStatus")]
        public string ReissueRequestStatus { get; set; }
        [Newtonsoft.Json.JsonProperty("ExceeptRequestNotes")]
        public object ExceeptRequestNotes { get; set; }
        [Newtonsoft.Json.JsonProperty("RefundStatus")]
        public string RefundStatus { get; set; }
        /// <summary>
        /// Holds refund amounts as float; see the precision note on BillAmount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RefundAmount")]
        public float? RefundAmount { get; set; }
        /// <summary>
        /// PaymentDays and RefundDays are plain counts with no unit or bound checked here. Null
        /// means the server sent none, which differs from zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PaymentDays")]
        public int? PaymentDays { get; set; }
        [Newtonsoft.Json.JsonProperty("RefundDays")]
        public int? RefundDays { get; set; }
        /// <summary>
        /// Not nullable. An absent key leaves DateTime.MinValue, which callers should treat as "no
        /// date" rather than a real deadline, and a JSON null makes deserialization of the whole
        /// object throw.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastPaymentDate")]
        public System.DateTime LastPaymentDate { get; set; }
        [Newtonsoft.Json.JsonProperty("LastRefundDate")]
        public System.DateTime? LastRefundDate { get; set; }
        /// <summary>
        /// A display name only. No program id sits beside it in this class, so it cannot be joined
        /// back to DesirePrograms.ProgramID from this object alone.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ProgramName")]
        public string ProgramName { get; set; }
    }
}
#pragma warning restore
