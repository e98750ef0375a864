/*
 * Describes one university entry, giving lookup IDs for its city, country and university type
 * alongside their display names, mapped to JSON by Json.NET.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Universities
    {
        /// <summary>
        /// ID is a plain int, so it is always written and stays 0 when the JSON lacks it or holds
        /// null. The nullable LK_ IDs below are instead omitted when unset.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("LK_CityID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_CityID { get; set; }

        [JsonProperty("CityName", NullValueHandling = NullValueHandling.Ignore)]
        public string CityName { get; set; }

        [JsonProperty("LK_CountryID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_CountryID { get; set; }

        [JsonProperty("CountryName", NullValueHandling = NullValueHandling.Ignore)]
        public string CountryName { get; set; }

        [JsonProperty("LK_UniversityTypeID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityTypeID { get; set; }

        [JsonProperty("UniversityTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityTypeName { get; set; }
    }
}
