/*
 * A named tag item with a logo address and audit fields, used as an element of Status.Tags. Dates
 * are nullable, the By fields are nested User objects, and all of them are omitted from output
 * when null.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class StatusTag
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        /// <summary>
        /// LogoURL is kept as given; this class does not check that it is a valid address.
        /// </summary>
        [JsonProperty("LogoURL", NullValueHandling = NullValueHandling.Ignore)]
        public string LogoURL { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Created { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
