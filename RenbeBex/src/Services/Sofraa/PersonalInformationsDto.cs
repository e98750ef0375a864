using System;
using RenbeBex.Models;
using Newtonsoft.Json;

namespace RenbeBex.Services.Sofraa
{
#pragma warning disable // Disable all warnings

/// <summary>
    /// PersonalInformation
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class PersonalInformationsDto : NotifyPropertyChange
{
        private bool? _HasPassport;
        private string _Region;
        private string _PassportNumber;
        private string _PassportExpiryDate;
        private int? _HasHealthProblems;
        private string _HealthProblemsDetails;
        private int? _DesireId;
        private int? _CreatedBy;
        private int? _SystemPeriodId;
        private bool? _HasScientificResearchBefore;
        private string _ScientificResearchBeforeDetails;
        private string _CountryPreferParticipate;
        private bool _HasParticipatedOutsideSA;
        private string _DescribeYourself;
        private string _YourselfAfterTenYears;
        private bool? _HasIELTSBefore;
        private string _IELTSDetails;
        private bool? _HasSATBefore;
        private string _SATDetails;
        private bool? _HasTOEICBefore;
        private string _HasTOEICBeforeDetail;
        private bool _HasTOEFLBefore;
        private string _TOEFLDetails;
        private string _EvvalixMeasure;
        private string _EvvalixStep;
        private string _SchoolmasterMobile;
        private int? _RankInFamily;
        private string _FutureSpecialty;
        private bool? _HasInternationalProgramsBefore;
        private string _InternationalProgramsBeforeName;
        private string _InternationalProgramsBeforePrize;
        private int? _InternationalProgramsBeforeYear;
        private bool? _HasParticipatedGiftedPrograms;
        private string _ParticipatedGiftedProgramsDetails;
        private bool? _HasCertificatesfromPreviousParticipates;
        private string _CertificatesfromPreviousParticipatesDetails;
        private bool? _HasInterestInSceientificResearch;
        private string _PassportEnglishName;
        private bool? _CanProvideCompanion;
        private string _IELTSAttachmentUrl;
        private string _SATAttachmentUrl;
        private string _TOEICAttachmentUrl;
        private string _TOEFLAttachmentUrl;

        [JsonProperty("HasPassport", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasPassport { get => _HasPassport; set => SetProperty(ref _HasPassport, value); }

        [JsonProperty("Region", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Region { get => _Region; set => SetProperty(ref _Region, value); }

        [JsonProperty("PassportNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportNumber { get => _PassportNumber; set => SetProperty(ref _PassportNumber, value); }

        [JsonProperty("PassportExpiryDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportExpiryDate { get => _PassportExpiryDate; set => SetProperty(ref _PassportExpiryDate, value); }

        [JsonProperty("HasHealthProblems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HasHealthProblems { get => _HasHealthProblems; set => SetProperty(ref _HasHealthProblems, value); }

        [JsonProperty("HealthProblemsDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HealthProblemsDetails { get => _HealthProblemsDetails; set => SetProperty(ref _HealthProblemsDetails, value); }

        [JsonProperty("DesireId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DesireId { get => _DesireId; set => SetProperty(ref _DesireId, value); }

        [JsonProperty("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CreatedBy { get => _CreatedBy; set => SetProperty(ref _CreatedBy, value); }

        [JsonProperty("SystemPeriodId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodId { get => _SystemPeriodId; set => SetProperty(ref _SystemPeriodId, value); }

        [JsonProperty("HasScientificResearchBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasScientificResearchBefore { get => _HasScientificResearchBefore; set => SetProperty(ref _HasScientificResearchBefore, value); }

        [JsonProperty("ScientificResearchBeforeDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ScientificResearchBeforeDetails { get => _ScientificResearchBeforeDetails; set => SetProperty(ref _ScientificResearchBeforeDetails, value); }

        [JsonProperty("CountryPreferParticipate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CountryPreferParticipate { get => _CountryPreferParticipate; set => SetProperty(ref _CountryPreferParticipate, value); }

        [JsonProperty("HasParticipatedOutsideSA", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasParticipatedOutsideSA { get => _HasParticipatedOutsideSA; set => SetProperty(ref _HasParticipatedOutsideSA, value); }

        [JsonProperty("DescribeYourself", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DescribeYourself { get => _DescribeYourself; set => SetProperty(ref _DescribeYourself, value); }

        [JsonProperty("YourselfAfterTenYears", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string YourselfAfterTenYears { get => _YourselfAfterTenYears; set => SetProperty(ref _YourselfAfterTenYears, value); }

        [JsonProperty("HasIELTSBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasIELTSBefore { get => _HasIELTSBefore; set => SetProperty(ref _HasIELTSBefore, value); }

        [JsonProperty("IELTSDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IELTSDetails { get => _IELTSDetails; set => SetProperty(ref _IELTSDetails, value); }

        [JsonProperty("HasSATBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasSATBefore { get => _HasSATBefore; set => SetProperty(ref _HasSATBefore, value); }

        [JsonProperty("SATDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SATDetails { get => _SATDetails; set => SetProperty(ref _SATDetails, value); }

        [JsonProperty("HasTOEICBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasTOEICBefore { get => _HasTOEICBefore; set => SetProperty(ref _HasTOEICBefore, value); }

        [JsonProperty("HasTOEICBeforeDetail", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HasTOEICBeforeDetail { get => _HasTOEICBeforeDetail; set => SetProperty(ref _HasTOEICBeforeDetail, value); }

        [JsonProperty("HasTOEFLBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasTOEFLBefore { get => _HasTOEFLBefore; set => SetProperty(ref _HasTOEFLBefore, value); }

        [JsonProperty("TOEFLDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TOEFLDetails { get => _TOEFLDetails; set => SetProperty(ref _TOEFLDetails, value); }

        [JsonProperty("EvvalixMeasure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EvvalixMeasure { get => _EvvalixMeasure; set => SetProperty(ref _EvvalixMeasure, value); }

        [JsonProperty("EvvalixStep", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EvvalixStep { get => _EvvalixStep; set => SetProperty(ref _EvvalixStep, value); }

        [JsonProperty("SchoolmasterMobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolmasterMobile { get => _SchoolmasterMobile; set => SetProperty(ref _SchoolmasterMobile, value); }

        [JsonProperty("RankInFamily", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RankInFamily { get => _RankInFamily; set => SetProperty(ref _RankInFamily, value); }

        [JsonProperty("FutureSpecialty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FutureSpecialty { get => _FutureSpecialty; set => SetProperty(ref _FutureSpecialty, value); }

        [JsonProperty("HasInternationalProgramsBefore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasInternationalProgramsBefore { get => _HasInternationalProgramsBefore; set => SetProperty(ref _HasInternationalProgramsBefore, value); }

        [JsonProperty("InternationalProgramsBeforeName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InternationalProgramsBeforeName { get => _InternationalProgramsBeforeName; set => SetProperty(ref _InternationalProgramsBeforeName, value); }

        [JsonProperty("InternationalProgramsBeforePrize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InternationalProgramsBeforePrize { get => _InternationalProgramsBeforePrize; set => SetProperty(ref _InternationalProgramsBeforePrize, value); }

        [JsonProperty("InternationalProgramsBeforeYear", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? InternationalProgramsBeforeYear { get => _InternationalProgramsBeforeYear; set => SetProperty(ref _InternationalProgramsBeforeYear, value); }

        [JsonProperty("HasParticipatedGiftedPrograms", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasParticipatedGiftedPrograms { get => _HasParticipatedGiftedPrograms; set => SetProperty(ref _HasParticipatedGiftedPrograms, value); }

        [JsonProperty("ParticipatedGiftedProgramsDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipatedGiftedProgramsDetails { get => _ParticipatedGiftedProgramsDetails; set => SetProperty(ref _ParticipatedGiftedProgramsDetails, value); }

        [JsonProperty("HasCertificatesfromPreviousParticipates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasCertificatesfromPreviousParticipates { get => _HasCertificatesfromPreviousParticipates; set => SetProperty(ref _HasCertificatesfromPreviousParticipates, value); }

        [JsonProperty("CertificatesfromPreviousParticipatesDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CertificatesfromPreviousParticipatesDetails { get => _CertificatesfromPreviousParticipatesDetails; set => SetProperty(ref _CertificatesfromPreviousParticipatesDetails, value); }
        [JsonProperty("HasInterestInSceientificResearch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasInterestInSceientificResearch { get => _HasInterestInSceientificResearch; set => SetProperty(ref _HasInterestInSceientificResearch, value); }
        [JsonProperty("PassportEnglishName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportEnglishName { get => _PassportEnglishName; set => SetProperty(ref _PassportEnglishName, value); }
        [JsonProperty("CanProvideCompanion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanProvideCompanion { get => _CanProvideCompanion; set => SetProperty(ref _CanProvideCompanion, value); }

        public  string IELTSAttachmentUrl { get => _IELTSAttachmentUrl; set => SetProperty(ref _IELTSAttachmentUrl, value); }

        public string SATAttachmentUrl { get => _SATAttachmentUrl; set => SetProperty(ref _SATAttachmentUrl, value); }

        public string TOEICAttachmentUrl { get => _TOEICAttachmentUrl; set => SetProperty(ref _TOEICAttachmentUrl, value); }

        public string TOEFLAttachmentUrl { get => _TOEFLAttachmentUrl; set => SetProperty(ref _TOEFLAttachmentUrl, value); }

        public int RegistrationStatusID { get; set; }
        public int RegistrationID { get; set; }
        public DateTime? PassportExpiryAsDateTime { get; set; }
    }

    public class FutureDomainDto{
    [JsonProperty("ID")]
    public int ID { get; set; }

    [JsonProperty("DomainName")]
    public string DomainName { get; set; }

    [JsonProperty("Deleted")]
    public bool Deleted { get; set; }

    [JsonProperty("Created")]
    public DateTime Created { get; set; }

    [JsonProperty("Modified")]
    public DateTime Modified { get; set; }

}

/// <summary>
    /// Registration
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Registration
    {
        [JsonProperty("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("PassportEnglishName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportEnglishName { get; set; }

        [JsonProperty("EducationalLogID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? EducationalLogID { get; set; }

        [JsonProperty("SystemPeriodID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("RassedTransactionID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RassedTransactionID { get; set; }

        [JsonProperty("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }

        [JsonProperty("UserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public InternationalProgramsService.Contracts.UserBase UserId { get; set; }

        [JsonProperty("Area", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp Area { get; set; }

        [JsonProperty("City", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp City { get; set; }

        [JsonProperty("GurdianEducationalLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp GurdianEducationalLevel { get; set; }

        [JsonProperty("GurdianRelationshipType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp GurdianRelationshipType { get; set; }

        [JsonProperty("SchoolArea", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp SchoolArea { get; set; }

        [JsonProperty("SchoolEducationalRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp SchoolEducationalRegion { get; set; }

        [JsonProperty("SchoolName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp SchoolName { get; set; }

        [JsonProperty("SchoolType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp SchoolType { get; set; }

        [JsonProperty("SchoolClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp SchoolClass { get; set; }

        [JsonProperty("Address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }

        [JsonProperty("HomeTel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HomeTel { get; set; }

        [JsonProperty("MailBox", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MailBox { get; set; }

        [JsonProperty("ZipCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ZipCode { get; set; }

        [JsonProperty("GurdianCareer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianCareer { get; set; }

        [JsonProperty("GurdianEmail", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianEmail { get; set; }

        [JsonProperty("GurdianMobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianMobile { get; set; }

        [JsonProperty("GurdianName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GurdianName { get; set; }

        [JsonProperty("SchoolPhone", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolPhone { get; set; }

        [JsonProperty("FutureDomain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp FutureDomain { get; set; }

        [JsonProperty("HowDidYouKnow", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp HowDidYouKnow { get; set; }

        [JsonProperty("SchoolLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CommonLookups.LookUp SchoolLevel { get; set; }
    }

#pragma warning restore
}
