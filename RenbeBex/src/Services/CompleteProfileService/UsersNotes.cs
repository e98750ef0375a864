/*
 * Holds a note written about a user. It carries an importance level as both ID and name, who added
 * and last updated the note, and deleted, approved and published flags, each mapped to a JSON key
 * that is dropped when null.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UsersNotes
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("FullName", NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }

        [JsonProperty("Note", NullValueHandling = NullValueHandling.Ignore)]
        public string Note { get; set; }

        /// <summary>
        /// The importance is carried twice, as LK_ImportanceID and as ImportanceName, and the class
        /// keeps no link between them, so setting one does not update the other.
        /// </summary>
        [JsonProperty("LK_ImportanceID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_ImportanceID { get; set; }

        [JsonProperty("ImportanceName", NullValueHandling = NullValueHandling.Ignore)]
        public string ImportanceName { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// AddedBy is a name string alongside the numeric CreatedBy, and UpdatedByName pairs with
        /// UpdatedBy in the same way.
        /// </summary>
        [JsonProperty("AddedBy", NullValueHandling = NullValueHandling.Ignore)]
        public string AddedBy { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("UpdatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }

        /// <summary>
        /// The JSON key is "isDeleted" with a lower-case i, matching UserLanguages.
        /// </summary>
        [JsonProperty("isDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }

        [JsonProperty("IsApproved", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsApproved { get; set; }

        [JsonProperty("IsPublished", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsPublished { get; set; }
    }
}
