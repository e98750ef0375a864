/*
 * Three string constants give the codes for the suspended, accepted and rejected exemption states.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public class ExemptionStatus
    {
        public const string ExemptionStatusCode_Suspended = "ESC01";
        public const string ExemptionStatusCode_Accepted = "ESC02";
        public const string ExemptionStatusCode_Rejected = "ESC03";
    }
}
