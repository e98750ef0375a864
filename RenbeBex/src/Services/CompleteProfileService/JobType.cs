/*
 * Carries a nullable ID and Name for a job type. Both keys are left out of serialized JSON
 * whenever their value is null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class JobType
    {
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
