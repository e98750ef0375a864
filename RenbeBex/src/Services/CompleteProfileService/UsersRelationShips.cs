/*
 * Models a link between users: a parent ID, the user ID, a followed ID, a parent type and an
 * approval state. It also carries creation data, an AddByCRM flag, the user's name and contact
 * fields, and a ParentCountLimit value, serialized to and from JSON with null members left out.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UsersRelationShips
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        /// <summary>
        /// ParentID, UserID and FollowsID are long IDs while ParentTypesID is an int, so a value
        /// moved from a long field into ParentTypesID needs an explicit cast and must fit the int
        /// range.
        /// </summary>
        [JsonProperty("ParentID", NullValueHandling = NullValueHandling.Ignore)]
        public long? ParentID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("FollowsID", NullValueHandling = NullValueHandling.Ignore)]
        public long? FollowsID { get; set; }

        [JsonProperty("ParentTypesID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ParentTypesID { get; set; }

        /// <summary>
        /// PersonID is a string while UserPersonID is a long?, so one cannot be assigned to the
        /// other without parsing or formatting.
        /// </summary>
        [JsonProperty("PersonID", NullValueHandling = NullValueHandling.Ignore)]
        public string PersonID { get; set; }

        [JsonProperty("Approved", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Approved { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("CreatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("AddByCRM", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AddByCRM { get; set; }

        [JsonProperty("UserArabicFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UserArabicFullName { get; set; }

        [JsonProperty("UserEmailAddress", NullValueHandling = NullValueHandling.Ignore)]
        public string UserEmailAddress { get; set; }

        [JsonProperty("UserName", NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        [JsonProperty("UserPersonID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserPersonID { get; set; }

        /// <summary>
        /// ParentCountLimit is only carried here, and nothing in this class checks any count
        /// against it.
        /// </summary>
        [JsonProperty("ParentCountLimit", NullValueHandling = NullValueHandling.Ignore)]
        public int? ParentCountLimit { get; set; }
    }

}
