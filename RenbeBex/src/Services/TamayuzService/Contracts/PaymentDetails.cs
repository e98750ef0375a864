using Newtonsoft.Json;
using System;

using Newtonsoft.Json.Linq;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    /// <summary>
    /// Carries payment and refund figures for one registration, derived from ApiObject.
    /// Unattributed properties map by name and are written even when null. The attributed block is
    /// nullable and skips nulls both ways. VatPercentage is computed and never serialized. A final
    /// group of non-nullable fields holds bill and registration status values.
    /// </summary>
    public class PaymentDetails : ApiObject
    {

        public DateTime? LastPaymentDate { get; set; }

        /// <summary>
        /// Fees are whole numbers, so any fractional part cannot be held by these int fields.
        /// </summary>
        public int FeesWithoutVAT { get; set; }

        public int ThePercentageOfVATForInvoice { get; set; }

        [JsonIgnore]
        public string VatPercentage => $"{ThePercentageOfVATForInvoice}%";

        public int TotalFees { get; set; }
        public string PayStatusCode { get; set; }
        /// <summary>
        /// The same refund deadline has several forms: a code string, a DateTime?, and two JToken
        /// members that accept any JSON shape.
        /// </summary>
        public string LastRefundDateByCode { get; set; }
        public DateTime? LastRefundDateByDate { get; set; }
        public JToken LastRefundDateByDateString { get; set; }
        public JToken LastRefundDateByDays { get; set; }
        public DateTime? PaymentDate { get; set; }
        public int TotalRefund { get; set; }

        #region  Not Sure About This Fields

        /// <summary>
        /// Members from here to the region end are nullable with NullValueHandling.Ignore, unlike
        /// the unattributed members above.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("UserPersonID", NullValueHandling = NullValueHandling.Ignore)]
        public string UserPersonID { get; set; }

        [JsonProperty("UserArabicFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string UserArabicFullName { get; set; }

        [JsonProperty("IBAN", NullValueHandling = NullValueHandling.Ignore)]
        public string IBAN { get; set; }

        [JsonProperty("PayStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatus { get; set; }

        [JsonProperty("PayStatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatusName { get; set; }

        [JsonProperty("ExceptionReason", NullValueHandling = NullValueHandling.Ignore)]
        public string ExceptionReason { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("RegistrationID", NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }

        [JsonProperty("Fees", NullValueHandling = NullValueHandling.Ignore)]
        public int? Fees { get; set; }

        [JsonProperty("BillingRequestID_Map", NullValueHandling = NullValueHandling.Ignore)]
        public long? BillingRequestID_Map { get; set; }

        [JsonProperty("BillingAccount", NullValueHandling = NullValueHandling.Ignore)]
        public string BillingAccount { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        #endregion

        #region Additional Information

        /// <summary>
        /// These members are non-nullable, so a missing key leaves them at 0, false or null for the
        /// string.
        /// </summary>
        public long BillsSessionID { get; set; }
        public bool HasInvoice { get; set; }
        public int BillsStatusID { get; set; }
        public string BillsStatusName { get; set; }
        public int RegisterationStatusID { get; set; }

        #endregion
    }
}
