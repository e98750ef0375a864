/*
 * Describes one file attached to a university education entry: its parent entry ID, name, URL,
 * type code, status and approval data, and whether it may be deleted. Json.NET maps it to JSON,
 * omitting nulls on output and skipping them on input.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UniversityEducationInfoAttachment
    {
        /// <summary>
        /// Refers to the parent UniversityEducationInfo by ID only, not by object, so serializing
        /// attachments nested inside their parent forms no cycle.
        /// </summary>
        [JsonProperty("UniversityEducationInfoID", NullValueHandling = NullValueHandling.Ignore)]
        public int? UniversityEducationInfoID { get; set; }

        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("AttachmentURL", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentURL { get; set; }

        /// <summary>
        /// CreatedBy and ApprovedBy are numeric user IDs, not User objects.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("ApprovedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ApprovedBy { get; set; }

        [JsonProperty("StatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }

        [JsonProperty("StatusCode", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }

        [JsonProperty("AttachmentTypeCode", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentTypeCode { get; set; }

        [JsonProperty("CanDeleteIt", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanDeleteIt { get; set; }
    }
}
