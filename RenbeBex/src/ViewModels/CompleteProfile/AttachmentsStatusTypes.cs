/*
 * Attachment status codes AST01 to AST03, matching the first three Ibda codes.
 */
namespace RenbeBex.ViewModels.CompleteProfile
{
    public static class AttachmentsStatusTypes
    {
        public const string PendingApproval = "AST01";
        public const string Published = "AST02"; 
        public const string Rejected = "AST03";
    }
}
