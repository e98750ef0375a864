/*
 * Carries one registration-cancellation record in JSON: a registration and user id, a reason, the
 * refund choice as a lookup object, and a status code with its display name. Null members are
 * omitted when written, so a request can send only the fields it sets.
 */
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class StudentRegisteration_Cancelation
    {

        [JsonProperty("RegisterationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegisterationID { get; set; }

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("Reason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }

        /// <summary>
        /// Serialized as a nested LookupValue object, not a bare id.
        /// </summary>
        [JsonProperty("RefundScienario", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue RefundScienario { get; set; }

        [JsonProperty("StatusCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }

        [JsonProperty("StatusCodeName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCodeName { get; set; }
    }
}
