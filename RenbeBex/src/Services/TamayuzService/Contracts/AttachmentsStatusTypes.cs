/*
 * Same codes AST01 to AST03 as the CompleteProfile class, without the Ibda AST04 Returned code.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
    public static class AttachmentsStatusTypes
    {
        public const string PendingApproval = "AST01";
        public const string Published = "AST02";
        public const string Rejected = "AST03";
    }
}
