/*
 * Names five payment status codes, SPS01 to SPS05, as string constants.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class PaymentStatus
    {
        public const string NotPaid = "SPS01";
        public const string Paid = "SPS02";
        public const string Exempt = "SPS03";
        public const string Pending = "SPS04";
        public const string Returned = "SPS05";
    }
}
