using Newtonsoft.Json;

namespace RenbeBex.Services.CommonLookups
{
    /// <summary>An item of the portal's common lookups, with its Arabic and English names.</summary>
    public class LookUp
    {
        /// <summary>
        /// ID is a non-nullable int, so a missing or null value leaves it at 0.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("ArabicName", NullValueHandling = NullValueHandling.Ignore)]
        public string ArabicName { get; set; }

        [JsonProperty("EnglishName", NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishName { get; set; }
    }
}
