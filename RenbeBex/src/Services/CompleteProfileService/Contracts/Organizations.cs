/*
 * Describes an organization record, mapped to JSON through Newtonsoft.Json. It holds a name, a
 * description, a type as an ID-and-name pair, active and deletable flags, and created and updated
 * audit stamps with the acting user's ID and full name. The record is also nested inside
 * UserOrganizationFavorites. Every member except ID is nullable, and null members are left out
 * when written.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
    public class Organizations
    {
        /// <summary>
        /// ID is a plain int, so an absent or null ID reads as 0, and it is always written out.
        /// </summary>
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("Description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty("OrganizationTypeID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? OrganizationTypeID { get; set; }

        [JsonProperty("OrganizationTypeName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrganizationTypeName { get; set; }

        /// <summary>
        /// IsActive and ISCanDeleted are nullable bools, so unset stays distinct from false, and
        /// only set values are emitted.
        /// </summary>
        [JsonProperty("IsActive", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }

        [JsonProperty("ISCanDeleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanDeleted { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("UpdatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByFullName { get; set; }
    }
}
