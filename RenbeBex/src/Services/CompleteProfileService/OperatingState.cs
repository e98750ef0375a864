/*
 * Describes an operating state by a nullable ID, a Name and free-form Details. Null members are
 * dropped from serialized JSON, so a partial object writes only the fields that are set.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class OperatingState
    {
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
