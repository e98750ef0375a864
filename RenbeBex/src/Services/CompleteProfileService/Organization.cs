/*
 * Carries an organization's work domain, slogan, country, city, creation and update stamps, and
 * ID, name and details as one JSON object. Every member is a reference or a nullable value. With
 * NullValueHandling.Ignore on each attribute, a sparsely filled instance serializes to only its
 * set keys, and a key that is missing or null on read leaves the property null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Organization
    {
        [JsonProperty(PropertyName = "WorkDomain", NullValueHandling = NullValueHandling.Ignore)]
        public string WorkDomain { get; set; }

        [JsonProperty(PropertyName = "Slogan", NullValueHandling = NullValueHandling.Ignore)]
        public string Slogan { get; set; }

        /// <summary>
        /// Country is read as a nested BaseEntity02 object, while City below is a plain string. A
        /// JSON payload must therefore give Country as an object and City as text.
        /// </summary>
        [JsonProperty(PropertyName = "Country", NullValueHandling = NullValueHandling.Ignore)]
        public BaseEntity02 Country { get; set; }

        [JsonProperty(PropertyName = "City", NullValueHandling = NullValueHandling.Ignore)]
        public string City { get; set; }

        /// <summary>
        /// Updated and Created are nullable, so an unset stamp is omitted from the output rather
        /// than written as DateTime.MinValue.
        /// </summary>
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
