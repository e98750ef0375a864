/*
 * String codes for verification request states, compared through ToInt with the status Id that the
 * server returns.
 */
namespace RenbeBex.Views.Account.ConfirmationViews
{
    public class RegistrationIdentityVerificationRequestsStatus
    {
        public const string Pending = "1";
        public const string Accepted = "2";
        public const string Returned = "3";
        public const string Rejected = "4";
        public const string updated = "5";
    }
}
