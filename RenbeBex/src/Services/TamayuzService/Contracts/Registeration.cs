using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.Services.General;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;

namespace RenbeBex.Services.TamayuzService.Contracts
{

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
	public class Registeration : RenbeBex.Models.NotifyPropertyChange
	{
		private bool _isReadOnly;

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set { SetProperty(ref _isReadOnly, value); }
		}
		readonly RenbeBex.Services.LookupService.LookupClient _lookupClient = new RenbeBex.Services.LookupService.LookupClient();
		readonly RenbeBex.Services.General.LookupService _lookupService;

		public Registeration()
		{
			_lookupService = new RenbeBex.Services.General.LookupService();
		}

		[Newtonsoft.Json.JsonProperty("ID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int ID { get; set; }
		string _biologyScore;
		string _chemistryScore;
		LookupValue _city;
		string _emailAddress;
		string _englishScore;
		string _essayURL;
		string _gradePercentageOf10TH;
		string _gradePercentageOf9TH;
		string _gradeSchoolTranscriptOf10THURL;
		string _gradeSchoolTranscriptOf9THURL;
		string _gurdianEmailAddress;
		string _gurdianMobileNumber;
		string _iELTScoreReportURL;
		string _iELTSScore;
		string _inventionsOrScientificResearch;
		string _iTScore;
		string _major;
		string _mathScore;

		string _mobile;
		string _nationalInternationalContestsAndAward;
		string _otherCity;
		string _otherSchoolName;
		string _physicsScore;
		string _resumeURL;
		string _sATScore;

		string _sATScoreReportURL;

		LookupValue _schoolArea;
		LookupValue _schoolClass;
		LookupValue _schoolEducationalLevel;
		LookupValue _schoolEducationalRegion;
		string _schoolEnglishName;
		LookupValue _schoolName;
		LookupValue _academicTracks;
		LookupValue _schoolType;
		string _skypeID;
		string _GurdianName;
		int? _AcademicTrackID;
		string _TOEICScore;
		string _DUOLINGOScore;
		bool? _IsSaudiMother;
		bool? _IsRelatedTheFollowingcategories;
		string _TOEICScoreReportURL;
		string _DUOLINGOScoreReportURL;
		string _studentIdentityURL;
		string _tOEFLScore;
		string _tOEFLScoreReportURL;
		string _university;
		string _voluntaryWork;

		[Newtonsoft.Json.JsonProperty("EmailAddress", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EmailAddress
		{
			get { return _emailAddress; }
			set { SetProperty(ref _emailAddress, value); }
		}

		[Newtonsoft.Json.JsonProperty("Mobile", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Mobile
		{
			get { return _mobile; }
			set { SetProperty(ref _mobile, value); }
		}

		[Newtonsoft.Json.JsonProperty("PassportNo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PassportNo { get; set; }

		[Newtonsoft.Json.JsonProperty("PassportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PassportURL { get; set; }


		[Newtonsoft.Json.JsonProperty("GurdianMobileNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GurdianMobileNumber
		{
			get { return _gurdianMobileNumber; }
			set { SetProperty(ref _gurdianMobileNumber, value); }
		}

		[Newtonsoft.Json.JsonProperty("GurdianEmailAddress", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GurdianEmailAddress
		{
			get { return _gurdianEmailAddress; }
			set { SetProperty(ref _gurdianEmailAddress, value); }
		}

		[Newtonsoft.Json.JsonProperty("User", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public SystemUser User { get; set; }

		[Newtonsoft.Json.JsonProperty("EducationalLogId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public long? EducationalLogId { get; set; }

		[Newtonsoft.Json.JsonProperty("SchoolArea", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolArea
		{
			get { return _schoolArea; }
			set { SetProperty(ref _schoolArea, value); }
		}

		[Newtonsoft.Json.JsonProperty("SchoolEducationalRegion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolEducationalRegion
		{
			get { return _schoolEducationalRegion; }
			set { SetProperty(ref _schoolEducationalRegion, value); }
		}

		[Newtonsoft.Json.JsonProperty("SchoolEducationalLevel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolEducationalLevel
		{
			get { return _schoolEducationalLevel; }
			set { SetProperty(ref _schoolEducationalLevel, value); }
		}

		[Newtonsoft.Json.JsonProperty("SchoolName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolName
		{
			get { return _schoolName; }
			set { SetProperty(ref _schoolName, value); }
		}

		public LookupValue AcademicTracks
		{
			get { return _academicTracks; }
			set { SetProperty(ref _academicTracks, value); }
		}

		[Newtonsoft.Json.JsonProperty("SchoolClass", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolClass
		{
			get { return _schoolClass; }
			set { SetProperty(ref _schoolClass, value); }
		}

		[Newtonsoft.Json.JsonProperty("Country", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue Country { get; set; }

		[Newtonsoft.Json.JsonProperty("City", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue City
		{
			get { return _city; }
			set { SetProperty(ref _city, value); }
		}

		[Newtonsoft.Json.JsonProperty("OtherCity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string OtherCity
		{
			get { return _otherCity; }
			set { SetProperty(ref _otherCity, value); }
		}

		[Newtonsoft.Json.JsonProperty("OtherSchoolName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string OtherSchoolName
		{
			get { return _otherSchoolName; }
			set { SetProperty(ref _otherSchoolName, value); }
		}

		[Newtonsoft.Json.JsonProperty("SchoolEnglishName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SchoolEnglishName
		{
			get { return _schoolEnglishName; }
			set { SetProperty(ref _schoolEnglishName, value); }
		}

		[Newtonsoft.Json.JsonProperty("Major", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Major
		{
			get { return _major; }
			set { SetProperty(ref _major, value); }
		}

		[Newtonsoft.Json.JsonProperty("University", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string University
		{
			get { return _university; }
			set { SetProperty(ref _university, value); }
		}

		[Newtonsoft.Json.JsonProperty("VoluntaryWork", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string VoluntaryWork
		{
			get { return _voluntaryWork; }
			set { SetProperty(ref _voluntaryWork, value); }
		}

		[Newtonsoft.Json.JsonProperty("InventionsOrScientificResearch", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string InventionsOrScientificResearch
		{
			get { return _inventionsOrScientificResearch; }
			set { SetProperty(ref _inventionsOrScientificResearch, value); }
		}

		[Newtonsoft.Json.JsonProperty("NationalInternationalContestsAndAward", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string NationalInternationalContestsAndAward
		{
			get { return _nationalInternationalContestsAndAward; }
			set { SetProperty(ref _nationalInternationalContestsAndAward, value); }
		}

		public string SATScore
		{
			get { return _sATScore; }
			set { SetProperty(ref _sATScore, value); SATRequired = !string.IsNullOrEmpty(_sATScore); }
		}
		public string TOEFLScore
		{
			get { return _tOEFLScore; }
			set { SetProperty(ref _tOEFLScore, value); TOEFLRequired = !string.IsNullOrEmpty(_tOEFLScore); }
		}

		public string IELTSScore
		{
			get { return _iELTSScore; }
			set { SetProperty(ref _iELTSScore, value); IELTSRequired = !string.IsNullOrEmpty(_iELTSScore); }
		}

		[Newtonsoft.Json.JsonProperty("GradePercentageOf9TH", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GradePercentageOf9TH
		{
			get { return _gradePercentageOf9TH; }
			set { SetProperty(ref _gradePercentageOf9TH, value); }
		}

		[Newtonsoft.Json.JsonProperty("GradePercentageOf10TH", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GradePercentageOf10TH
		{
			get { return _gradePercentageOf10TH; }
			set { SetProperty(ref _gradePercentageOf10TH, value); }
		}

		[Newtonsoft.Json.JsonProperty("MathScore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MathScore
		{
			get { return _mathScore; }
			set { SetProperty(ref _mathScore, value); }
		}

		[Newtonsoft.Json.JsonProperty("PhysicsScore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PhysicsScore
		{
			get { return _physicsScore; }
			set { SetProperty(ref _physicsScore, value); }
		}

		[Newtonsoft.Json.JsonProperty("BiologyScore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string BiologyScore
		{
			get { return _biologyScore; }
			set { SetProperty(ref _biologyScore, value); }
		}

		[Newtonsoft.Json.JsonProperty("ChemistryScore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ChemistryScore
		{
			get { return _chemistryScore; }
			set { SetProperty(ref _chemistryScore, value); }
		}

		[Newtonsoft.Json.JsonProperty("ITScore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ITScore
		{
			get { return _iTScore; }
			set { SetProperty(ref _iTScore, value); }
		}

		[Newtonsoft.Json.JsonProperty("EnglishScore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EnglishScore
		{
			get { return _englishScore; }
			set { SetProperty(ref _englishScore, value); }
		}

		[Newtonsoft.Json.JsonProperty("StudentIdentityURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StudentIdentityURL
		{
			get { return _studentIdentityURL; }
			set { SetProperty(ref _studentIdentityURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("GradeSchoolTranscriptOf9THURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GradeSchoolTranscriptOf9THURL
		{
			get { return _gradeSchoolTranscriptOf9THURL; }
			set { SetProperty(ref _gradeSchoolTranscriptOf9THURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("GradeSchoolTranscriptOf10THURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GradeSchoolTranscriptOf10THURL
		{
			get { return _gradeSchoolTranscriptOf10THURL; }
			set { SetProperty(ref _gradeSchoolTranscriptOf10THURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("TOEFLScoreReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TOEFLScoreReportURL
		{
			get { return _tOEFLScoreReportURL; }
			set { SetProperty(ref _tOEFLScoreReportURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("SATScoreReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SATScoreReportURL
		{
			get { return _sATScoreReportURL; }
			set { SetProperty(ref _sATScoreReportURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("IELTScoreReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string IELTScoreReportURL
		{
			get { return _iELTScoreReportURL; }
			set { SetProperty(ref _iELTScoreReportURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("EssayURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EssayURL
		{
			get { return _essayURL; }
			set { SetProperty(ref _essayURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("ResumeURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ResumeURL
		{
			get { return _resumeURL; }
			set { SetProperty(ref _resumeURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("RequirementESignature", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RequirementESignature { get; set; }


		[Newtonsoft.Json.JsonProperty("SystemPeriodID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SystemPeriodID { get; set; }

		public int SystemPeriodIdAsInt { get { if (!string.IsNullOrEmpty(SystemPeriodID)) return int.Parse(SystemPeriodID); else return 0; } }


		[Newtonsoft.Json.JsonProperty("IBanID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string IBanID { get; set; }

		[Newtonsoft.Json.JsonProperty("MMCATDegree", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? MMCATDegree { get; set; }

		[Newtonsoft.Json.JsonProperty("IsEvvalixStudent", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsEvvalixStudent { get; set; }

		[Newtonsoft.Json.JsonProperty("RegisterationStatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue RegisterationStatus { get; set; }

		[Newtonsoft.Json.JsonProperty("AccountStatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue AccountStatus { get; set; }

		[Newtonsoft.Json.JsonProperty("ScheduledInterview", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ScheduledInterview { get; set; }

		[Newtonsoft.Json.JsonProperty("UserAttachmentList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public List<UserAttachment> UserAttachmentList { get; set; }

		public List<LookupValue> ExceptionalCategories { get; set; }

		[Newtonsoft.Json.JsonProperty("IsSelected", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsSelected { get; set; }

		[Newtonsoft.Json.JsonProperty("ConsultantRejectReason", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ConsultantRejectReason { get; set; }

		[Newtonsoft.Json.JsonProperty("EmployeeRejectReason", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EmployeeRejectReason { get; set; }

		[Newtonsoft.Json.JsonProperty("SkypeID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SkypeID
		{
			get { return _skypeID; }
			set { SetProperty(ref _skypeID, value); }
		}

		[Newtonsoft.Json.JsonProperty("GurdianName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GurdianName
		{
			get { return _GurdianName; }
			set { SetProperty(ref _GurdianName, value); }
		}

		[Newtonsoft.Json.JsonProperty("AcademicTrackID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? AcademicTrackID
		{
			get { return _AcademicTrackID; }
			set { SetProperty(ref _AcademicTrackID, value); }
		}

		public string TOEICScore
		{
			get { return _TOEICScore; }
			set { SetProperty(ref _TOEICScore, value); TOEICRequired = !string.IsNullOrEmpty(_TOEICScore); }
		}

		public string DUOLINGOScore
		{
			get { return _DUOLINGOScore; }
			set { SetProperty(ref _DUOLINGOScore, value); DUOLINGORequired = !string.IsNullOrEmpty(_DUOLINGOScore); }
		}

		[Newtonsoft.Json.JsonProperty("IsSaudiMother", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsSaudiMother
		{
			get { return _IsSaudiMother; }
			set { SetProperty(ref _IsSaudiMother, value); }
		}

		[Newtonsoft.Json.JsonProperty("IsRelatedTheFollowingcategories", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsRelatedTheFollowingcategories
		{
			get { return _IsRelatedTheFollowingcategories; }
			set { Device.BeginInvokeOnMainThread(() => MessagingCenter.Send(Application.Current, "TamayozUpdateYesNo", this)); SetProperty(ref _IsRelatedTheFollowingcategories, value); }
		}


		[Newtonsoft.Json.JsonProperty("TOEICScoreReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TOEICScoreReportURL
		{
			get { return _TOEICScoreReportURL; }
			set { SetProperty(ref _TOEICScoreReportURL, value); }
		}

		[Newtonsoft.Json.JsonProperty("DUOLINGOScoreReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DUOLINGOScoreReportURL
		{
			get { return _DUOLINGOScoreReportURL; }
			set { SetProperty(ref _DUOLINGOScoreReportURL, value); }
		}

		[Newtonsoft.Json.JsonIgnoreAttribute]
		public Func<System.Threading.Tasks.Task<LookupListResultG>> LoadAcademicTracks
		{
			get
			{
				return async () =>
				{
					return LookupListResultG.ConvertList(await _lookupClient.GetAcademicTracksAsync());
				};
			}
		}


		[System.Runtime.Serialization.OnSerialized()]
		internal void OnSerializedMethod(System.Runtime.Serialization.StreamingContext context)
		{
			if (City == null)
				City = new LookupValue { Id = -1 };

			SchoolClass = new LookupValue { Id = 11, Name = RenbeBex.MarkupExtension.TranslateExtension.Translate("Grade 11") };
			SchoolEducationalLevel = new LookupValue { Id = 3, Name = RenbeBex.MarkupExtension.TranslateExtension.Translate("Secondary") };
		}

		[System.Runtime.Serialization.OnDeserialized]
		internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
		{
			NullIfZero(ref _sATScore);
			NullIfZero(ref _tOEFLScore);
			NullIfZero(ref _iELTSScore);
			NullIfZero(ref _TOEICScore);
			NullIfZero(ref _DUOLINGOScore);
			NullIfZero(ref _biologyScore);
			NullIfZero(ref _mathScore);
			NullIfZero(ref _physicsScore);
			NullIfZero(ref _chemistryScore);
			NullIfZero(ref _englishScore);
			NullIfZero(ref _iTScore);
			NullIfZero(ref _gradePercentageOf10TH);
			NullIfZero(ref _gradePercentageOf9TH);
			SchoolClass = new LookupValue { Id = 11, Name = RenbeBex.MarkupExtension.TranslateExtension.Translate("Grade 11") };
			SchoolEducationalLevel = new LookupValue { Id = 3, Name = RenbeBex.MarkupExtension.TranslateExtension.Translate("Secondary") };
		}

		public void AddAllAttachments()
		{
			if (City == null)
				City = new LookupValue { Id = -1 };

			UserAttachmentList = new List<UserAttachment>();
			if (StudentIdentityURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "StudentIdentity", AttachmentTypeCode = "AFT02", AttachmentURL = StudentIdentityURL, StatusCode = "AST01" });
			if (GradeSchoolTranscriptOf9THURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "GradeSchoolTranscriptOf9TH", AttachmentTypeCode = "AFT03", AttachmentURL = GradeSchoolTranscriptOf9THURL, StatusCode = "AST01" });

			if (GradeSchoolTranscriptOf10THURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "GradeSchoolTranscriptOf10TH", AttachmentTypeCode = "AFT04", AttachmentURL = GradeSchoolTranscriptOf10THURL, StatusCode = "AST01" });

			if (SATScoreReportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "SATScoreReport", AttachmentTypeCode = "AFT06", AttachmentURL = SATScoreReportURL, StatusCode = "AST01" });

			if (TOEFLScoreReportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "TOEFLScoreReport", AttachmentTypeCode = "AFT05", AttachmentURL = TOEFLScoreReportURL, StatusCode = "AST01" });

			if (IELTScoreReportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "IELTSScoreReport", AttachmentTypeCode = "AFT07", AttachmentURL = IELTScoreReportURL, StatusCode = "AST01" });

			if (DUOLINGOScoreReportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "DUOLINGOScoreReport", AttachmentTypeCode = "AFT11", AttachmentURL = DUOLINGOScoreReportURL, StatusCode = "AST01" });

			if (TOEICScoreReportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "TOEICScoreReport", AttachmentTypeCode = "AFT10", AttachmentURL = TOEICScoreReportURL, StatusCode = "AST01" });

			if (EssayURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "Essay", AttachmentTypeCode = "AFT08", AttachmentURL = EssayURL, StatusCode = "AST01" });

			if (ResumeURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "Resume", AttachmentTypeCode = "AFT09", AttachmentURL = ResumeURL, StatusCode = "AST01" });


			if (OtherExamScoreReportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "OtherExamScoreReport", AttachmentTypeCode = "AFT12", AttachmentURL = OtherExamScoreReportURL, StatusCode = "AST01" });

			if (PassportURL != null)
				UserAttachmentList.Add(new UserAttachment { Name = "AFT01", AttachmentTypeCode = "AFT01", AttachmentURL = PassportURL, StatusCode = "AST01" });
		}

		public void ResetAttachedComments()
		{
			if (RegisterationStatus.Id == (int)RegisterationStatusType.Registered)
				foreach (var item in  UserAttachmentList)
				{
					item.AttachmentRejectReason = string.Empty;
					item.IsRejected = false;
				}
		}

		bool _SATRequired;
		bool _TOEFLRequired;
		bool _IELTSRequired;
		bool _otherExamRequired;
		bool _TOEICRequired;
		bool _DUOLINGORequired;
		public bool SATRequired
		{
			get { return _SATRequired; }
			set { SetProperty(ref _SATRequired, value); }
		}

		public bool TOEFLRequired
		{
			get { return _TOEFLRequired; }
			set { SetProperty(ref _TOEFLRequired, value); }
		}

		public bool IELTSRequired
		{
			get { return _IELTSRequired; }
			set { SetProperty(ref _IELTSRequired, value); }
		}

		public bool OtherExamRequired
		{
			get { return _otherExamRequired; }
			set { SetProperty(ref _otherExamRequired, value); }
		}

		public bool TOEICRequired
		{
			get { return _TOEICRequired; }
			set { SetProperty(ref _TOEICRequired, value); }
		}

		public bool DUOLINGORequired
		{
			get { return _DUOLINGORequired; }
			set { SetProperty(ref _DUOLINGORequired, value); }
		}

		decimal? _otherExamScore;
		public decimal? OtherExamScore
		{
			get { return _otherExamScore; }
			set { SetProperty(ref _otherExamScore, value); }
		}
		string _otherExamName;
		public string OtherExamName
		{
			get { return _otherExamName; }
			set { SetProperty(ref _otherExamName, value); OtherExamRequired = !string.IsNullOrEmpty(_otherExamName); }
		}
		string _otherExamScoreReportURL;
		public string OtherExamScoreReportURL
		{
			get { return _otherExamScoreReportURL; }
			set { SetProperty(ref _otherExamScoreReportURL, value); }
		}

		bool? _isFamiliesRegisteredInSocialSecurity;
		bool? _isRelatedToCharities;
		bool? _isSonsOfMartyrs;
		bool? _isHavingLegalStatusAsInsolvencyInstrument;
		bool _hasInvoice;

		public bool? IsSonsOfMartyrs
		{
			get { return _isSonsOfMartyrs; }
			set { SetProperty(ref _isSonsOfMartyrs, value); }
		}

		public bool? IsScholarshipOrSponsorshipStudent { get; set; }

		[Newtonsoft.Json.JsonProperty("MobileNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MobileNumber { get; set; }

		[Newtonsoft.Json.JsonProperty("SchoolType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolType { get; set; }


		[Newtonsoft.Json.JsonProperty("GradeOf9THType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue GradeOf9THType { get; set; }

		[Newtonsoft.Json.JsonProperty("GradeGPAOf9TH", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? GradeGPAOf9TH { get; set; }

		[Newtonsoft.Json.JsonProperty("GradeSymbolOf9TH", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue GradeSymbolOf9TH { get; set; }

		[Newtonsoft.Json.JsonProperty("GradeOf10THType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue GradeOf10THType { get; set; }

		[Newtonsoft.Json.JsonProperty("GradeGPAOf10TH", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? GradeGPAOf10TH { get; set; }

		[Newtonsoft.Json.JsonProperty("GradeSymbolOf10TH", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue GradeSymbolOf10TH { get; set; }

		[Newtonsoft.Json.JsonProperty("IsSupportedByTakafulCharityFoundation", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsSupportedByTakafulCharityFoundation { get; set; }

		[Newtonsoft.Json.JsonProperty("FamiliesRegisteredInSocialSecurityReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string FamiliesRegisteredInSocialSecurityReportURL { get; set; }

		[Newtonsoft.Json.JsonProperty("RelatedToCharitiesReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RelatedToCharitiesReportURL { get; set; }

		[Newtonsoft.Json.JsonProperty("SonsOfMartyrsReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SonsOfMartyrsReportURL { get; set; }

		[Newtonsoft.Json.JsonProperty("HavingLegalStatusAsInsolvencyInstrumentReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string HavingLegalStatusAsInsolvencyInstrumentReportURL { get; set; }

		[Newtonsoft.Json.JsonProperty("SupportedByTakafulCharityFoundationReportURL", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SupportedByTakafulCharityFoundationReportURL { get; set; }


		[Newtonsoft.Json.JsonProperty("IsFamiliesRegisteredInSocialSecurity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsFamiliesRegisteredInSocialSecurity
		{
			get { return _isFamiliesRegisteredInSocialSecurity; }
			set { SetProperty(ref _isFamiliesRegisteredInSocialSecurity, value); }
		}

		[Newtonsoft.Json.JsonProperty("IsRelatedToCharities", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsRelatedToCharities
		{
			get { return _isRelatedToCharities; }
			set { SetProperty(ref _isRelatedToCharities, value); }
		}

		[Newtonsoft.Json.JsonProperty("IsHavingLegalStatusAsInsolvencyInstrument", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsHavingLegalStatusAsInsolvencyInstrument
		{
			get { return _isHavingLegalStatusAsInsolvencyInstrument; }
			set { SetProperty(ref _isHavingLegalStatusAsInsolvencyInstrument, value); }
		}



		public long BillsSessionID { get; set; }


		public string BillingAccount { get; set; }

		public bool HasInvoice
		{
			get
			{
				return _hasInvoice;
			}
			set
			{
				SetProperty(ref _hasInvoice, value);
			}
		}
		public bool IsFinallyAccepted
		{
			get
			{
				return RegisterationStatus != null && RegisterationStatus.Id == (int)RegisterationStatusType.AcceptedFinialy;
			}

		}
		public int BillsStatusID { get; set; }
		public string BillsStatusName { get; set; }
		public string BillsStatusNameEnglish { get; set; }

		internal static void NullIfZero(ref string score)
		{
			double result;
			if (double.TryParse(score, out result) && result == 0)
				score = null;
		}
	}
}
