/*
 * Represents a prize with its category, owning Instance, creation and update stamps, and an ID,
 * name and details. Newtonsoft.Json binds each member to the key given in its attribute. Null
 * members are left out on write, and a missing or null key leaves the member null on read,
 * including the nested Category and Instance objects.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Prize
    {
        /// <summary>
        /// Category is a full PrizeCategory object nested in the JSON, not just an ID. Setting only
        /// its ID still serializes a Category object holding that one key.
        /// </summary>
        [JsonProperty(PropertyName = "Category", NullValueHandling = NullValueHandling.Ignore)]
        public PrizeCategory Category { get; set; }

        [JsonProperty(PropertyName = "Instance", NullValueHandling = NullValueHandling.Ignore)]
        public Instance Instance { get; set; }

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
