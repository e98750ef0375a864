/*
 * Excellence status codes UES01 to UES03 follow the same pending, published and rejected pattern
 * as the AST codes.
 */
namespace RenbeBex.ViewModels.CompleteProfile
{
    public static class UserExcellencesStatusTypes
    {
        public const string PendingApproval = "UES01";
        public const string Published = "UES02"; 
        public const string Rejected = "UES03";
    }
}
