using System;
using Newtonsoft.Json;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    /// <summary>A portal user as the research-support requests carry it (requester, consultant, editor).</summary>
    public class SystemUsers
    {
        /// <summary>
        /// UserId is a long and can never be null, so it is always serialized, as 0 when unset.
        /// Ignore only drops the nullable members.
        /// </summary>
        [JsonProperty("UserId", NullValueHandling = NullValueHandling.Ignore)]
        public long UserId { get; set; }

        [JsonProperty("Fullname", NullValueHandling = NullValueHandling.Ignore)]
        public string Fullname { get; set; }

        [JsonProperty("Email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("NationalId", NullValueHandling = NullValueHandling.Ignore)]
        public string NationalId { get; set; }

        [JsonProperty("Mobile", NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty("Nationality", NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue Nationality { get; set; }

        /// <summary>
        /// BirthDate is left out of the JSON when it is null, not written as null.
        /// </summary>
        [JsonProperty("BirthDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? BirthDate { get; set; }
    }
}
