/*
 * Aggregates counts for a user profile. It holds totals of instances, transactions and
 * achievements, several name-to-count maps, and lists of Status, UserStatus and InstancePrize
 * objects, all filled from JSON keys that are skipped when null.
 */
using RenbeBex.MarkupExtension;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UserStats
    {
        [JsonProperty("InstancesCount", NullValueHandling = NullValueHandling.Ignore)]
        public int? InstancesCount { get; set; }

        [JsonProperty("TransactionsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int? TransactionsCount { get; set; }

        [JsonProperty("AchievementsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int? AchievementsCount { get; set; }

        /// <summary>
        /// The four dictionaries map string keys to int counts, and Newtonsoft.Json creates a
        /// Dictionary&lt;string, int&gt; for them when reading. A missing or null key leaves the
        /// property null, so callers must check it before reading.
        /// </summary>
        [JsonProperty("StatusTags", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string , int> StatusTags { get; set; }

        [JsonProperty("UserStatusTags", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, int> UserStatusTags { get; set; }

        [JsonProperty("Tags", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, int> Tags { get; set; }

        /// <summary>
        /// For these ICollection properties, Newtonsoft.Json builds a List&lt;T&gt; when reading.
        /// </summary>
        [JsonProperty("StatusAchievements", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Status> StatusAchievements { get; set; }

        [JsonProperty("UserStatusAchievements", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UserStatus> UserStatusAchievements { get; set; }

        [JsonProperty("InstancePrizes", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<InstancePrize> InstancePrizes { get; set; }

        [JsonProperty("PrizeCategories", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, int> PrizeCategories { get; set; }

    }

}
