/*
 * Works out which payment actions an invoice allows from its pay status code, once, in the
 * constructor. Later status changes do not update the flags. Only CanRequestExemption raises
 * change notification through SetProperty.
 */
using RenbeBex.Models;
using RenbeBex.Services.InternationalProgramsService.Contracts;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
    public class ComputedFields : NotifyPropertyChange
    {
        private bool _canRequestExemption;
        public ComputedFields(Invoice invoice, PaymentSettings paymentSettings)
        {

            // Each flag is a case-sensitive exact string match, so a null or unknown status leaves
            // all four false.
            CanCancel = invoice.PayStatus == "SPS01";
            CanRefund = invoice.PayStatus == "SPS02";
            CanReissue = invoice.PayStatus == "SPS05" || invoice.PayStatus == "SPS06";
            // Goes through the notifying setter, so it fires a notification before any listener
            // can be attached.
            CanRequestExemption = invoice.PayStatus == "SPS01";
        }

        public string LastRefundDate { set; get; }
        public string LastPaymentDate { set; get; }
        public string ValueOfVatForInvoice { set; get; }
        public bool CanCancel { set; get; }
        public bool CanRefund { set; get; }
        public bool CanReissue { set; get; }
        public bool CanRequestExemption
        {
            get
            {
                return _canRequestExemption;
            }
            set
            {
                SetProperty(ref _canRequestExemption, value, nameof(CanRequestExemption));
            }
        }
    }
}
