/*
 * Describes a file attached to a user's prize record and linked to it by UserPrizeID. It holds the
 * file URL, a certificate flag, approval and status fields, and a CanDeleteIt flag, all mapped to
 * JSON keys that are omitted when null.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserPrizeAttachment
    {
        /// <summary>
        /// Unlike UserPrizes.ID, both IDs here are nullable, so an attachment without an ID is
        /// serialized with no ID key at all.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserPrizeID", NullValueHandling = NullValueHandling.Ignore)]
        public int? UserPrizeID { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("AttachmentURL", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentURL { get; set; }

        [JsonProperty("IsCertificate", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCertificate { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        /// <summary>
        /// ApprovedBy and CreatedBy are raw numeric IDs with no matching name fields in this class.
        /// </summary>
        [JsonProperty("ApprovedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ApprovedBy { get; set; }

        [JsonProperty("StatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }

        [JsonProperty("StatusCode", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }

        [JsonProperty("CanDeleteIt", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanDeleteIt { get; set; }

        [JsonProperty("AttachmentTypeCode", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentTypeCode { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

    }


}
