/*
 * Describes one record row read from and written to JSON with Newtonsoft.Json, covering a system,
 * an instance of it, a transaction and the user's status on it, plus a few client-side fields.
 * Every mapped property uses NullValueHandling.Ignore, so a JSON null leaves the property at its
 * default when reading, and only null reference values are dropped when writing.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
	/// <summary>
	/// Plain settable properties with no checks; each mapped JSON key matches its property name
	/// exactly.
	/// </summary>
	public class UserRassedData
	{
		/// <summary>
		/// ID and the other int fields can't hold null, so a missing or null key leaves them at 0,
		/// which can't be told apart from a real zero.
		/// </summary>
		[JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
		public int ID { get; set; }

		[JsonProperty("SystemTypeID", NullValueHandling = NullValueHandling.Ignore)]
		public int SystemTypeID { get; set; }

		[JsonProperty("SystemTypeName", NullValueHandling = NullValueHandling.Ignore)]
		public string SystemTypeName { get; set; }

		[JsonProperty("SystemID", NullValueHandling = NullValueHandling.Ignore)]
		public int SystemID { get; set; }

		[JsonProperty("SystemName", NullValueHandling = NullValueHandling.Ignore)]
		public string SystemName { get; set; }

		[JsonProperty("SystemLogoURL", NullValueHandling = NullValueHandling.Ignore)]
		public string SystemLogoURL { get; set; }

		/// <summary>
		/// Bool flags likewise read as false when the key is absent or null.
		/// </summary>
		[JsonProperty("SystemIsPeriodically", NullValueHandling = NullValueHandling.Ignore)]
		public bool SystemIsPeriodically { get; set; }

		[JsonProperty("SystemHasScientificFields", NullValueHandling = NullValueHandling.Ignore)]
		public bool SystemHasScientificFields { get; set; }

		[JsonProperty("InstanceID", NullValueHandling = NullValueHandling.Ignore)]
		public int InstanceID { get; set; }

		[JsonProperty("InstanceName", NullValueHandling = NullValueHandling.Ignore)]
		public string InstanceName { get; set; }

		[JsonProperty("InstanceStatusID", NullValueHandling = NullValueHandling.Ignore)]
		public int InstanceStatusID { get; set; }

		[JsonProperty("InstanceStatusName", NullValueHandling = NullValueHandling.Ignore)]
		public string InstanceStatusName { get; set; }

		[JsonProperty("InstanceLogoURL", NullValueHandling = NullValueHandling.Ignore)]
		public string InstanceLogoURL { get; set; }

		/// <summary>
		/// Typed as object, so no type is enforced on this key; callers must check the runtime type
		/// before using the value.
		/// </summary>
		[JsonProperty("RelativeURL", NullValueHandling = NullValueHandling.Ignore)]
		public object RelativeURL { get; set; }

		[JsonProperty("InstanceAllowParalledWorkflows", NullValueHandling = NullValueHandling.Ignore)]
		public bool InstanceAllowParalledWorkflows { get; set; }

		[JsonProperty("InstanceMaxTransactionsPerUser", NullValueHandling = NullValueHandling.Ignore)]
		public int InstanceMaxTransactionsPerUser { get; set; }

		[JsonProperty("InstanceGregorianYearID", NullValueHandling = NullValueHandling.Ignore)]
		public int InstanceGregorianYearID { get; set; }

		[JsonProperty("InstanceGregorianYearName", NullValueHandling = NullValueHandling.Ignore)]
		public string InstanceGregorianYearName { get; set; }

		[JsonProperty("TransactionID", NullValueHandling = NullValueHandling.Ignore)]
		public int TransactionID { get; set; }

		[JsonProperty("IsFromRecord", NullValueHandling = NullValueHandling.Ignore)]
		public bool IsFromRecord { get; set; }

		[JsonProperty("TransactionTitleTypeID", NullValueHandling = NullValueHandling.Ignore)]
		public int TransactionTitleTypeID { get; set; }

		[JsonProperty("TransactionTitleTypeName", NullValueHandling = NullValueHandling.Ignore)]
		public string TransactionTitleTypeName { get; set; }

		[JsonProperty("TransactionTitle", NullValueHandling = NullValueHandling.Ignore)]
		public object TransactionTitle { get; set; }

		[JsonProperty("TransactionWorkflowID", NullValueHandling = NullValueHandling.Ignore)]
		public object TransactionWorkflowID { get; set; }

		[JsonProperty("TransactionWorkflowName", NullValueHandling = NullValueHandling.Ignore)]
		public object TransactionWorkflowName { get; set; }

		[JsonProperty("TransactionStatusID", NullValueHandling = NullValueHandling.Ignore)]
		public int TransactionStatusID { get; set; }

		[JsonProperty("TransactionStatusName", NullValueHandling = NullValueHandling.Ignore)]
		public string TransactionStatusName { get; set; }

		/// <summary>
		/// Nullable, unlike the other flags, so a missing or null value stays null and is left out
		/// when written, while false is still written.
		/// </summary>
		[JsonProperty("IsRelatedToPrintedCertificate", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsRelatedToPrintedCertificate { get; set; }

		[JsonProperty("ScientificFieldID", NullValueHandling = NullValueHandling.Ignore)]
		public object ScientificFieldID { get; set; }

		[JsonProperty("ScientificFieldName", NullValueHandling = NullValueHandling.Ignore)]
		public object ScientificFieldName { get; set; }

		[JsonProperty("UserStatusID", NullValueHandling = NullValueHandling.Ignore)]
		public int UserStatusID { get; set; }

		[JsonProperty("UserStatusName", NullValueHandling = NullValueHandling.Ignore)]
		public string UserStatusName { get; set; }

		/// <summary>
		/// A missing or null date leaves DateTime.MinValue, as with Created and Updated, so a check
		/// for no date has to compare against that value.
		/// </summary>
		[JsonProperty("UserStatusUpdated", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime UserStatusUpdated { get; set; }

		[JsonProperty("Title", NullValueHandling = NullValueHandling.Ignore)]
		public string Title { get; set; }

		[JsonProperty("IsBase", NullValueHandling = NullValueHandling.Ignore)]
		public bool IsBase { get; set; }

		[JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime Created { get; set; }

		/// <summary>
		/// CreatedBy and UpdatedBy are object as well, so a null here is skipped when writing
		/// rather than emitted.
		/// </summary>
		[JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
		public object CreatedBy { get; set; }

		[JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime Updated { get; set; }

		[JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
		public object UpdatedBy { get; set; }

		//Custom

		public string IsPrintString { get; set; }

		/// <summary>
		/// Built from InstanceName and InstanceStatusName on every read and never serialized; for
		/// example "Alpha" and "Open" give "Alpha (Open)", and both null give " ()" since
		/// interpolation writes null as empty.
		/// </summary>
		[JsonIgnore]
		public string InstanceNameMsg { get { return $"{InstanceName} ({InstanceStatusName})"; } }


		/// <summary>
		/// Carries no JSON attribute, like IsPrintString, so Newtonsoft still reads and writes it
		/// under its own property name, and a null is written as null rather than skipped.
		/// </summary>
		public string TransactionEncID { get; set; }

	}
}
