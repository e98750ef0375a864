/*
 * Repeats the service-layer Ibda codes AST01 to AST04, including Returned as AST04.
 */
namespace RenbeBex.ViewModels.Ibda
{
    public static class AttachmentsStatusTypes
    {
        public const string PendingApproval = "AST01";
        public const string Published = "AST02";
        public const string Rejected = "AST03";
        public const string Returned = "AST04";
    }
}
