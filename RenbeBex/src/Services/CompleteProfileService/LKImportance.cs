/*
 * Pairs a nullable integer ID with a Name. Newtonsoft.Json leaves either one out of the output
 * when it is null and does not assign JSON nulls.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class LKImportance
    {
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
