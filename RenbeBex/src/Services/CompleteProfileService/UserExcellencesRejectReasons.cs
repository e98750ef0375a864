/*
 * Describes one reason an excellence entry can be rejected, with the way to correct it, active and
 * deletable flags, and audit stamps. UserExcellencesInfo embeds one of these as RejectReasons.
 * Every property is a reference or nullable type, so any unset property is left out of the
 * serialized JSON.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserExcellencesRejectReasons
    {
        /// <summary>
        /// ID is nullable, so a new reason with no ID sends no ID key at all.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("Reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }

        [JsonProperty("CorrectionWay", NullValueHandling = NullValueHandling.Ignore)]
        public string CorrectionWay { get; set; }

        /// <summary>
        /// Tri-state flags: true, false, or absent from the JSON when null.
        /// </summary>
        [JsonProperty("IsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }
        [JsonProperty("ISCanDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanDeleted { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }
        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }
        [JsonProperty("UpdatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByFullName { get; set; }
    }
}
