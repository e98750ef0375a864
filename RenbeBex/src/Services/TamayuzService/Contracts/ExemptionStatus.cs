/*
 * Names five ExemptionStatusCode values, ESC01 to ESC05, as compile-time string constants for code
 * comparisons.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class ExemptionStatus
    {
        public const string ExemptionStatusCode_Suspended = "ESC01";
        public const string ExemptionStatusCode_Accepted = "ESC02";
        public const string ExemptionStatusCode_Rejected = "ESC03";
        public const string ExemptionStatusCode_Returned = "ESC04";
        public const string ExemptionStatusCode_Cancel = "ESC05";
    }
}
