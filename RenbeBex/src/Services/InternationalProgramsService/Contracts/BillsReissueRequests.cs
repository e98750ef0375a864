/*
 * Holds one bill reissue request in the shape used for JSON exchange. Every property is nullable
 * and tagged Required.Default with NullValueHandling.Ignore. On read, a missing key leaves the
 * property null. On write, a null property is left out of the object entirely.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    using System = global::System;

    public class BillsReissueRequests
    {
        /// <summary>
        /// The string in each attribute, not the C# property name, decides the JSON key, so
        /// renaming a property here does not change the wire format.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("PaymentID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PaymentID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("BillsReissueRequestStatusID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BillsReissueRequestStatusID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Reason", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Reason { get; set; }

        /// <summary>
        /// Null and zero differ on the wire: a null BillAmount is dropped from the output, while 0
        /// is written as 0, so readers can tell an unset amount from a zero one.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? BillAmount { get; set; }

        /// <summary>
        /// CreatedBy, ModifiedBy, RejectedBy, BillRequestID_Map and FollowUpCoordinatorID are long,
        /// unlike the int ID, PaymentID and status, so copying between them needs an explicit
        /// conversion.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ModifiedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Modified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Modified { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("RejectedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? RejectedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("RejectedReason", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RejectedReason { get; set; }

        /// <summary>
        /// The key keeps the underscore exactly as BillRequestID_Map; a serializer naming policy
        /// does not apply because the attribute pins the name.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillRequestID_Map", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? BillRequestID_Map { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("FollowUpCoordinatorID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? FollowUpCoordinatorID { get; set; }
    }
}
