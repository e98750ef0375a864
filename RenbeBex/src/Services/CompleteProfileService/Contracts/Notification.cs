/*
 * Holds a notification's text and link, its publishing window, the published flag and audit
 * stamps, read and written as JSON. Unlike the nullable contracts beside it, most members here are
 * value types. For those, NullValueHandling.Ignore only affects reading: a JSON null is skipped
 * and the member keeps its default.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
	public class Notification
	{
		[JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int ID { get; set; }

		[JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty("Note", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Note { get; set; }

		[JsonProperty("NoteURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string NoteURL { get; set; }

		/// <summary>
		/// A missing or null date leaves DateTime.MinValue rather than null, so the type alone
		/// cannot tell an unset date from a set one.
		/// </summary>
		[JsonProperty("PublishingStartDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime PublishingStartDate { get; set; }

		[JsonProperty("PublishingEndDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime PublishingEndDate { get; set; }

		[JsonProperty("IsPublished", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public bool IsPublished { get; set; }

		[JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime Created { get; set; }

		[JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int CreatedBy { get; set; }

		[JsonProperty("Updated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime Updated { get; set; }

		[JsonProperty("UpdatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int UpdatedBy { get; set; }

		[JsonProperty("UpdatedByUserFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string UpdatedByUserFullName { get; set; }

		/// <summary>
		/// These two are typed as object and accept any JSON shape: an array such as a list of IDs
		/// arrives as a JArray, and a number as a boxed long.
		/// </summary>
		[JsonProperty("AdvanceSearchLogID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public object AdvanceSearchLogID { get; set; }


		[JsonProperty("SelectedUserIDs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public object SelectedUserIDs { get; set; }
	}
}
