/*
 * Four-field criterion result whose JsonProperty Order values fix the serialized sequence:
 * CriteriaID, Degree, CriteriaNotes, then IsRequired, which is text here.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class CriteriaResults
    {
		[Newtonsoft.Json.JsonProperty(Order = 1)]
		public int CriteriaID { get; set; }
		[Newtonsoft.Json.JsonProperty(Order = 2)]
		public int? Degree { get; set; }
		[Newtonsoft.Json.JsonProperty(Order = 3)]
		public string CriteriaNotes { get; set; }
		[Newtonsoft.Json.JsonProperty(Order = 4)]
		public string IsRequired { get; set; }
	}
}
