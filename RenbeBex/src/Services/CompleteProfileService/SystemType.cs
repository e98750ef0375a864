/*
 * Describes a named system type that owns a collection of RassedSystem entries plus user
 * statistics and audit fields, all mapped to JSON by Json.NET. Properties left null are omitted on
 * output, and JSON nulls are skipped on input, so the property keeps whatever value it already
 * had.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class SystemType
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        /// <summary>
        /// Null when the JSON has no Systems key or gives null, but an empty array yields an empty
        /// collection, so callers need to handle both cases.
        /// </summary>
        [JsonProperty("Systems", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<RassedSystem> Systems { get; set; }

        [JsonProperty("UserStats", NullValueHandling = NullValueHandling.Ignore)]
        public UserStats UserStats { get; set; }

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
