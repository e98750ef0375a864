/*
 * Hosts the registration view model inside the shared wizard container view and adds no behavior
 * of its own.
 */
using RenbeBex.Views.Service;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    public class InternationalProgramsRegistrationView : NewWizardContainerView
    {
        public InternationalProgramsRegistrationView(InternationalProgramsRegistrationVm vm) : base(vm)
        {
        }
    }
}
