/*
 * Attachment status codes AST01 to AST04; as const strings, their values are copied into callers
 * at compile time.
 */
namespace RenbeBex.Services.IbdaService
{
    public static class AttachmentsStatusTypes
    {
        public const string PendingApproval = "AST01";
        public const string Published = "AST02";
        public const string Rejected = "AST03";
        public const string Returned = "AST04";
    }
}
