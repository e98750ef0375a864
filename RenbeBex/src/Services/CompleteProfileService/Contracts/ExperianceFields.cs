/*
 * Maps an ID and field-name pair to and from JSON.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
    public class ExperianceFields
    {
        /// <summary>
        /// ID is a plain int, so a JSON null is skipped and it stays 0.
        /// </summary>
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("FieldName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FieldName { get; set; }
    }
}
