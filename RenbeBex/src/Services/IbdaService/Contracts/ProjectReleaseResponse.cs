/*
 * Response envelope for release searches: one page of releases, paging totals, a success flag, a
 * message and untyped errors.
 */
using System.Collections.Generic;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ProjectReleaseResponse
    {
        public List<ProjectRelease> List { get; set; }
        public ProjectReleasePaging ResultPaging { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Errors { get; set; }
    }
}
