/*
 * Models a phase with an optional date window, an availability flag, its owning Instance, a
 * collection of Status entries, a SystemPhase, and creation and update stamps, all bound to JSON
 * keys with Newtonsoft.Json. Null members are omitted on write and not assigned on read. As a
 * result, any property, including the collection, can still be null after deserialization when its
 * key was absent.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Phase
    {
        /// <summary>
        /// StartDate and EndDate are independent nullable values. Nothing here checks that EndDate
        /// falls after StartDate, or that both are set together.
        /// </summary>
        [JsonProperty(PropertyName = "StartDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? StartDate { get; set; }

        [JsonProperty(PropertyName = "EndDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Because the flag is bool?, false is still written as false. Only null drops the key, so
        /// callers must treat null as a third state distinct from false.
        /// </summary>
        [JsonProperty(PropertyName = "IsAvailableForNewTransaction", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsAvailableForNewTransaction { get; set; }

        [JsonProperty(PropertyName = "Instance", NullValueHandling = NullValueHandling.Ignore)]
        public Instance Instance { get; set; }

        /// <summary>
        /// When the JSON carries no Statuses key, this stays null, so check for null before
        /// enumerating. When the key is present, Newtonsoft.Json fills the ICollection with a new
        /// list it creates.
        /// </summary>
        [JsonProperty(PropertyName = "Statuses", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Status> Statuses { get; set; }

        [JsonProperty(PropertyName = "SystemPhase", NullValueHandling = NullValueHandling.Ignore)]
        public SystemPhase SystemPhase { get; set; }

        [JsonProperty(PropertyName = "Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty(PropertyName = "UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }

        [JsonProperty(PropertyName = "Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty(PropertyName = "CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
