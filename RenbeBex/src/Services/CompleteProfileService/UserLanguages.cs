/*
 * Holds one language entry of a user's profile as read from or written to JSON by Newtonsoft.Json.
 * Each language and level ID is paired with its display name (language, speaking level,
 * reading-and-writing level), alongside audit fields for who created and updated the entry and a
 * deletion flag. Every property maps to an explicit JSON key, and null values are skipped both
 * when writing and when reading.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserLanguages
    {
        /// <summary>
        /// ID, LanguageID and the two level IDs are plain int. They are therefore always written,
        /// and they become 0 when the key is missing or null in incoming JSON, so a 0 cannot be
        /// told apart from an absent value.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("UserFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UserFullName { get; set; }

        [JsonProperty("LanguageID", NullValueHandling = NullValueHandling.Ignore)]
        public int LanguageID { get; set; }

        [JsonProperty("LanguageName", NullValueHandling = NullValueHandling.Ignore)]
        public string LanguageName { get; set; }

        [JsonProperty("SpeakLevelID", NullValueHandling = NullValueHandling.Ignore)]
        public int SpeakLevelID { get; set; }

        [JsonProperty("SpeakLevelName", NullValueHandling = NullValueHandling.Ignore)]
        public string SpeakLevelName { get; set; }

        [JsonProperty("ReadAndWriteLevelID", NullValueHandling = NullValueHandling.Ignore)]
        public int ReadAndWriteLevelID { get; set; }

        [JsonProperty("ReadAndWriteLevelName", NullValueHandling = NullValueHandling.Ignore)]
        public string ReadAndWriteLevelName { get; set; }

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

        /// <summary>
        /// The JSON key starts with a lower-case i, unlike the property name and the other keys, so
        /// serialized output carries "isDeleted".
        /// </summary>
        [JsonProperty("isDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }
    }
}
