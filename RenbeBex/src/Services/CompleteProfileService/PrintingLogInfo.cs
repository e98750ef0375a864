/*
 * Records one printing log entry: its ID, the user ID, whether printing happened, and when and by
 * whom the entry was created. Each field is nullable and is left out of serialized JSON when null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class PrintingLogInfo
    {
        [JsonProperty(PropertyName = "PrintingLogId", NullValueHandling = NullValueHandling.Ignore)]
        public int? PrintingLogId { get; set; }

        [JsonProperty(PropertyName = "UserId", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        /// <summary>
        /// IsPrinted is bool?, so false is serialized as false, and only an unset value disappears
        /// from the output.
        /// </summary>
        [JsonProperty(PropertyName = "IsPrinted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsPrinted { get; set; }

        [JsonProperty(PropertyName = "Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        /// <summary>
        /// CreatedBy here is a long user ID, not the nested User object that other classes in this
        /// namespace use for the same key.
        /// </summary>
        [JsonProperty(PropertyName = "CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }
    }
}
