/*
 * Holds one status record as Newtonsoft.Json reads or writes it, combining counters, yes/no
 * requirement flags and nested objects: a StatusType, a list of StatusTag, a SystemPhaseStatus and
 * several other linked types. No property is computed, so the counts, flags and links are exactly
 * what the JSON carried. Every member is nullable or a reference, so any key may be missing. With
 * NullValueHandling.Ignore, unset members are omitted when the object is serialized back.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Status
    {
        /// <summary>
        /// MalesCount, FemalesCount, UsersCount and TransactionCount are independent nullable ints.
        /// Nothing here ties UsersCount to the sum of the first two, so don't derive one from the
        /// others.
        /// </summary>
        [JsonProperty("MalesCount", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> MalesCount { get; set; }
        [JsonProperty("NameWithID", NullValueHandling = NullValueHandling.Ignore)]
        public string NameWithID { get; set; }
        [JsonProperty("NameForUser", NullValueHandling = NullValueHandling.Ignore)]
        public string NameForUser { get; set; }
        /// <summary>
        /// Type, Instance and Phase are nested objects rather than IDs, so the JSON must supply an
        /// object for each key or leave it out.
        /// </summary>
        [JsonProperty("Type", NullValueHandling = NullValueHandling.Ignore)]
        public StatusType Type { get; set; }
        [JsonProperty("Instance", NullValueHandling = NullValueHandling.Ignore)]
        public Instance Instance { get; set; }
        [JsonProperty("FemalesCount", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> FemalesCount { get; set; }
        [JsonProperty("UsersCount", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> UsersCount { get; set; }
        [JsonProperty("TransactionCount", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> TransactionCount { get; set; }
        [JsonProperty("Phase", NullValueHandling = NullValueHandling.Ignore)]
        public Phase Phase { get; set; }
        /// <summary>
        /// Each Is... flag is a nullable bool, so a missing key reads as null rather than false.
        /// Code that branches on these should state how null is treated, for example with
        /// GetValueOrDefault().
        /// </summary>
        [JsonProperty("IsTransactionTitleRequired", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsTransactionTitleRequired { get; set; }
        [JsonProperty("IsUserEducationalDataRequired", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsUserEducationalDataRequired { get; set; }
        [JsonProperty("IsWorkflowRequired", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsWorkflowRequired { get; set; }
        [JsonProperty("IsScientificFieldRequired", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsScientificFieldRequired { get; set; }
        [JsonProperty("IsRelatedToPrize", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsRelatedToPrize { get; set; }
        [JsonProperty("IsRelatedToCertificate", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsRelatedToCertificate { get; set; }
        /// <summary>
        /// Json.NET fills this with a List of StatusTag when reading, and it stays null when the
        /// key is missing.
        /// </summary>
        [JsonProperty("Tags", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<StatusTag> Tags { get; set; }
        [JsonProperty("IsAchievement", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsAchievement { get; set; }
        [JsonProperty("AchievementDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string AchievementDescription { get; set; }
        [JsonProperty("IsTalentStudent", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsTalentStudent { get; set; }
        [JsonProperty("IsEvvalixAlumniStudent", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsEvvalixAlumniStudent { get; set; }
        [JsonProperty("CertificateTemplate", NullValueHandling = NullValueHandling.Ignore)]
        public InstanceCertificateTemplate CertificateTemplate { get; set; }
        /// <summary>
        /// Despite the plural name this holds one SystemPhaseStatus object, so the JSON value must
        /// be an object, not an array. That object links through its SystemPhases property to one
        /// SystemPhase, and from there to a RassedSystem.
        /// </summary>
        [JsonProperty("SystemPhaseStatuses", NullValueHandling = NullValueHandling.Ignore)]
        public SystemPhaseStatus SystemPhaseStatuses { get; set; }
        [JsonProperty("Transaction", NullValueHandling = NullValueHandling.Ignore)]
        public Transaction Transaction { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Updated { get; set; }
        /// <summary>
        /// UpdatedBy and CreatedBy are full User objects here, not the numeric user IDs that
        /// SchoolEducationInfo uses.
        /// </summary>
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
