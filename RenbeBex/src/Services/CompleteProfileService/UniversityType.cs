/*
 * Lookup item pairing an ID with a name for a university type, read from and written to JSON by
 * Json.NET.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UniversityType
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
