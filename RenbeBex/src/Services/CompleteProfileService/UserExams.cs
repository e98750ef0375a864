/*
 * Describes one exam record of a user: title, details, degree, pass date and links to a
 * certificate and a reference, plus audit stamps. Each property uses NullValueHandling.Ignore, so
 * null properties are dropped when serialized and JSON nulls are skipped when read.
 */
using Newtonsoft.Json;
using System;
namespace RenbeBex.Services.CompleteProfileService
{
    public class UserExams
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public long ID { get; set; }
        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> UserID { get; set; }
        [JsonProperty("Title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }
        [JsonProperty("Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
        [JsonProperty("Degree", NullValueHandling = NullValueHandling.Ignore)]
        public string Degree { get; set; }
        /// <summary>
        /// PassDate is a string, while Created and Updated below are nullable DateTime, so only the
        /// audit stamps are typed as dates.
        /// </summary>
        [JsonProperty("PassDate", NullValueHandling = NullValueHandling.Ignore)]
        public string PassDate { get; set; }
        [JsonProperty("CertificateURL", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateURL { get; set; }
        [JsonProperty("ReferenceLink", NullValueHandling = NullValueHandling.Ignore)]
        public string ReferenceLink { get; set; }
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<System.DateTime> Created { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> CreatedBy { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<System.DateTime> Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> UpdatedBy { get; set; }
        /// <summary>
        /// Nullable flag: null means the value is absent and no key is written, which is distinct
        /// from an explicit false.
        /// </summary>
        [JsonProperty("IsEvvalixExams", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsEvvalixExams { get; set; }
    }
}
