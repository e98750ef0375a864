/*
 * Links a User to a Transaction together with an education log ID, an instance user status and
 * audit fields. Json.NET maps it to JSON, omitting nulls on output and skipping them on input.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class TransactionUser
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public long? ID { get; set; }

        /// <summary>
        /// Back-reference to a Transaction, whose Users collection in turn holds TransactionUser
        /// objects. Filling both sides with the same instances creates a cycle when serialized.
        /// </summary>
        [JsonProperty("Transaction", NullValueHandling = NullValueHandling.Ignore)]
        public Transaction Transaction { get; set; }

        [JsonProperty("User", NullValueHandling = NullValueHandling.Ignore)]
        public User User { get; set; }

        [JsonProperty("EducationLogID", NullValueHandling = NullValueHandling.Ignore)]
        public long? EducationLogID { get; set; }

        [JsonProperty("InstanceUserStatus", NullValueHandling = NullValueHandling.Ignore)]
        public InstanceUserStatus InstanceUserStatus { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }
    }
}
