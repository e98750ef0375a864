/*
 * Carries one user's excellence entry with its review state, its examples and any reject reason,
 * for JSON exchange through Newtonsoft.Json. It nests a collection of UserExcellencesExamples and
 * a single UserExcellencesRejectReasons object, and both are omitted from output when null. Every
 * property ignores nulls in both directions.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserExcellencesInfo
    {
        /// <summary>
        /// ID and ExcellenceID are non-nullable ints, so they are always written, as 0 when unset.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }
        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }
        [JsonProperty("UserFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UserFullName { get; set; }
        [JsonProperty("ExcellenceID", NullValueHandling = NullValueHandling.Ignore)]
        public int ExcellenceID { get; set; }
        [JsonProperty("ExcellenceName", NullValueHandling = NullValueHandling.Ignore)]
        public string ExcellenceName { get; set; }
        /// <summary>
        /// Status holds a code as text and StatusName its display text; this type does no mapping
        /// between them.
        /// </summary>
        [JsonProperty("Status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
        [JsonProperty("StatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }
        /// <summary>
        /// Nullable flags: a null leaves the key out of the JSON entirely instead of sending false.
        /// </summary>
        [JsonProperty("IsCurrentUser", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrentUser { get; set; }
        [JsonProperty("ISCanUpdateOrDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanUpdateOrDeleted { get; set; }
        /// <summary>
        /// Set the collection to null to omit it; an empty collection is still written as an empty
        /// JSON array.
        /// </summary>
        [JsonProperty("ExcellencesExamples", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserExcellencesExamples> ExcellencesExamples { get; set; }
        [JsonProperty("UserExcellencesRejectReasonOtherNote", NullValueHandling = NullValueHandling.Ignore)]
        public string UserExcellencesRejectReasonOtherNote { get; set; }
        /// <summary>
        /// A single reject-reason object, not a list; UserExcellencesRejectReasonOtherNote above is
        /// a separate free-text field.
        /// </summary>
        [JsonProperty("RejectReasons", NullValueHandling = NullValueHandling.Ignore)]
        public UserExcellencesRejectReasons RejectReasons { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        /// <summary>
        /// Non-nullable, so CreatedBy is always serialized even when it is 0, unlike UpdatedBy
        /// below.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long CreatedBy { get; set; }
        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }
        [JsonProperty("CreatedByEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByEmail { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }
        [JsonProperty("UpdatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByFullName { get; set; }
    }
}
