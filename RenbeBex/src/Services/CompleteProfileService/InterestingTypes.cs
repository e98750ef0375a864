/*
 * Maps a JSON object with a nullable ID and Name. A null value is left out when written, and a
 * JSON null is not assigned on read.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class InterestingTypes
    {
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
