/*
 * Carries one refund or cancellation request: its number and status, fee and refund amounts, the
 * scenario lookup, the member's identity and contact details, and the review remarks and status
 * codes. RefundScienario only supplies two named integer scenario constants.
 */
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class RefundCancelRequest
    {
        public int ID { get; set; }
        public string Refund_Number { get; set; }
        public string Refund_StatusName { get; set; }
        public int? RegistrationID { get; set; }
        /// <summary>
        /// Both amounts are strings, so any arithmetic on them needs parsing first.
        /// </summary>
        public string TotalFees { get; set; }
        public string TotalRefund { get; set; }
        public long? BillingRequestID { get; set; }
        /// <summary>
        /// The property shares its name with the constants class below but is a LookupValue. Inside
        /// RefundCancelRequest the simple name binds to this property, so the constants must be
        /// reached by a qualified name there.
        /// </summary>
        public LookupValue RefundScienario { get; set; }
        
        //====ProgramMember
        public string IdentityNo { get; set; }
        public string FullName { get; set; }

        public string Email { get; set; }
        public string Mobile { get; set; }
        public long? UserID { get; set; }

        public string BillingAccount { get; set; }
        public string RefundReason { get; set; }
        public string RefundAdminRemarks { get; set; }
        public string StatusCode { get; set; }
        public string StatusCodeName { get; set; }
        public string AdminRejectReason { get; set; }
        
    }

    public class RefundScienario
    {
        public const int RefundFeesByEvvalix = 1;
        public const int RefundFeesByBeneficary = 2;
    }
}
