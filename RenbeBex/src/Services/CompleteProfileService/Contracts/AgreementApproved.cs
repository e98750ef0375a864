/*
 * Carries one agreement-approval flag as JSON; an absent or null key leaves it false.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
  public class AgreementApproved
    {
        [JsonProperty("IsAgreementApproved", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsAgreementApproved { get; set; }
    }
}
