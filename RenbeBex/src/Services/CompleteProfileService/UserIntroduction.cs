/*
 * Holds a user's free-text introduction with its owner and timestamps. Every property is nullable,
 * so an unset field is left out of the serialized JSON and a JSON null leaves the property null.
 */
using Newtonsoft.Json;
using System;
namespace RenbeBex.Services.CompleteProfileService
{
    public class UserIntroduction
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> ID { get; set; }
        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> UserID { get; set; }
        [JsonProperty("IntroText", NullValueHandling = NullValueHandling.Ignore)]
        public string IntroText { get; set; }
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<System.DateTime> Created { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<System.DateTime> Updated { get; set; }
    }
}
