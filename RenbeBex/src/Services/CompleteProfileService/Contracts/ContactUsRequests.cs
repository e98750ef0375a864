/*
 * Holds a contact-us request record, mapped to and from JSON with Newtonsoft.Json. It covers the
 * request text, its message type and status as ID-and-name pairs, and created and updated audit
 * stamps. Every property uses the same attribute settings: the key matches the property name, no
 * key is required, and null values are skipped on both write and read. Because every member is
 * nullable, output omits whatever is unset, so a record built with only RequestTitle and
 * RequestDetail serializes to just those two keys.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
    public class ContactUsRequests
    {
        /// <summary>
        /// ID is nullable, so a new request with no ID writes no ID key rather than a 0.
        /// </summary>
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("RequestTitle", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RequestTitle { get; set; }

        [JsonProperty("RequestDetail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RequestDetail { get; set; }

        [JsonProperty("MessageTypeID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MessageTypeID { get; set; }

        [JsonProperty("MessageTypeName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MessageTypeName { get; set; }

        [JsonProperty("RequestStatusID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RequestStatusID { get; set; }

        [JsonProperty("RequestStatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RequestStatusName { get; set; }

        /// <summary>
        /// Created and Updated stay null when the key is absent, and on output they are written
        /// only if set.
        /// </summary>
        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("CreatedByName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }

        [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("UpdatedByName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }
    }
}
