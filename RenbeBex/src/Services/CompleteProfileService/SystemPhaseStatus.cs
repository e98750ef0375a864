/*
 * Links a Status to one SystemPhase and carries its own ID, name, details and audit fields, all
 * optional in the JSON and left out when null.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class SystemPhaseStatus
    {
        /// <summary>
        /// Despite the plural name this is a single SystemPhase, so the JSON must supply an object
        /// for this key, not an array.
        /// </summary>
        [JsonProperty("SystemPhases", NullValueHandling = NullValueHandling.Ignore)]

        public SystemPhase SystemPhases { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Created { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
