/*
 * Describes a system record through Newtonsoft.Json-annotated properties: names and URLs, a date
 * window, several boolean traits, and links to a Department, type objects, an Organization, and
 * collections of Instance, SystemPhase and Group. It also holds UserStats, creation and update
 * stamps, and an ID, name and details. Every member except the int ID is a reference or nullable
 * value. Each one is left out on write when null, and left null on read when its key is missing or
 * null. Code that walks the nested objects or collections must therefore check each for null
 * before use.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class RassedSystem
    {
        [JsonProperty(PropertyName = "ShortName", NullValueHandling = NullValueHandling.Ignore)]
        public string ShortName { get; set; }

        [JsonProperty(PropertyName = "EnglishName", NullValueHandling = NullValueHandling.Ignore)]
        public string EnglishName { get; set; }

        [JsonProperty(PropertyName = "WebSiteURL", NullValueHandling = NullValueHandling.Ignore)]
        public string WebSiteURL { get; set; }

        /// <summary>
        /// NameWithShort is a stored string of its own. It is not built from Name and ShortName, so
        /// changing either of those leaves it as it was.
        /// </summary>
        [JsonProperty(PropertyName = "NameWithShort", NullValueHandling = NullValueHandling.Ignore)]
        public string NameWithShort { get; set; }

        /// <summary>
        /// StartDate and EndDate are independent nullable values with no check that one precedes
        /// the other.
        /// </summary>
        [JsonProperty(PropertyName = "StartDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? StartDate { get; set; }

        [JsonProperty(PropertyName = "EndDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// These four flags are bool?. A false value is written, while null drops the key, so
        /// readers see three states: true, false and absent.
        /// </summary>
        [JsonProperty(PropertyName = "IsPeriodically", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsPeriodically { get; set; }

        [JsonProperty(PropertyName = "IsFullyAutomated", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFullyAutomated { get; set; }

        [JsonProperty(PropertyName = "HasTransactions", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasTransactions { get; set; }

        [JsonProperty(PropertyName = "HasScientificFields", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasScientificFields { get; set; }

        [JsonProperty(PropertyName = "Department", NullValueHandling = NullValueHandling.Ignore)]
        public Department Department { get; set; }

        /// <summary>
        /// Type and SystemType below share the SystemType class but use different JSON keys. They
        /// are filled separately, so setting one leaves the other unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "Type", NullValueHandling = NullValueHandling.Ignore)]
        public SystemType Type { get; set; }

        [JsonProperty(PropertyName = "SystemSubType", NullValueHandling = NullValueHandling.Ignore)]
        public SystemSubType SystemSubType { get; set; }

        [JsonProperty(PropertyName = "Organization", NullValueHandling = NullValueHandling.Ignore)]
        public Organization Organization { get; set; }

        [JsonProperty(PropertyName = "Email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "LogoURL", NullValueHandling = NullValueHandling.Ignore)]
        public string LogoURL { get; set; }

        [JsonProperty(PropertyName = "LargeLogoURL", NullValueHandling = NullValueHandling.Ignore)]
        public string LargeLogoURL { get; set; }

        [JsonProperty(PropertyName = "SystemType", NullValueHandling = NullValueHandling.Ignore)]
        public SystemType SystemType { get; set; }

        /// <summary>
        /// When the key is absent, Instances stays null rather than empty. When it is present,
        /// Newtonsoft.Json creates a new list for the ICollection. SystemPhases and Groups follow
        /// the same rule.
        /// </summary>
        [JsonProperty(PropertyName = "Instances", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Instance> Instances { get; set; }

        [JsonProperty(PropertyName = "SystemPhases", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<SystemPhase> SystemPhases { get; set; }

        [JsonProperty(PropertyName = "Groups", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Group> Groups { get; set; }

        /// <summary>
        /// UserStats is a single nested object, omitted from output when null like the other
        /// references.
        /// </summary>
        [JsonProperty(PropertyName = "UserStats", NullValueHandling = NullValueHandling.Ignore)]
        public UserStats UserStats { get; set; }

        [JsonProperty(PropertyName = "Updated", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { get; set; }

        [JsonProperty(PropertyName = "UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { get; set; }

        [JsonProperty(PropertyName = "Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty(PropertyName = "CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        /// <summary>
        /// ID is a plain int, so it is always written, as 0 when unset. A JSON null on read is
        /// skipped and leaves it at 0.
        /// </summary>
        [JsonProperty(PropertyName = "ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Details", NullValueHandling = NullValueHandling.Ignore)]
        public string Details { get; set; }
    }
}
