/*
 * Maps one system period phase from JSON, with current, enabled and update flags, start and end
 * values, and audit fields. Every member is nullable and tagged to skip nulls, so unset members
 * are omitted on write. StartDate and EndDate stay raw strings and are never parsed here, while
 * Created and Modified are parsed into DateTime?. Any date handling for the start and end must
 * therefore parse those strings itself.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class Phase
    {
        [JsonProperty("SystemPeriodID", NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        /// <summary>
        /// Null here means the key was absent or null, which differs from false.
        /// </summary>
        [JsonProperty("IsCurrent", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrent { get; set; }

        /// <summary>
        /// Kept as text exactly as received, so no date format is enforced at deserialization.
        /// Callers must parse it themselves.
        /// </summary>
        [JsonProperty("StartDate", NullValueHandling = NullValueHandling.Ignore)]
        public string StartDate { get; set; }

        [JsonProperty("EndDate", NullValueHandling = NullValueHandling.Ignore)]
        public string EndDate { get; set; }

        [JsonProperty("IsEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// The key string matches the ISCanUpdate spelling exactly, so both must change together.
        /// </summary>
        [JsonProperty("ISCanUpdate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanUpdate { get; set; }

        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("ModifiedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }

        [JsonProperty("Modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }
    }
}
