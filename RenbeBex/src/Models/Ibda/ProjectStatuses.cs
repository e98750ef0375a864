/*
 * Project statuses numbered consecutively from New at 1, each member one above the last, so
 * Reviewed is 2 and PendingAttachedProjectForms is 19.
 */
using RenbeBex.Services.IbdaService;

namespace RenbeBex.Models.Ibda
{
    public enum ProjectStatuses
    {
        /// <summary>
        /// Inserting or reordering members shifts every later number and changes what stored values
        /// mean.
        /// </summary>
        New =1,
        Reviewed,
        Excluded,
        Assigned,
        UnderAbitration,
        Abitrated,
        AssignedToArbitratorAdmin,
        PartialAbitration,
        FullAbitration,
        NominatedFromArbitration,
        NominatedForFinalFiltering,
        AssignedToEvvalixCoordinators,
        NominatedFNominatedToCentralExhibitions,
        PendingApprovalOfScientificCommittee,
        ReturnedFromScientificCommittee,
        RejectedFormScientificCommittee,
        AcceptedFormScientificCommittee,
        EvaluatedInCentralExhibitions,
        PendingAttachedProjectForms
    }
}
