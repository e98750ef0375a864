/*
 * Holds one JSON record that ties an Instance to creation and update stamps, an integer ID, a name
 * and a details text, all read and written through Newtonsoft.Json attributes. Every property can
 * be null, and each attribute leaves a null property out of the output instead of writing it as
 * null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class InstanceWorkflow
    {
        /// <summary>
        /// The JSON key comes from PropertyName, so renaming the C# property keeps the key the
        /// same. Editing the string changes which key is read and written.
        /// </summary>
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
