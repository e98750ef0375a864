/*
 * Paging totals returned with a release list: page length, total records and filtered records.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ProjectReleasePaging
    {
        public int Pagelength { get; set; }
        public int RecordsTotal { get; set; }
        public int RecordsFiltered { get; set; }
    }
}
