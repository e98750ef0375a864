/*
 * Describes one domain record with its id, name, creator, creation time and two nullable flags.
 * Null members are left out of the JSON, but Id, a plain int, is always written.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class Domains
    {
        [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers CreatedBy { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ? Created { get; set; }

        /// <summary>
        /// Deleted and IsDomainsSubjectExists are bool?, so each has three states: null (omitted
        /// from the JSON), true or false.
        /// </summary>
        [JsonProperty("Deleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool ? Deleted { get; set; }

        [JsonProperty("IsDomainsSubjectExists", NullValueHandling = NullValueHandling.Ignore)]
        public bool ? IsDomainsSubjectExists { get; set; }
    }
}
