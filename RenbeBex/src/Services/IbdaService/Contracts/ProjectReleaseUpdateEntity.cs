/*
 * Request body that changes a release's status and records who modified it and when.
 */
using System;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ProjectReleaseUpdateEntity
    {
        public int releaseId { get; set; }
        public int releaseStatusId { get; set; }
        public int modifiedBy { get; set; }
        public DateTime modifiedOn { get; set; }

    }
}
