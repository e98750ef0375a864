namespace RenbeBex.Services.InternationalProgramsService.Contracts {
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Models;
    using RenbeBex.MarkupExtension;
    using Xamarin.Forms.Internals;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DesireStudentInformation : NotifyPropertyChange
    {
        private bool _conditionsAccepted;

        public bool ConditionsAccepted
        {
            get => _conditionsAccepted;
            set => SetProperty(ref _conditionsAccepted, value);
        }

        
        string _participatedOutsideSaBeforeDetails = "";
        [JsonProperty("ParticipatedOutsideSABeforeDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipatedOutsideSABeforeDetails
        {
            get => _participatedOutsideSaBeforeDetails;
            set => SetProperty(ref _participatedOutsideSaBeforeDetails, value);
        }
        
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("DesireID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DesireID { get; set; }

        private bool _hasPassport;
        [JsonProperty("HasPassport", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasPassport
        {
            get { return _hasPassport; }
            set{ SetProperty(ref _hasPassport, value); }
        }

        private string _passportEnglishName;
        [JsonProperty("PassportEnglishName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportEnglishName
        {
            get { return _passportEnglishName; }
            set{ SetProperty(ref _passportEnglishName, value); }
        }

        private string _passportNumber;
        [JsonProperty("PassportNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportNumber
        {
            get { return _passportNumber; }
            set{ SetProperty(ref _passportNumber, value); }
        }

        [JsonProperty("PassportExpiryDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PassportExpiryDate { get; set; }

        private DateTime _passportExpiryDateValue;
        [JsonIgnore]
        public DateTime PassportExpiryDateValue
        {
            get => _passportExpiryDateValue;
            set => SetProperty(ref _passportExpiryDateValue, value, nameof(PassportExpiryDateValue), () =>
            {
                PassportExpiryDate = value.ToShortDateString();
            });
        }

        private string _guardianMobile;
        [JsonProperty("GuardianMobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianMobile
        {
            get { return _guardianMobile; }
            set{ SetProperty(ref _guardianMobile, value); }
        }

        private string _guardianName;
        [JsonProperty("GuardianName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianName
        {
            get { return _guardianName; }
            set{ SetProperty(ref _guardianName, value); }
        }

        private string _guardianCareer;
        [JsonProperty("GuardianCareer", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianCareer
        {
            get { return _guardianCareer; }
            set{ SetProperty(ref _guardianCareer, value); }
        }

        private LookupValue _guardianKindershipType;
        [JsonProperty("GuardianKindershipType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue GuardianKindershipType
        {
            get { return _guardianKindershipType; }
            set{ SetProperty(ref _guardianKindershipType, value); }
        }

        private bool _hasInterestInScientificResearch;
        [JsonProperty("HasInterestInScientificResearch", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasInterestInScientificResearch
        {
            get { return _hasInterestInScientificResearch; }
            set{ SetProperty(ref _hasInterestInScientificResearch, value); }
        }

        private string _guardianEmail;
        [JsonProperty("GuardianEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianEmail
        {
            get { return _guardianEmail; }
            set{ SetProperty(ref _guardianEmail, value); }
        }

        private string _schoolmasterName;
        [JsonProperty("SchoolmasterName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolmasterName
        {
            get { return _schoolmasterName; }
            set{ SetProperty(ref _schoolmasterName, value); }
        }

        private string _schoolmasterMobile;
        [JsonProperty("SchoolmasterMobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolmasterMobile
        {
            get { return _schoolmasterMobile; }
            set{ SetProperty(ref _schoolmasterMobile, value); }
        }

        private string _schoolmasterEmail;
        [JsonProperty("SchoolmasterEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolmasterEmail
        {
            get { return _schoolmasterEmail; }
            set{ SetProperty(ref _schoolmasterEmail, value); }
        }

        private string _rankInFamily;
        [JsonProperty("RankInFamily", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RankInFamily
        {
            get { return _rankInFamily; }
            set{ SetProperty(ref _rankInFamily, value); }
        }

        private bool _hasHealthProblems;
        [JsonProperty("HasHealthProblems", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasHealthProblems
        {
            get { return _hasHealthProblems; }
            set{ SetProperty(ref _hasHealthProblems, value); }
        }

        private string _healthProblemsDetails;
        [JsonProperty("HealthProblemsDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HealthProblemsDetails
        {
            get { return _healthProblemsDetails; }
            set{ SetProperty(ref _healthProblemsDetails, value); }
        }

        private string _bestThreeCourseMaterials;
        [JsonProperty("BestThreeCourseMaterials", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BestThreeCourseMaterials
        {
            get { return _bestThreeCourseMaterials; }
            set{ SetProperty(ref _bestThreeCourseMaterials, value); }
        }

        private bool _hasParticipatedGiftedPrograms;
        [JsonProperty("HasParticipatedGiftedPrograms", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasParticipatedGiftedPrograms
        {
            get { return _hasParticipatedGiftedPrograms; }
            set{ SetProperty(ref _hasParticipatedGiftedPrograms, value); }
        }

        private string _participatedGiftedProgramsDetails;
        [JsonProperty("ParticipatedGiftedProgramsDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipatedGiftedProgramsDetails
        {
            get { return _participatedGiftedProgramsDetails; }
            set{ SetProperty(ref _participatedGiftedProgramsDetails, value); }
        }

        private bool _hasCertificatesfromPreviousParticipates;
        [JsonProperty("HasCertificatesfromPreviousParticipates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasCertificatesfromPreviousParticipates
        {
            get { return _hasCertificatesfromPreviousParticipates; }
            set{ SetProperty(ref _hasCertificatesfromPreviousParticipates, value); }
        }

        private string _certificatesfromPreviousParticipatesDetails;
        [JsonProperty("CertificatesfromPreviousParticipatesDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CertificatesfromPreviousParticipatesDetails
        {
            get { return _certificatesfromPreviousParticipatesDetails; }
            set{ SetProperty(ref _certificatesfromPreviousParticipatesDetails, value); }
        }

        private bool _hasScientificResearchBefore;
        [JsonProperty("HasScientificResearchBefore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasScientificResearchBefore
        {
            get { return _hasScientificResearchBefore; }
            set{ SetProperty(ref _hasScientificResearchBefore, value); }
        }

        private string _scientificResearchBeforeDetails;
        [JsonProperty("ScientificResearchBeforeDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ScientificResearchBeforeDetails
        {
            get { return _scientificResearchBeforeDetails; }
            set{ SetProperty(ref _scientificResearchBeforeDetails, value); }
        }

        private bool _hasParticipatedOutsideSABefore;
        [JsonProperty("HasParticipatedOutsideSABefore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasParticipatedOutsideSABefore
        {
            get { return _hasParticipatedOutsideSABefore; }
            set{ SetProperty(ref _hasParticipatedOutsideSABefore, value); }
        }

        [JsonProperty("CountryPreferParticipate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CountryPreferParticipate { get; set; }

        
        [JsonProperty("CountryPreferParticipateName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CountryPreferParticipateName { get; set; }

        [JsonIgnore]
        public List<LookupValue> Countries { get; set; } = new List<LookupValue>
        {
            new LookupValue { Name = TranslateExtension.Translate("USA"), Id = 1 , Value= "CPP01" },
            new LookupValue { Name = TranslateExtension.Translate("Britain"), Id = 2 , Value= "CPP02" },
            new LookupValue { Name = TranslateExtension.Translate("Ireland"), Id = 3 , Value= "CPP03" },
            new LookupValue { Name = TranslateExtension.Translate("Canada"), Id = 4 , Value= "CPP04" },
        };

        private string _describeYourself;
        [JsonProperty("DescribeYourself", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DescribeYourself
        {
            get { return _describeYourself; }
            set{ SetProperty(ref _describeYourself, value); }
        }

        private string _threeAttributesDescribedByYourFriends;
        [JsonProperty("ThreeAttributesDescribedByYourFriends", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ThreeAttributesDescribedByYourFriends
        {
            get { return _threeAttributesDescribedByYourFriends; }
            set{ SetProperty(ref _threeAttributesDescribedByYourFriends, value); }
        }

        private string _futureSpecialty;
        [JsonProperty("FutureSpecialty", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FutureSpecialty
        {
            get { return _futureSpecialty; }
            set{ SetProperty(ref _futureSpecialty, value); }
        }

        private string _yourselfAfterTenYears;
        [JsonProperty("YourselfAfterTenYears", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string YourselfAfterTenYears
        {
            get { return _yourselfAfterTenYears; }
            set{ SetProperty(ref _yourselfAfterTenYears, value); }
        }

        private string _userArabicFullName;
        [JsonProperty("UserArabicFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserArabicFullName
        {
            get { return _userArabicFullName; }
            set{ SetProperty(ref _userArabicFullName, value); }
        }

        private string _userEmailAddress;
        [JsonProperty("UserEmailAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserEmailAddress
        {
            get { return _userEmailAddress; }
            set{ SetProperty(ref _userEmailAddress, value); }
        }

        [JsonProperty("UserCellularPhoneNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserCellularPhoneNumber { get; set; }

        [JsonProperty("EducationalClassName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EducationalClassName { get; set; }

        [JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? Modified { get; set; }

        private bool _hasInternationalProgramsBefore;
        [JsonProperty("HasInternationalProgramsBefore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasInternationalProgramsBefore
        {
            get { return _hasInternationalProgramsBefore; }
            set{ SetProperty(ref _hasInternationalProgramsBefore, value); }
        }

        private string _internationalProgramsDetails;
        [JsonProperty("InternationalProgramsDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InternationalProgramsDetails
        {
            get { return _internationalProgramsDetails; }
            set{ SetProperty(ref _internationalProgramsDetails, value); }
        }

        private bool _hasSATBefore;
        [JsonProperty("HasSATBefore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasSATBefore
        {
            get { return _hasSATBefore; }
            set{ SetProperty(ref _hasSATBefore, value); }
        }

        private string _sATDetails;
        [JsonProperty("SATDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SATDetails
        {
            get { return _sATDetails; }
            set{ SetProperty(ref _sATDetails, value); }
        }

        private bool _hasTOEFLBefore;
        [JsonProperty("HasTOEFLBefore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasTOEFLBefore
        {
            get { return _hasTOEFLBefore; }
            set{ SetProperty(ref _hasTOEFLBefore, value); }
        }

        private string _tOEFLDetails;
        [JsonProperty("TOEFLDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TOEFLDetails
        {
            get { return _tOEFLDetails; }
            set{ SetProperty(ref _tOEFLDetails, value); }
        }

        private bool _hasIELTSBefore;
        [JsonProperty("HasIELTSBefore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool HasIELTSBefore
        {
            get { return _hasIELTSBefore; }
            set{ SetProperty(ref _hasIELTSBefore, value); }
        }

        private string _iELTSDetails;
        [JsonProperty("IELTSDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IELTSDetails
        {
            get { return _iELTSDetails; }
            set{ SetProperty(ref _iELTSDetails, value); }
        }

        public void AfterGet()
        {
            DateTime.TryParse(PassportExpiryDate, out _passportExpiryDateValue);

            CountryPreferParticipate?.Split(',', ';')
                                     .ForEach(name =>
                                     {
                                         var country = Countries.FirstOrDefault(x => name != null && x.Value == name);
                                         if(country != null)
                        country .IsSelected = true;
                                     });

            if (SchoolmasterMobile == "0")
                SchoolmasterMobile = null;
            if (RankInFamily == "0")
                RankInFamily = null;

        }

        public void BeforeSend()
        {
            var selectedCountries = Countries.Where(x => x.IsSelected).ToArray();

            CountryPreferParticipateName = selectedCountries.Any() ? selectedCountries.Select(x => x.Value).Aggregate((x, y) => x + ";" + y) : "";

            CountryPreferParticipate = CountryPreferParticipateName;

        }



    }
}
