/*
 * Maps a user's participation summary from JSON. RegistrationDate stays a raw string, while
 * StatusDate is parsed into DateTime and falls back to DateTime.MinValue when null or absent, as
 * ParticipationYearCount falls back to 0.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
	public class UserSharakahParticipation
	{
		[JsonProperty("RegistrationDate", NullValueHandling = NullValueHandling.Ignore)]
		public string RegistrationDate { get; set; }

		[JsonProperty("StatusName", NullValueHandling = NullValueHandling.Ignore)]
		public string StatusName { get; set; }

		[JsonProperty("StatusDate", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime StatusDate { get; set; }

		[JsonProperty("ParticipationYearCount", NullValueHandling = NullValueHandling.Ignore)]
		public int ParticipationYearCount { get; set; }

		[JsonProperty("GrantTypeName", NullValueHandling = NullValueHandling.Ignore)]
		public string GrantTypeName { get; set; }
	}
}
