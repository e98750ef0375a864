/*
 * A minimal ID-and-name pair for JSON, where either value may be absent and nulls are left out
 * when written.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService
{
    public class Specialization
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
