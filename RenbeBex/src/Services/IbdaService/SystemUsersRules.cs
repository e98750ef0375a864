/*
 * Role identifiers numbered 1 to 12, with None at -1 so that having no role never matches any real
 * role value.
 */
namespace RenbeBex.Services.IbdaService
{
    public enum SystemUsersRules
    {
        SystemAdmin = 1,
        TrainerOfficial = 2,
        TrainerOfficialAdmin = 3,
        EducationalManagementAdminDirectors = 4,
        EducationalManagementAdminCoordinators = 5,
        EducationalAreaAdmin = 6,
        AdminTradingCoordinators = 7,
        EvvalixCoordinators = 8,
        Arbitrator = 9,
        VolunteerArbitrator = 10,
        ScientificCommittee = 11,
        EvaluatorOfCentralExhibition = 12,
        None = -1,
    }
}
