/*
 * Holds a named document with its raw bytes and a relative URL, serialized through Newtonsoft.Json
 * with null members left out.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;

namespace RenbeBex.Services.CompleteProfileService
{
    public class RassedDocument
    {
        [JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Newtonsoft.Json writes a byte[] as one base64 string and reads it back the same way. A
        /// null array omits the key entirely.
        /// </summary>
        [JsonProperty(PropertyName = "Data", NullValueHandling = NullValueHandling.Ignore)]
        public byte[] Data { get; set; }

        [JsonProperty(PropertyName = "RelativeURL", NullValueHandling = NullValueHandling.Ignore)]
        public string RelativeURL { get; set; }
    }
}
