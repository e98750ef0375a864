/*
 * Records one generated printout of a user's profile: when and by whom it was created, when it
 * expires, its file URL and an IsExpired flag, serialized with null fields left out.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CompleteProfileService;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserProfilePrint
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("CreatedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedDate { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// IsExpired is a separate field, and nothing here derives it from ExpirationDate, so the
        /// two can disagree if only one is changed.
        /// </summary>
        [JsonProperty("ExpirationDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ExpirationDate { get; set; }

        [JsonProperty("FileURL", NullValueHandling = NullValueHandling.Ignore)]
        public string FileURL { get; set; }

        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("IsExpired", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsExpired { get; set; }

    }
}
