/*
 * Participation request body in which two properties take other JSON names: SchoolId is written as
 * SchoolID and PhoneNumber as HomePhoneNumber.
 */
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;

namespace RenbeBex.Services.IbdaService.Contracts
{
	public class IbdaParticipationRequest
    {
		public long UserId { get; set; }

		[JsonProperty("SchoolID")]
		public int SchoolId { get; set; }
		public int ClassId { get; set; }
		public string MobileNumber { get; set; }

		[JsonProperty("HomePhoneNumber")]
		public string PhoneNumber { get; set; }
		/// <summary>
		/// Getter-only constant, so every request carries the same ProjectType value.
		/// </summary>
		public string ProjectType => "TPT01";
		public int CityId { get; set; }
		public string GurdianName { get; set; }
		public int GurdianKinshipTypeId { get; set; }
		
		public string GurdianMobileNumber { get; set; }
		public string GurdianEmailAddress { get; set; }
	}
}
