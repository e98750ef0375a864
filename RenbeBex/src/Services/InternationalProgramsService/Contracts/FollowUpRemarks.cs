/*
 * A remark on a follow-up as deserialized from JSON, holding its text, who made it and when, and
 * an optional liked flag. Every property is nullable, and because null JSON values are ignored,
 * each one keeps its default null when its field is absent or null.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public class FollowUpRemarks
    {

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; } = default;

        /// <summary>
        /// Three-state: null means the payload gave no value, not that the remark is unliked.
        /// </summary>
        [JsonProperty("Liked", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Liked { get; set; } = default;

    
        [JsonProperty("Remark", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Remark { get; set; } = default;

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; } = default;

        [JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; } = default;

        [JsonProperty("RemarkedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RemarkedBy { get; set; } = default;

        [JsonProperty("RemarkedByName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RemarkedByName { get; set; } = default;


        /// <summary>
        /// Unlike the comment model's string timestamp, this is parsed into a DateTime during
        /// deserialization.
        /// </summary>
        [JsonProperty("Remarked", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Remarked { get; set; } = default;

    }
}
