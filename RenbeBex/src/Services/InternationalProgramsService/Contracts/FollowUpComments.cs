/*
 * Models a follow-up comment as read from JSON, with replies nested in a list of the same type so
 * that a thread forms a tree. The JSON "Comment" field lands in ApiComment as HTML, and the
 * ignored Comment property turns it into text each time it is read.
 */
using RenbeBex.Helpers.Converters;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
   public class FollowUpComments
    {

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("ParentID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ParentID { get; set; } = default;


        [JsonProperty("Comment", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ApiComment { get; set; } = default;

        /// <summary>
        /// A new converter is built and the HTML is parsed again on every read; nothing is cached,
        /// so binding many comments repeats the work.
        /// </summary>
        [JsonIgnore]
        public string Comment => new HtmlToStringConverter().GetTextFromHtml(ApiComment);

        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; } = default;

        [JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; } = default;

        [JsonProperty("CommentedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CommentedBy { get; set; } = default;

        [JsonProperty("CommentedByName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CommentedByName { get; set; } = default;


        /// <summary>
        /// Kept as a string rather than a DateTime, so no date parsing happens during
        /// deserialization.
        /// </summary>
        [JsonProperty("Commented", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Commented { get; set; } = default;

        /// <summary>
        /// Starts as an empty list, and because null JSON values are ignored, a missing or null
        /// "Childern" leaves it empty rather than null.
        /// </summary>
        [JsonProperty("Childern", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<FollowUpComments> Childern { get; set; } = new List<FollowUpComments>();


    }
}
