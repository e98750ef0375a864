using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.Mawhoob.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeBex.Services.Mawhoob.Contracts
{
	#region Mawhoob
	/// <summary>
	/// This class is for Mawhoob and Ibda system When the process have Exam, this class will be used. This entity have the basic information for Exams
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.27.0 (Newtonsoft.Json v11.0.0.0)")]
	public class EducationInformation : Models.NotifyPropertyChange
	{
		#region Fields

		private readonly General.LookupService _lookupService = new General.LookupService();
		private LookupValue _area;
		private LookupValue _departmentOffice;
		private LookupValue _educationalGrade;
		private bool _isCityEnabled;
		private LookupValue _school;
		private LookupValue _schoolCity;
		private LookupValue _selectedClass;
		#endregion Fields

		#region 020801

		/// <summary>
		/// Student School. <br />
		/// </summary>
		[Newtonsoft.Json.JsonProperty("SchoolId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? SchoolId { get; set; }

		/// <summary>
		/// Used to keep tracking with the last version. <br />
		/// </summary>
		[Newtonsoft.Json.JsonProperty("EducationLogId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public long? EducationLogId { get; set; }

		/// <summary>
		/// Student School Name if it is not in the system. <br />
		/// </summary>
		[Newtonsoft.Json.JsonProperty("SchoolName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SchoolName { get; set; }

		/// <summary>
		/// Student School. <br />
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public LookupValue School
		{
			get => _school;
			set => SetProperty(ref _school, value, nameof(School), () =>
				{
					if (value == null) return;
					SchoolName = _school.Name;
					SchoolId = _school.Id;
					SchoolCity = Schools.FirstOrDefault(x => x.ID == _school.Id)?.City;
					IsCityEnabled = SchoolCity == null || SchoolCity.Id == 0;
				});
		}

		[Newtonsoft.Json.JsonIgnore]
		public Func<Task<LookupListResultG>> LoadSchools => LoadSchoolsMethod;

		/// <summary>
		/// Student Educational Administration. <br />
		/// </summary>
		[Newtonsoft.Json.JsonProperty("DepartmentOffice", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue DepartmentOffice
		{
			get => _departmentOffice;
			set => SetProperty(ref _departmentOffice, value, nameof(DepartmentOffice), () =>
			{
				School = null;
			});
		}

		[Newtonsoft.Json.JsonIgnore]
		public Func<Task<LookupListResultG>> LoadEducationAdministrations
		{
			get
			{
				return async () =>
				{
					bool isMale = SharedStatuses.Ibda.IbdaUser?.Gender ?? true;
					if (Area is null)
					{
						await UserDialogs.Instance.NewAlertAsync("Please select the School's Administration Area first".Translate(), "Error".Translate(), "OK".Translate());
						return new LookupListResultG();
					}
					return await _lookupService.GetEducationalAdministrationByAreaId(Area.Id, isMale);
				};
			}
		}

		[Newtonsoft.Json.JsonProperty("Area", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue Area
		{
			get => _area;
			set => SetProperty(ref _area, value, nameof(Area), () =>
			{
				DepartmentOffice = null;
				SelectedClass = null;
				EducationalGrade = null;
				School = null;
				SchoolCity = null;
			});
		}

		[Newtonsoft.Json.JsonIgnore]
		public Func<Task<LookupListResultG>> LoadAreasFunction => _lookupService.GetAreas;

		[Newtonsoft.Json.JsonProperty("EducationalGrade", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue EducationalGrade
		{
			get => _educationalGrade;
			set => SetProperty(ref _educationalGrade, value);
		}

		[Newtonsoft.Json.JsonProperty("SchoolCity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookupValue SchoolCity
		{
			get => _schoolCity;
			set => SetProperty(ref _schoolCity, value);
		}

		/// <summary>
		/// Cities Container.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public Func<Task<LookupListResultG>> LoadCities
		{
			get
			{
				return async () =>
				{
					if (Area is null)
					{
						await UserDialogs.Instance.NewAlertAsync("Please select the School's Administration Area first".Translate(), "Error".Translate(), "OK".Translate());
						return new LookupListResultG();
					}

					return await _lookupService.GetCitiesForTaarrof(Area.Id);
				};
			}
		}

		[Newtonsoft.Json.JsonProperty("Class", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ExamClass Class { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		public bool IsCityEnabled
		{
			get => _isCityEnabled;
			set => SetProperty(ref _isCityEnabled, value);
		}
		[Newtonsoft.Json.JsonIgnore]
		public LookupValue SelectedClass
		{
			get => _selectedClass;
			set => SetProperty(ref _selectedClass, value, nameof(SelectedClass), () =>
			{
				if (_selectedClass != null)
				{
					if (_selectedClass.Id >= 1 && _selectedClass.Id <= 6)
						EducationalGrade = new LookupValue { Id = 1, Name = "Primary".Translate() };

					if (_selectedClass.Id >= 7 && _selectedClass.Id <= 9)
						EducationalGrade = new LookupValue { Id = 2, Name = "Intermediate".Translate() };

					if (_selectedClass.Id >= 10 && _selectedClass.Id <= 12)
						EducationalGrade = new LookupValue { Id = 3, Name = "Secondary".Translate() };
				}
			});
		}

		[Newtonsoft.Json.JsonIgnore]
		public List<School> Schools { get; private set; }

		/// <summary>
		/// Load Schools according to the Educational Administration, the Educational Grade and the user's gender
		/// </summary>
		private async Task<LookupListResultG> LoadSchoolsMethod()
		{
			SchoolsClient _schoolsClient = new SchoolsClient();
			if (DepartmentOffice is null)
			{
				await UserDialogs.Instance.NewAlertAsync("Please select the Educational Administration first".Translate(), "Error".Translate(), "OK".Translate());
				return new LookupListResultG();
			}
			if (SelectedClass is null)
			{
				await UserDialogs.Instance.NewAlertAsync("Please select the Class first".Translate(), "Error".Translate(), "OK".Translate());
				return new LookupListResultG();
			}

			var schoolResult = await _schoolsClient.GetSchoolsAsync(-1, DepartmentOffice.Id, -1, SharedStatuses.Ibda.IbdaUser.Gender ? 1 : 2, EducationalGrade.Id.ToString());

			Schools = schoolResult.ResultObject;

			if (schoolResult.ResultObject != null)
			{
				var data = schoolResult.ResultObject.Select(x => new LookupValue { Id = x.ID, Name = x.SchoolName }).ToList();
				return new LookupListResultG
				{
					ResultObject = data
				};
			}

			return null;
		}

		#endregion 020801
	}

	#endregion Mawhoob

	/// <summary>
	/// The exam
	/// </summary>
	public class Exam
	{
		#region Mawhoob

		/// <summary>
		/// Is Registered in The LMS Mawhoob. <br />
		/// </summary>
		public bool IsLMSRegistered { get; set; }

		/// <summary>
		/// Amount. <br />
		/// </summary>
		public decimal Amount { get; set; }

		/// <summary>
		/// Is Auto Registered in Mawhoob. <br />
		/// </summary>
		[Newtonsoft.Json.JsonProperty("examRegisterationStatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? ExamRegisterationStatus { get; set; }

		/// <summary>
		/// Mawhoob exam Registration ID 20900100. <br />
		/// </summary>
		public long? ExamRegistertionID { get; set; }

		/// <summary>
		/// Is Registered in The LMS Mawhoob. <br />
		/// </summary>
		[Newtonsoft.Json.JsonProperty("isRegistered", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsRegistered { get; set; }

		[Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Id { get; set; }

		/// <summary>
		/// The name or the title of the exam.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Title", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Title { get; set; }

		/// <summary>
		/// Additional details .
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Details", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Details { get; set; }

		/// <summary>
		/// The Exam Date 20800101.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ExamDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? ExamDate { get; set; }

		/// <summary>
		/// The exam category like contest.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Category", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Services.CommonContracts.LookupValue Category { get; set; }

		/// <summary>
		/// The year of the exam or the group of exams.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ExamYear", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Services.CommonContracts.LookupValue ExamYear { get; set; }

		/// <summary>
		/// What type of service that the exam provide.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Service", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Services.CommonContracts.LookupValue Service { get; set; }

		/// <summary>
		/// The minimum age target for this exam Expr3.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("MinAge", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? MinAge { get; set; }

		/// <summary>
		/// The maximum age target for this exam Expr4.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("MaxAge", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? MaxAge { get; set; }

		/// <summary>
		/// The users capacity Expr5.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Capacity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Capacity { get; set; }

		/// <summary>
		/// Is the Mother required to Approve on Extractions ? Expr6.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("RequireMotherIdApproval", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? RequireMotherIdApproval { get; set; }

		[Newtonsoft.Json.JsonProperty("CurrentRegistertionCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? CurrentRegistertionCount { get; set; }

		/// <summary>
		/// This parameter define the Gender (1: Male, 0: Female, otherwise Both) Expr13.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Gender", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Gender { get; set; }

		/// <summary>
		/// The LMS Exam ID Expr32.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("LMSExamId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? LMSExamId { get; set; }

		/// <summary>
		/// The exam URL, this will be mandatory if LMSExamID is not provided..
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ExamUrl", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ExamUrl { get; set; }

		/// <summary>
		/// Starting of the registration process.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("StartRegistertionDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? StartRegistertionDate { get; set; }

		/// <summary>
		/// Ending of the registration process.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("EndRegistertionDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? EndRegistertionDate { get; set; }

		[Newtonsoft.Json.JsonProperty("ExamClasses", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<ExamClass> ExamClasses { get; set; }

		public System.Collections.Generic.ICollection<Services.CommonContracts.LookupValue> Classes => ExamClasses.Select(x => new Services.CommonContracts.LookupValue { Id = x.Id, Name = x.Name }).ToList();

		/// <summary>
		/// The User Verification Methods. Gets the string values seperated by Comma
		/// </summary>
		[Newtonsoft.Json.JsonProperty("VerificationTypes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<Services.CommonContracts.LookupValue> VerificationTypes { get; set; }

		/// <summary>
		/// The Prerequisites Exams.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PrerequistsExams", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<PreExams> PrerequistsExams { get; set; }

		/// <summary>
		/// The Exams That cannot be proceeded when proceeding this exam.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ConflictedExams", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<Exam> ConflictedExams { get; set; }

		/// <summary>
		/// A status that can be used in any operation to check if this value is canceled or acceptable or in-review.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Status", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Services.CommonContracts.LookupValue Status { get; set; }

		/// <summary>
		/// Start Time of the Exam.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("StartTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StartTime { get; set; }

		/// <summary>
		/// EndTime Time of the Exam.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("EndTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EndTime { get; set; }

		/// <summary>
		/// A users file for exam allowance.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ExamUsersFileUrl", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ExamUsersFileUrl { get; set; }

		/// <summary>
		/// An indicator if this value has been deleted.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("IsDeleted", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsDeleted { get; set; }

		/// <summary>
		/// An indicator if this value this value is still being used in the systems.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("IsUsedInSystems", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsUsedInSystems { get; set; }

		/// <summary>
		/// Created on timestamp.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("CreatedOn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? CreatedOn { get; set; }

		/// <summary>
		/// Modified on timestamp.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ModifiedOn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? ModifiedOn { get; set; }

		/// <summary>
		/// the class IDs seperated by Comma.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TargetClassesIds", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TargetClassesIds { get; set; }

		/// <summary>
		/// The name of the classes seperated by comma.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TargetClassesString", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TargetClassesString { get; set; }

		/// <summary>
		/// saved Ids of conflicted Exams.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ConflictedExamsIds", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ConflictedExamsIds { get; set; }

		/// <summary>
		/// The saved User Verification Methods. Gets the string values seperated by Comma.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TargetVerificationIds", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TargetVerificationIds { get; set; }

		/// <summary>
		/// The saved PrerequistsExams as string.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PrerequistsExamsString", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PrerequistsExamsString { get; set; }

		/// <summary>
		/// The Bills Session id used to view finance info about the user payment.
		/// </summary>
		public long BillsSessionID { get; set; }

		/// <summary>
		/// The Bills Account where user BIlls.
		/// </summary>
		public string BillingAccount { get; set; }

		/// <summary>
		/// Check if the user has an invoice ID for finance.
		/// </summary>
		public bool HasInvoice { get; set; }

		public string StudentCode { get; set; }

		public int BillsStatusID { get; set; }

		public string BillsStatusName { get; set; }
		public string BillsStatusNameEnglish { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		public string AgeString => $"{MinAge} - {MaxAge}";

		[Newtonsoft.Json.JsonIgnore]
		public string GenderString
		{
			get
			{
				if (Gender == 1)
					return "Males".Translate();
				else if (Gender == 0)
					return "Females".Translate();
				else
					return "Males and Females".Translate();
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public int RemainingSeats => ((Capacity - CurrentRegistertionCount) ?? 0) < 0 ? 0 : ((Capacity - CurrentRegistertionCount) ?? 0);

		[Newtonsoft.Json.JsonIgnore]
		public string ExamTime => StartTime + " - " + EndTime;
		/// <summary>The card colours of the exam's registration status (set by the exams list).</summary>
		[Newtonsoft.Json.JsonIgnore]
		public Xamarin.Forms.Color ExamColor { get; set; } = Xamarin.Forms.Color.White;
		[Newtonsoft.Json.JsonIgnore]
		public Xamarin.Forms.Color ExamTextColor { get; set; } = Xamarin.Forms.Color.Black;

		[Newtonsoft.Json.JsonIgnore]
		public string PrerequistsExamsStringDisplay
		{
			get
			{
				if (string.IsNullOrEmpty(PrerequistsExamsString)) return "لا يوجد";
				return PrerequistsExamsString;
			}
		}

		public string EndRegistertionDateMessage
		{
			get
			{
				if (!EndRegistertionDate.HasValue)
				{
					return string.Empty;
				}
				return string.Format("Last Registartion Day {0}".Translate(), EndRegistertionDate.Value.ToString("dd/MM/yyyy"));
			}
		}

		#endregion Mawhoob
	}

	public class ExamClass : Services.CommonContracts.LookupValue
	{
		[Newtonsoft.Json.JsonProperty("LMSClassID", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? LMSClassID { get; set; }
	}
}
