/*
 * Describes one attachment nested in SchoolEducationInfo's attachment collection. Every property
 * is nullable or a string, so any key may be absent without error, and nulls are omitted when the
 * object is written.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class SchoolEducationInfoAttachments
    {
        /// <summary>
        /// SchoolEducationInfoID is nullable while SchoolEducationInfo.ID is a plain int. Null here
        /// means the JSON gave no parent ID, and nothing in this class checks it against the
        /// enclosing record.
        /// </summary>
        [JsonProperty("SchoolEducationInfoID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> SchoolEducationInfoID { get; set; }
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("AttachmentURL", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentURL { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> CreatedBy { get; set; }
        /// <summary>
        /// Created is a DateTime? here, unlike the string dates on SchoolEducationInfo, so the
        /// incoming value must parse as a date or reading fails.
        /// </summary>
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Created { get; set; }
        [JsonProperty("ApprovedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> ApprovedBy { get; set; }
        [JsonProperty("StatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }
        [JsonProperty("StatusCode", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }
        [JsonProperty("AttachmentTypeCode", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentTypeCode { get; set; }
        [JsonProperty("CanDeleteIt", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> CanDeleteIt { get; set; }
    }
}
