/*
 * Lookup item pairing an ID with a name for a university study type, mapped to JSON by Json.NET
 * with nulls omitted.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UniversityStudyType
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
