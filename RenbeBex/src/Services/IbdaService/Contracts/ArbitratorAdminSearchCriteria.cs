/*
 * Search filter for arbitrator admin lookups in which every numeric and boolean criterion is
 * nullable, so each one can be left without a value.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ArbitratorAdminSearchCriteria
    {
		public int? projectID { get; set; }
		public string projectCode { get; set; }
		public string projectName { get; set; }
		public string projectTypeCode { get; set; }
		public int? educationalAdministrationID { get; set; }
		public int? projectStatusID { get; set; }
		public int? arbitrator1StatusID { get; set; }
		public int? arbitrator2StatusID { get; set; }
		public int? assignStatus { get; set; }
		public int? genderID { get; set; }
		/// <summary>
		/// The sent date is held as a string, so its format is whatever the caller puts in.
		/// </summary>
		public string projectSentDate { get; set; }
		public int? projectDomainID { get; set; }
		public int? educationRegionArbitratorAdminID { get; set; }
		/// <summary>
		/// IsSaudi and the flags after it are bool?, giving three states: true, false and unset.
		/// </summary>
		public bool? IsSaudi { get; set; }
		public bool? ProjectIdea { get; set; }
		public bool? HasExperience { get; set; }
		public bool? IsComplementary { get; set; }
		public int? educationRegionArbitrators1ID { get; set; }
		public int? educationRegionArbitrators2ID { get; set; }
		public string projectWritingLanguage { get; set; }
	}
}
