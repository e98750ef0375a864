/*
 * Holds one example entry (text plus a URL) attached to an excellence; UserExcellencesInfo holds a
 * collection of these, and UserExcellencesID is an int? of the same type as that class's ID.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserExcellencesExamples
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("Example", NullValueHandling = NullValueHandling.Ignore)]
        public string Example { get; set; }

        [JsonProperty("URL", NullValueHandling = NullValueHandling.Ignore)]
        public string URL { get; set; }

        [JsonProperty("UserExcellencesID", NullValueHandling = NullValueHandling.Ignore)]
        public int? UserExcellencesID { get; set; }
    }
}
