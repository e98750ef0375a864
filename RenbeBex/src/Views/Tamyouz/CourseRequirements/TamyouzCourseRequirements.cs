/*
 * Hosts the course requirements wizard by handing the base wizard container a new view model built
 * from the given registration.
 */
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.ViewModels;
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Tamyouz.CourseRequirements
{
    public class TamyouzCourseRequirements : NewWizardContainerView
    {
        public TamyouzCourseRequirements(Registeration registration)

            : base(new TamyouzCourseRequirementsVm(registration))
        {
        }
    }
}
