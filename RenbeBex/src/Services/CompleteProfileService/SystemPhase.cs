/*
 * A named phase record that points to a RassedSystem through its System property, with audit
 * fields. It is the middle link in the chain Status → SystemPhaseStatus → SystemPhase →
 * RassedSystem.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class SystemPhase
    {
        /// <summary>
        /// Inside this class the property named System hides the System namespace. Code added here
        /// must write global::System to reach types through that namespace name.
        /// </summary>
        [JsonProperty("System", NullValueHandling = NullValueHandling.Ignore)]

        public RassedSystem System { get; set; }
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
