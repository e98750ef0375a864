/*
 * Extends the participation request with fields read back for editing. School, Class, City and
 * EducationalAdministration are computed, each read building a new LookupValue from a stored name
 * and id.
 */
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;

namespace RenbeBex.Services.IbdaService.Contracts
{
	public class IbdaParticipationEdit : IbdaParticipationRequest
    {

		public int School_Eduction_Grade_ID { get; set; }
		public int RegistrationId { get; set; }
		public string UserPersonId { get; set; }
		public int AreaId { get; set; }
		public int EducationRegionsId { get; set; }
		/// <summary>
		/// Changes made to the returned object are lost on the next read; set EducationRegionsName
		/// or EducationRegionsId instead.
		/// </summary>
		public LookupValue EducationalAdministration => new LookupValue { Name = EducationRegionsName, Id = EducationRegionsId };
		public string UserFullName { get; set; }
		public object UserEmailAddress { get; set; }
		public string SchoolName { get; set; }
		/// <summary>
		/// The id comes from the inherited SchoolId, so the pair follows the base request.
		/// </summary>
		public LookupValue School => new LookupValue{Name = SchoolName, Id = SchoolId};

		public object SchoolTypeName { get; set; }
		public string ClassName { get; set; }
		public LookupValue Class => new LookupValue { Name = ClassName, Id = ClassId };
		public string ProjectTypeName { get; set; }
		/// <summary>
		/// Set independently; nothing keeps it matched to the inherited GurdianKinshipTypeId.
		/// </summary>
		public LookupValue GurdianKinshipType { get; set; }
		public string EducationRegionsName { get; set; }
		public string AreaName { get; set; }

		public string CityName { get; set; }
		public LookupValue City => new LookupValue { Name = CityName, Id = CityId };


	}
}
