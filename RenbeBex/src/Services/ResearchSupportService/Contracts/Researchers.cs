/*
 * Describes one member of a research team, linked to a request by RequestId. It can carry the CV
 * either as a URL or as raw bytes. Every member is nullable or a reference type, so each one is
 * omitted from the JSON when null.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class Researchers
    {
        [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }

        [JsonProperty("RequestId", NullValueHandling = NullValueHandling.Ignore)]
        public int? RequestId { get; set; }

        /// <summary>
        /// The wire key is "FullName33", not the property name, so JSON must use that key for this
        /// value to bind or be written.
        /// </summary>
        [JsonProperty("FullName33", NullValueHandling = NullValueHandling.Ignore)]
        public string Fullname { get; set; }

        [JsonProperty("Gender", NullValueHandling = NullValueHandling.Ignore)]
        public string Gender { get; set; }

        [JsonProperty("Institute", NullValueHandling = NullValueHandling.Ignore)]
        public string Institute { get; set; }

        [JsonProperty("CVUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string CVUrl { get; set; }

        /// <summary>
        /// Newtonsoft.Json writes a byte array as a base64 string and reads it back the same way.
        /// </summary>
        [JsonProperty("CvData", NullValueHandling = NullValueHandling.Ignore)]
        public byte[] CvData { get; set; }


        [JsonProperty("IsNew", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsNew { get; set; }
    }
}
