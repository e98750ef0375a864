using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace RenbeBex.Services.IbdaService
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v11.0.0.0)")]
	public class VolunteerArbitratorReportSearchDTO
	{
		[Newtonsoft.Json.JsonProperty("NationalId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string NationalId { get; set; }

		[Newtonsoft.Json.JsonProperty("FullName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string FullName { get; set; }

		[Newtonsoft.Json.JsonProperty("NationalityId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? NationalityId { get; set; }

		[Newtonsoft.Json.JsonProperty("CityId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? CityId { get; set; }

		[Newtonsoft.Json.JsonProperty("EmailAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EmailAddress { get; set; }

		[Newtonsoft.Json.JsonProperty("Mobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Mobile { get; set; }

		[Newtonsoft.Json.JsonProperty("EducationDegree", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EducationDegree { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v11.0.0.0)")]
	public class VolunteerArbitrator : ViewModelBase
	{
		private bool? _HasRegisteredFamilyMember;
		private bool? _IsCurrentlySupervisor;
		private bool? _HasPreviousArbitrationExperience;
		private bool? _HasSupervisionExperience;
		private bool? _HasIbdaArbitrationExperience;

		[Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Id { get; set; }
		[Newtonsoft.Json.JsonProperty("ArbitratorPersonalInformation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ONSCUser ArbitratorPersonalInformation { get; set; }

		[Newtonsoft.Json.JsonProperty("EducationalDegree", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EducationalDegree { get; set; }

		[Newtonsoft.Json.JsonProperty("DegreeInstitute", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DegreeInstitute { get; set; }

		[Newtonsoft.Json.JsonProperty("MainMajor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MainMajor { get; set; }

		[Newtonsoft.Json.JsonProperty("SpecializedMajor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SpecializedMajor { get; set; }

		[Newtonsoft.Json.JsonProperty("DegreeYear", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? DegreeYear { get; set; }

		[Newtonsoft.Json.JsonProperty("ArbitratorDomain1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookUp ArbitratorDomain1 { get; set; }

		[Newtonsoft.Json.JsonProperty("ArbitratorDomain2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookUp ArbitratorDomain2 { get; set; }

		[Newtonsoft.Json.JsonProperty("ArbitratorDomain3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookUp ArbitratorDomain3 { get; set; }

		[Newtonsoft.Json.JsonProperty("WorkingPlace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string WorkingPlace { get; set; }

		[Newtonsoft.Json.JsonProperty("JobTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string JobTitle { get; set; }

		[Newtonsoft.Json.JsonProperty("HasPreviousArbitrationExperience", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? HasPreviousArbitrationExperience { get => _HasPreviousArbitrationExperience; set => SetProperty(ref _HasPreviousArbitrationExperience, value); }

		[Newtonsoft.Json.JsonProperty("PreviousArbitrationExperience", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PreviousArbitrationExperience { get; set; }

		[Newtonsoft.Json.JsonProperty("HasSupervisionExperience", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? HasSupervisionExperience { get => _HasSupervisionExperience; set => SetProperty(ref _HasSupervisionExperience, value); }

		[Newtonsoft.Json.JsonProperty("PreviousSupervisionExperience", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PreviousSupervisionExperience { get; set; }

		[Newtonsoft.Json.JsonProperty("HasIbdaArbitrationExperience", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? HasIbdaArbitrationExperience { get => _HasIbdaArbitrationExperience; set => SetProperty(ref _HasIbdaArbitrationExperience, value); }

		[Newtonsoft.Json.JsonProperty("IbdaArbitrationYear", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? IbdaArbitrationYear { get; set; }

		[Newtonsoft.Json.JsonProperty("IsCurrentlySupervisor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsCurrentlySupervisor { get => _IsCurrentlySupervisor; set => SetProperty(ref _IsCurrentlySupervisor, value); }

		[Newtonsoft.Json.JsonProperty("CurrentlySupervisedStudentName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CurrentlySupervisedStudentName { get; set; }

		public bool? HasRegisteredFamilyMember { get => _HasRegisteredFamilyMember; set => SetProperty(ref _HasRegisteredFamilyMember, value); }

		[Newtonsoft.Json.JsonProperty("RegisteredFamilyMemberName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RegisteredFamilyMemberName { get; set; }

		[Newtonsoft.Json.JsonProperty("CV", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CV { get; set; }

		[Newtonsoft.Json.JsonProperty("CreatedOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset? CreatedOn { get; set; }

		[Newtonsoft.Json.JsonProperty("ModifiedOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset? ModifiedOn { get; set; }

		[Newtonsoft.Json.JsonProperty("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ONSCUser CreatedBy { get; set; }

		[Newtonsoft.Json.JsonProperty("ModifiedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ONSCUser ModifiedBy { get; set; }

		[Newtonsoft.Json.JsonProperty("EducationRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookUp EducationRegion { get; set; }

		[Newtonsoft.Json.JsonProperty("EmployerType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EmployerType { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.3.11.0 (Newtonsoft.Json v11.0.0.0)")]
	public class ONSCUser
	{
		[Newtonsoft.Json.JsonProperty("UserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public long? UserId { get; set; }

		[Newtonsoft.Json.JsonProperty("Fullname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Fullname { get; set; }

		[Newtonsoft.Json.JsonProperty("Email", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Email { get; set; }

		[Newtonsoft.Json.JsonProperty("Mobile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Mobile { get; set; }

		[Newtonsoft.Json.JsonProperty("Nationality", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookUp Nationality { get; set; }

		[Newtonsoft.Json.JsonProperty("City", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public LookUp City { get; set; }

		[Newtonsoft.Json.JsonProperty("NationalId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string NationalId { get; set; }

		[Newtonsoft.Json.JsonProperty("Gender", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? Gender { get; set; }
	}

	public class APIResult
	{
		[Newtonsoft.Json.JsonProperty("ResultCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ResultCode { get; set; }

		[Newtonsoft.Json.JsonProperty("ResultMessage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ResultMessage { get; set; }

		[Newtonsoft.Json.JsonProperty("MoreDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MoreDetails { get; set; }

		[Newtonsoft.Json.JsonProperty("ValidatonDictionary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.IDictionary<string, string> ValidatonDictionary { get; set; }

		[Newtonsoft.Json.JsonProperty("ResultObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object ResultObject { get; set; }
	}

}
