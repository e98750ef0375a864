/*
 * Describes one status record attached to a transaction and an instance, with a name, details and
 * audit timestamps. Unlike the ID-based audit fields of the sibling classes, CreatedBy and
 * UpdatedBy hold whole User objects.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserStatus
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        /// <summary>
        /// Transaction, Instance and the two User fields are nested JSON objects deserialized into
        /// their own types, and they stay null when the key is absent.
        /// </summary>
        [JsonProperty("Transaction", NullValueHandling = NullValueHandling.Ignore)]
        public Transaction Transaction { get; set; }
        [JsonProperty("Instance", NullValueHandling = NullValueHandling.Ignore)]
        public Instance Instance { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
