/*
 * Wizard page driven entirely by the ScientificCommManagementVm the caller passes in.
 */
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Ibda.ScientificCommittees
{
    public class ScientificCommView: WizardContainerView
    {

        public ScientificCommView(ScientificCommManagementVm vm) : base(vm)
        {

        }
    }
}
