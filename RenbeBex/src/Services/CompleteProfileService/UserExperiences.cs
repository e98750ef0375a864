/*
 * Represents one work or volunteer experience of a user: dates, job title and type, company,
 * description, certificate link, experience fields and attachments, with audit names. It nests a
 * collection of UserExperienceAttachment. Each property uses NullValueHandling.Ignore, so nulls
 * are left out when writing and skipped when reading. The non-nullable ID, CreatedBy and
 * IsCurrentlyWork are always written.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserExperiences
   {
        /// <summary>
        /// Non-nullable int: a new record is sent with ID 0 unless the caller sets it.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        /// <summary>
        /// FromDate, ToDate, Created and Updated are strings, so this type does no date parsing or
        /// range check; a ToDate earlier than FromDate passes through unchanged.
        /// </summary>
        [JsonProperty("FromDate", NullValueHandling = NullValueHandling.Ignore)]
        public string FromDate { get; set; }

        [JsonProperty("ToDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ToDate { get; set; }

        [JsonProperty("JobTitle", NullValueHandling = NullValueHandling.Ignore)]
        public string JobTitle { get; set; }

        /// <summary>
        /// Each lookup or field ID is paired with a separate name string. Nothing here ties the
        /// pair together, so setting one does not update the other.
        /// </summary>
        [JsonProperty("LK_JobTypeID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_JobTypeID { get; set; }

        [JsonProperty("JobTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string JobTypeName { get; set; }

        [JsonProperty("CompanyName", NullValueHandling = NullValueHandling.Ignore)]
        public string CompanyName { get; set; }

        [JsonProperty("ExperienceDesc", NullValueHandling = NullValueHandling.Ignore)]
        public string ExperienceDesc { get; set; }

        [JsonProperty("CertificateURL", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateURL { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public string Created { get; set; }

        /// <summary>
        /// CreatedBy is always written, as 0 when unset, while UpdatedBy below is nullable and
        /// omitted when null.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long CreatedBy { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public string Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        /// <summary>
        /// The JSON key is lower-case "isDeleted", so output uses that spelling even though the
        /// property is IsDeleted; keep the key as is if the other side expects it.
        /// </summary>
        [JsonProperty("isDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// Plain bool: false is sent whenever the caller does not set it, so there is no unknown
        /// state as there is with the nullable IsDeleted.
        /// </summary>
        [JsonProperty("IsCurrentlyWork", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsCurrentlyWork { get; set; }

        /// <summary>
        /// The "Experiance" spelling in this and the following keys is what appears in the JSON.
        /// Changing the attribute string changes the wire format, while renaming only the property
        /// does not.
        /// </summary>
        [JsonProperty("ExperianceFieldID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ExperianceFieldID { get; set; }

        [JsonProperty("ExperianceFieldName", NullValueHandling = NullValueHandling.Ignore)]
        public string ExperianceFieldName { get; set; }

        [JsonProperty("DesireExperianceFieldID", NullValueHandling = NullValueHandling.Ignore)]
        public int? DesireExperianceFieldID { get; set; }

        [JsonProperty("DesireExperianceFieldName", NullValueHandling = NullValueHandling.Ignore)]
        public string DesireExperianceFieldName { get; set; }

        [JsonProperty("WorkVolunteerExperianceFieldID", NullValueHandling = NullValueHandling.Ignore)]
        public int? WorkVolunteerExperianceFieldID { get; set; }

        [JsonProperty("WorkVolunteerExperianceFieldName", NullValueHandling = NullValueHandling.Ignore)]
        public string WorkVolunteerExperianceFieldName { get; set; }

        /// <summary>
        /// A null collection omits the key; an empty collection is written as [].
        /// </summary>
        [JsonProperty("ExperienceAttachments", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserExperienceAttachment> ExperienceAttachments { get; set; }
        [JsonProperty("FullName", NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }
        [JsonProperty("CreatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }
        [JsonProperty("UpdatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }
    }
}
