/*
 * Query options for searching releases. Its string fields default to empty strings rather than
 * null, so unset ones serialize as "", while the int fields default to 0.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ReleaseSearchOptions
    {
        public int pageIndex { get; set; }
        public int pagelength { get; set; }
        public string orderBy { get; set; } = "";
        public string whereCondition { get; set; } = "";
        public string includes { get; set; } = "";
        public int releaseId { get; set; }
        public int projectId { get; set; }
        public int releaseStatusId { get; set; }
        public string projectCode { get; set; } = "";
    }
}
