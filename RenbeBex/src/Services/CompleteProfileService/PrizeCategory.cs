/*
 * Describes a prize category by a nullable ID, a logo URL, a name and details. Any member left
 * null is omitted when the object is serialized to JSON.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class PrizeCategory
    {
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        /// <summary>
        /// LogoURL is stored as plain text. Nothing here checks its format.
        /// </summary>
        [JsonProperty(PropertyName = "LogoURL", NullValueHandling = NullValueHandling.Ignore)]
        public string LogoURL { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
