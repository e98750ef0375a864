/*
 * Student is set to 1, so ScientificCommittee implicitly becomes 2.
 */
using RenbeBex.Services.IbdaService;

namespace RenbeBex.Models.Ibda
{
    public enum CurrentUserType
    {
        Student = 1,
        ScientificCommittee
    }
}
