/*
 * The category object held in Status.Type, with an ID, name, details text and audit fields. It has
 * the same members as StatusTag except for the logo, and every member is optional in the JSON.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class StatusType
    {
        /// <summary>
        /// ID is nullable, so an object built without one is serialized with no ID key at all.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<DateTime> Created { get; set; }
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
