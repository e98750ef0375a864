/*
 * Holds one user's contact details (phones, emails, website and social accounts) as a
 * Newtonsoft.Json data shape with no logic. Every property carries NullValueHandling.Ignore. On
 * serialization a null property is left out of the JSON, and on deserialization a JSON null is
 * skipped, so the property keeps its default.
 */
using Newtonsoft.Json;
using System;
namespace RenbeBex.Services.CompleteProfileService
{
    public class UserContacts
    {
        /// <summary>
        /// ID is a non-nullable long, so it is always written, as 0 when never set. A JSON null for
        /// it is skipped and leaves 0 instead of failing.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public long ID { get; set; }
        /// <summary>
        /// Nested User object; when it is null the whole CRUser key is omitted from the output.
        /// </summary>
        [JsonProperty("CRUser", NullValueHandling = NullValueHandling.Ignore)]
        public User CRUser { get; set; }
        [JsonProperty("WorkPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string WorkPhone { get; set; }
        [JsonProperty("UserGuardianCellularPhoneNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string UserGuardianCellularPhoneNumber { get; set; }
        [JsonProperty("FirstContactPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstContactPhone { get; set; }
        [JsonProperty("SecondContactPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string SecondContactPhone { get; set; }
        [JsonProperty("FirstEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstEmail { get; set; }
        [JsonProperty("SecondEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string SecondEmail { get; set; }
        [JsonProperty("WebSite" , NullValueHandling = NullValueHandling.Ignore)]
        public string WebSite { get; set; }
        [JsonProperty("FacebookAccount", NullValueHandling = NullValueHandling.Ignore)]
        public string FacebookAccount { get; set; }
        [JsonProperty("TwitterAccount", NullValueHandling = NullValueHandling.Ignore)]
        public string TwitterAccount { get; set; }
        [JsonProperty("FlickrAccount", NullValueHandling = NullValueHandling.Ignore)]
        public string FlickrAccount { get; set; }
        [JsonProperty("LinkedinAccount", NullValueHandling = NullValueHandling.Ignore)]
        public string LinkedinAccount { get; set; }
        /// <summary>
        /// Created and Updated are plain strings, so this type does no date conversion on them;
        /// callers format and parse them.
        /// </summary>
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public string Created { get; set; }

        /// <summary>
        /// CreatedBy is a non-nullable long and is always serialized, while UpdatedBy below is
        /// nullable and disappears from the JSON when it has no value.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long CreatedBy { get; set; }
        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public string Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> UpdatedBy { get; set; }

        [JsonProperty("UpdatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByFullName { get; set; }
    }
}
