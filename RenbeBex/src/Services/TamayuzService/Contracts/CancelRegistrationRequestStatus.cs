/*
 * Constant string codes for the pending, approved and rejected states of cancellation requests.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
   public class CancelRegistrationRequestStatus
    {
        public const string Pending = "CRS01";
        public const string Approved = "CRS02";
        public const string Rejected = "CRS03";

    }
}
