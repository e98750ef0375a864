/*
 * Describes one arbitrator's review of a project, and separately the filters for listing projects
 * assigned to an arbitrator. ProjectArbitration links the arbitrator, the project and a status,
 * and records each finding as a nullable bool, most of them with a notes string. The nomination
 * and reason flags notify bound views through SetProperty, while the other members are plain
 * properties. ProjectAssignForArbitratorArgs gathers optional filters, most of them nullable so
 * they can be left unset.
 */
using RenbeBex.Models;
using RenbeBex.ViewModels.Ibda;
using System.Collections.Generic;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ProjectArbitration : NotifyPropertyChange
    {
        public int? ID { get; set; }
        public SystemUser Arbitrator { get; set; }
        public Project Project { get; set; }
        public ArbitratorStatusLookup ArbitrationStatus { get; set; }
        public string ArbitrationNotes { get; set; }
        public bool? IsValidDomain { get; set; }
        public ProjectDomain SuggestedProjectDomain { get; set; }
        public bool? CanContinue { get; set; }
        public bool? IsMedicalAbuse { get; set; }
        public bool? IsNoApproval { get; set; }
        public string MedicalAbuseNotes { get; set; }
        public string NoApprovalNotes { get; set; }
        public bool? IsAnimalManipulation { get; set; }
        public string AnimalManipulationNotes { get; set; }
        public string RepeatedProjectNotes { get; set; }
        public string OtherReasonNotes { get; set; }
        public bool? IsValidForTrading { get; set; }
        /// <summary>
        /// The nomination is held as an int?, not a bool, and IsNominatedforIbdaFinalFairStr is set
        /// separately rather than derived from it.
        /// </summary>
        int? _IsNominatedforIbdaFinalFair;
        public int? IsNominatedforIbdaFinalFair
        {
            get => _IsNominatedforIbdaFinalFair;
            set => SetProperty(ref _IsNominatedforIbdaFinalFair, value);
        }
        public string IsNominatedforIbdaFinalFairStr { get; set; }

        // Arbitrator Reasons
        bool? _IsRepeatedProject;
        public bool? IsRepeatedProject { get => _IsRepeatedProject; set => SetProperty(ref _IsRepeatedProject, value); }
        bool? _IsUnCompletedIdea;
        public bool? IsUnCompletedIdea { get => _IsUnCompletedIdea; set => SetProperty(ref _IsUnCompletedIdea, value); }
        bool? _IsNotApplicable;
        public bool? IsNotApplicable { get => _IsNotApplicable; set => SetProperty(ref _IsNotApplicable, value); }
        bool? _IsOtherReason;
        public bool? IsOtherReason { get => _IsOtherReason; set => SetProperty(ref _IsOtherReason, value); }

        /// <summary>
        /// Typed as object, so its shape is not checked here.
        /// </summary>
        public object ArbitrationData { get; set; }
        public List<ArbitratorProjectCriteriaResults> ArbitratorProjectCriteriaResults { get; set; }
    }

    public class ProjectAssignForArbitratorArgs
    {
        public long arbitratorUserID { get; set; }
        public string projectCode { get; set; }
        public string projectTypeCode { get; set; }
        public int? projectStatusID { get; set; }
        public int? projectDomainID { get; set; }
        /// <summary>
        /// Defaults to -1 rather than 0 when the caller does not set it.
        /// </summary>
        public int projectID { get; set; } = -1;
        public int? arbitratorAssignProjectID { get; set; }
        /// <summary>
        /// totalFrom and totalTo are both nullable and can be left null independently.
        /// </summary>
        public int? totalFrom { get; set; }
        public int? totalTo { get; set; }
    }
}
