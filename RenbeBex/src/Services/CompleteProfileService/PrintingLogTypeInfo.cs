/*
 * Holds three nullable integer IDs, PrintingLogTypeId, PrintingLogId and PrintingTypeId. Each is
 * omitted from JSON output when null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class PrintingLogTypeInfo
    {
        [JsonProperty(PropertyName = "PrintingLogTypeId", NullValueHandling = NullValueHandling.Ignore)]
        public int? PrintingLogTypeId { get; set; }

        [JsonProperty(PropertyName = "PrintingLogId", NullValueHandling = NullValueHandling.Ignore)]
        public int? PrintingLogId { get; set; }

        /// <summary>
        /// This PrintingTypeId is an int?, while PrintType holds a string under the same name.
        /// Moving a value between them takes a parse or a ToString.
        /// </summary>
        [JsonProperty(PropertyName = "PrintingTypeId", NullValueHandling = NullValueHandling.Ignore)]
        public int? PrintingTypeId { get; set; }
    }
}
