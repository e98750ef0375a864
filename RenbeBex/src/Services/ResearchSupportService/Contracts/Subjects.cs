/*
 * Describes one subject within a domain: its title, description, attachment link, creator,
 * creation time and a nullable deleted flag. Null members are omitted from the JSON.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class Subjects
    {
        /// <summary>
        /// This is written under the key "ID", unlike the "Id" used by the other contracts.
        /// Newtonsoft.Json matches keys case-insensitively when reading, so "Id" still binds.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        /// <summary>
        /// Domain holds the full nested Domains object, and it is omitted when null.
        /// </summary>
        [JsonProperty("Domain", NullValueHandling = NullValueHandling.Ignore)]
        public Domains Domain { get; set; }

        [JsonProperty("Subject", NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty("AttachmentUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentUrl { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers CreatedBy { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ? Created { get; set; }

        [JsonProperty("Deleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool ? Deleted { get; set; }
    }
}
