/*
 * Describes a release record for a project: its mode and state codes, who created and modified it,
 * and a set of per-field flags. Each bool is named after a Project field, such as ProjectPlan or
 * SupervisorEmail, but holds only true or false, never that field's value.
 */
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ProjectRelease
    {
        public long Id { get; set; }
        /// <summary>
        /// ReleaseMode and ReleaseState are raw integer codes whose meanings are not defined in
        /// this class.
        /// </summary>
        public int ReleaseMode { get; set; }
        public int ReleaseState { get; set; }
        public long ProjectId { get; set; }
        public string ProjectCode { get; set; }
        /// <summary>
        /// Even members named like IDs, such as ProjectDomainId, are bools here.
        /// </summary>
        public bool ProjectTitleArEn { get; set; }
        public bool ProjectDomainId { get; set; }
        public bool ProjectStartDate { get; set; }
        public bool ArabicSummeryArEn { get; set; }
        public bool ProjectPlan { get; set; }
        public bool ProjectDomainDetailId { get; set; }
        public bool SupervisorName { get; set; }
        public bool SupervisorMobile { get; set; }
        public bool SupervisorEmail { get; set; }
        public bool ProjectItems { get; set; }
        public bool Attachments { get; set; }
        public bool IsContainProduct { get; set; }
        public bool IsApplyTest { get; set; }
        public bool IsProjectComplementary { get; set; }
        public bool IsHavingTrainingInResearchAndInnovation { get; set; }
        public bool IsOutputsOfEvvalixSummerPrograms { get; set; }
        public bool ProjectWritingLanguage { get; set; }
        public bool ExecutingAgencyName { get; set; }
        public bool SummerProgramId { get; set; }
        public bool ProjectPlanFileUrl { get; set; }
        public bool ReSearchDestination { get; set; }
        public bool SupervisorWorkplace { get; set; }
        public bool AcademicSupervisorName { get; set; }
        public bool AcademicSupervisorMobile { get; set; }
        public bool AcademicSupervisorEmail { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// Created is a required DateTime, while ModifiedBy and Modified are nullable and may stay
        /// null.
        /// </summary>
        public DateTime Created { get; set; }
        public long? ModifiedBy { get; set; }
        public DateTime? Modified { get; set; }

        /// <summary>
        /// The navigation members are virtual and untyped (object), so no shape is imposed on them.
        /// </summary>
        public virtual object ReleaseModeNavigation { get; set; }
        public virtual object ReleaseStateNavigation { get; set; }
        public virtual ICollection<object> ProjectsReleasesLogs { get; set; }
    }
}
