/*
 * Carries invoice and payment data as plain settable properties, plus two values computed from
 * them that Newtonsoft.Json skips because they are marked JsonIgnore.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    using System = global::System;

    public class Invoice
    {
        #region #### Properties ####
        
        public string IBAN { get; set; }

        public string PayStatus { get; set; }

        public int SystemPeriodID { get; set; }

        public string PaymentInstructions { get; set; }

        public string ParticipationCost { get; set; }

        public string NetFees { get; set; }

        public string VatFees { get; set; }

        public string BillingAccount { get; set; }

        public string PayStatusName { get; set; }

        public DateTime Created { get; set; }

        public DateTime? PaymentDate { get; set; }

        public string TaxNumber { get; set; }

        public bool HasInvoice { get; set; }

        public int PaymentId { get; set; }

        public int EvvalixPaymentMapId { get; set; }

        public int PaymentDays { get; set; }

        #endregion #### Properties ####

        #region #### Methods ####
        [JsonIgnore]
        public DateTime LastPaymentDate2 => Created.AddDays(PaymentDays);
        [JsonIgnore]
        public bool IsPaid => PayStatus == "SPS02";
    #endregion #### Methods ####
    }
}
