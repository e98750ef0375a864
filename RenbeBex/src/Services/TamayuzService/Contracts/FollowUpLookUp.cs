/*
 * Maps one JSON lookup entry tied to a system period, with an ID, a name and audit fields. Every
 * member is nullable and skips nulls, so absent or null keys leave members null on read and are
 * omitted on write. Created and Modified are DateTime? and drop any offset that ExemptFeeRequest
 * would keep with DateTimeOffset. There is no behaviour beyond the attribute mapping.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class FollowUpLookUp
    {
        [JsonProperty("SystemPeriodID", NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [JsonProperty("SystemPeriodName", NullValueHandling = NullValueHandling.Ignore)]
        public string SystemPeriodName { get; set; }

        [JsonProperty("LookUpType", NullValueHandling = NullValueHandling.Ignore)]
        public string LookUpType { get; set; }

        [JsonProperty("LookUpTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string LookUpTypeName { get; set; }

        /// <summary>
        /// The bool? allows three states: true, false, or null when the key was absent or null.
        /// </summary>
        [JsonProperty("IsCurrentSystemPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrentSystemPeriod { get; set; }

        /// <summary>
        /// The JSON key keeps the same ISCanUpdateOrDeleted capitalisation as the property, so
        /// renaming the property alone leaves the mapping intact but renaming the key string breaks
        /// it.
        /// </summary>
        [JsonProperty("ISCanUpdateOrDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanUpdateOrDeleted { get; set; }

        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// DateTime? keeps no offset, unlike the DateTimeOffset? timestamps in ExemptFeeRequest.
        /// </summary>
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
