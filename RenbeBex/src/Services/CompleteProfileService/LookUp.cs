/*
 * Maps a lookup entry with an ID and both an Arabic and an English name to and from JSON using
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class LookUp
    {
        /// <summary>
        /// ID is a plain int, so it is always written, including 0. A JSON null is skipped on read
        /// and leaves ID at 0.
        /// </summary>
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "ArabicName", NullValueHandling = NullValueHandling.Ignore)]
        public string ArabicName { get; set; }

        [JsonProperty(PropertyName = "EnglishName", NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishName { get; set; }
    }
}
