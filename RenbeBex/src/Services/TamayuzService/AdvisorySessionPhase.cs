/*
 * Carries one advisory session phase as mapped by Newtonsoft.Json. Each property binds to the JSON
 * key of the same name, and none is required. NullValueHandling.Ignore leaves null values out when
 * writing and skips null tokens when reading, so such properties keep their defaults. Besides the
 * phase fields, the class holds audit fields for creator and modifier ids, names and timestamps.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.TamayuzService
{
    public class AdvisorySessionPhase
    {
        [JsonProperty("SessionName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SessionName { get; set; }

        [JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("IsCurrent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrent { get; set; }

        /// <summary>
        /// StartDate and EndDate stay raw strings and are not parsed here, whereas Created and
        /// Modified below are read as DateTime by the serializer's own date handling.
        /// </summary>
        [JsonProperty("StartDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StartDate { get; set; }

        [JsonProperty("EndDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EndDate { get; set; }

        [JsonProperty("ISCanUpdate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanUpdate { get; set; }

        [JsonProperty("ISCanDelete", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanDelete { get; set; }

        /// <summary>
        /// ID is not nullable: a missing or null ID leaves it at 0, and 0 is still written out on
        /// serialization because Ignore only drops nulls.
        /// </summary>
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("ModifiedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? Modified { get; set; }
    }
}
