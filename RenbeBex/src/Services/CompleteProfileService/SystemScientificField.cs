/*
 * A scientific-field entry with a name, an English name, a link to a RassedSystem and audit
 * fields. Every member is nullable or a reference, so each key is optional and nulls are left out
 * on output.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class SystemScientificField
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        /// <summary>
        /// EnglishName is separate from Name and is never filled from it, so neither serves as a
        /// fallback for the other here.
        /// </summary>
        [JsonProperty("EnglishName", NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishName { get; set; }
        /// <summary>
        /// This property hides the System namespace inside the class, so any added code there must
        /// use global::System to reach it.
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
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
