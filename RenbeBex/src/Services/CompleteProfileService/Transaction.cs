/*
 * Describes a transaction that links an instance, status, title type, workflow and scientific
 * field with audit data, participating users and nested sub-transactions, mapped to JSON by
 * Json.NET. The type is recursive: SubTransactions holds further Transaction objects, and each
 * TransactionUser can point back to a Transaction, so the JSON can nest to any depth.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Transaction
    {
        /// <summary>
        /// ID is a non-nullable long, so NullValueHandling never drops it on output. A missing or
        /// null JSON value leaves it at 0.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public long ID { get; set; }

        [JsonProperty("Instance", NullValueHandling = NullValueHandling.Ignore)]
        public Instance Instance { get; set; }

        [JsonProperty("Status", NullValueHandling = NullValueHandling.Ignore)]
        public Status Status { get; set; }

        [JsonProperty("TitleType", NullValueHandling = NullValueHandling.Ignore)]
        public TitleTypeOfTransaction TitleType { get; set; }

        [JsonProperty("Title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        [JsonProperty("Workflow", NullValueHandling = NullValueHandling.Ignore)]
        public InstanceWorkflow Workflow { get; set; }

        [JsonProperty("ScientificField", NullValueHandling = NullValueHandling.Ignore)]
        public SystemScientificField ScientificField { get; set; }
        [JsonProperty("IsBase", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsBase { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }

        [JsonProperty("Users", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<TransactionUser> Users { get; set; }

        /// <summary>
        /// With default settings, Json.NET throws during serialization if a sub-transaction or a
        /// TransactionUser refers back to an object that is already being written.
        /// </summary>
        [JsonProperty("SubTransactions", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Transaction> SubTransactions { get; set; }

        [JsonProperty("UserStats", NullValueHandling = NullValueHandling.Ignore)]
        public UserStats UserStats { get; set; }

        [JsonProperty("IsFromRecord", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFromRecord { get; set; }
    }
}
