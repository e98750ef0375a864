/*
 * Describes one file attached to a user experience: name, URL, uploader and approver, status and
 * attachment type, plus whether it may be deleted. UserExperiences holds a collection of these.
 * All properties are nullable or strings, so serialization writes only the ones that are set.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserExperienceAttachment
    {
        /// <summary>
        /// An int? matching the int ID of UserExperiences; a null value omits the key.
        /// </summary>
        [JsonProperty("UserExperienceID", NullValueHandling = NullValueHandling.Ignore)]
        public int? UserExperienceID { get; set; }
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("AttachmentURL", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentURL { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }
        [JsonProperty("ApprovedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ApprovedBy { get; set; }
        /// <summary>
        /// StatusName and StatusCode are separate strings, and nothing in this type keeps them
        /// consistent.
        /// </summary>
        [JsonProperty("StatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }
        [JsonProperty("StatusCode", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }
        /// <summary>
        /// Attachment type as a text code; this type does no validation of its values.
        /// </summary>
        [JsonProperty("AttachmentTypeCode", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentTypeCode { get; set; }
        [JsonProperty("CanDeleteIt", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanDeleteIt { get; set; }
    }
}
