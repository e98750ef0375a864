/*
 * Represents a prize awarded to a user. It holds the granting organization and date, a nested
 * Prizes object or the free-text OtherPrizeName and OtherPrizeDesc, a certificate URL and audit
 * fields. Besides the JSON-mapped properties, FromInDateMsg builds a localized display sentence
 * from OrganizaionName and PrizeDate.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserPrizes
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("FullName", NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }

        /// <summary>
        /// The JSON key is spelled OrganizaionName exactly as the property is, so changing the key
        /// changes which incoming key fills this property.
        /// </summary>
        [JsonProperty("OrganizaionName", NullValueHandling = NullValueHandling.Ignore)]
        public string OrganizaionName { get; set; }

        [JsonProperty("PrizeDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? PrizeDate { get; set; }

        [JsonProperty("Prize", NullValueHandling = NullValueHandling.Ignore)]
        public Prizes Prize { get; set; }

        [JsonProperty("OtherPrizeName", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherPrizeName { get; set; }

        [JsonProperty("OtherPrizeDesc", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherPrizeDesc { get; set; }

        [JsonProperty("CertificateURL", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateURL { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("CreatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("UpdatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }


        /// <summary>
        /// Kept out of JSON and recomputed on every read. The translated pattern is formatted with
        /// the current culture: {0} takes OrganizaionName, and {1} takes PrizeDate with the custom
        /// format " dd / MM / yyyy". The leading space is literal, and each "/" becomes the
        /// culture's date separator. A null name or date formats as empty text, leaving "()" in the
        /// output. A translation that uses a placeholder above {1} makes string.Format throw
        /// FormatException.
        /// </summary>
        [JsonIgnore]
        public string FromInDateMsg  { get { return string.Format(TranslateExtension.Translate("From ({0}) on ({1: dd / MM / yyyy})"),  OrganizaionName, PrizeDate); } }
    }


}
