/*
 * Payment summary for a registration: fees as double, VAT as a whole-number percent, and dates and
 * status as strings, so date arithmetic needs parsing first.
 */
namespace RenbeBex.Services.TrainingService.Contracts
{
    public class PaymentDetails
    {
        public double CourseFeesWhenRegistered { get; set; }
        public int ThePercentageOfVATForInvoice { get; set; }
        public double TotalCourseFees { get; set; }
        public string BillingAccount { get; set; }

        public string LastPaymentDate { get; set; }
        public string PayStatusName { get; set; }
        public string PayStatusCode { get; set; }

        /// <summary>
        /// Refund deadline as a code, a date and a day count; here the date is a string, unlike the
        /// nullable DateTime in AvailableProgramCourse_v2.
        /// </summary>
        public string LastRefundDateByCode { get; set; }
        public string LastRefundDateByDate { get; set; }
        public int LastRefundDateByDays { get; set; }

        public string PaymentDate { get; set; }
    }

}
