/*
 * Carries a prize record with a type ID, and with creation and update data stored as user IDs plus
 * separate display-name strings rather than nested User objects. Properties map one-to-one to
 * same-named JSON keys. Nullable members are omitted when null. The non-nullable ID is always
 * present.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Prizes
    {
        /// <summary>
        /// ID is a plain int, so it is always serialized, with 0 for an unset record. A JSON null
        /// on read is skipped and leaves it at 0.
        /// </summary>
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "PrizeName", NullValueHandling = NullValueHandling.Ignore)]
        public string PrizeName { get; set; }

        [JsonProperty(PropertyName = "PrizeDesc", NullValueHandling = NullValueHandling.Ignore)]
        public string PrizeDesc { get; set; }

        [JsonProperty(PropertyName = "PrizesTypeID", NullValueHandling = NullValueHandling.Ignore)]
        public int? PrizesTypeID { get; set; }

        [JsonProperty(PropertyName = "Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        /// <summary>
        /// CreatedBy and CreatedByName are set independently. Nothing keeps the name in step with
        /// the ID, and the same holds for UpdatedBy and UpdatedByName.
        /// </summary>
        [JsonProperty(PropertyName = "CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty(PropertyName = "CreatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }

        [JsonProperty(PropertyName = "Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty(PropertyName = "UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty(PropertyName = "UpdatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }
    }
}
