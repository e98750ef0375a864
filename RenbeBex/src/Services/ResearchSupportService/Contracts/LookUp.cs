/*
 * Pairs a nullable id with a text value for one lookup entry, as used for status, request type and
 * required information type. Either member is omitted from the JSON when null.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class LookUp
    {
        [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }

        [JsonProperty("Value", NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }
    }
}
