/*
 * Records a user's favorite mark on an organization. It holds the user's ID and name, an action
 * name, the favorite flag, the current organization's ID, the full Organizations record nested
 * under UserOrganizations, and audit stamps. Newtonsoft.Json handles every member with the same
 * settings: keys match property names, none is required, and nulls are skipped on read and write.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
    public class UserOrganizationFavorites
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }
        [JsonProperty("UserFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserFullName { get; set; }
        [JsonProperty("ActionsName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActionsName { get; set; }
        [JsonProperty("IsFavorite", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFavorite { get; set; }
        /// <summary>
        /// CurrentOrganizationID is a plain int, so it reads as 0 when missing. It is always
        /// written, even when UserOrganizations is null.
        /// </summary>
        [JsonProperty("CurrentOrganizationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int CurrentOrganizationID { get; set; }
        /// <summary>
        /// The nested object is read with the Organizations mappings, and when it is null the whole
        /// key is dropped from output.
        /// </summary>
        [JsonProperty("UserOrganizations", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Organizations UserOrganizations { get; set; }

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
