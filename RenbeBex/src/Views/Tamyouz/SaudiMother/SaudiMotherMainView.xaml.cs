/*
 * Hosts the Saudi mother verification wizard on NewWizardContainerView, using either a given view
 * model or a newly created one.
 */
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Tamyouz.SaudiMother
{
    public class SaudiMotherMainView : NewWizardContainerView
    {
        public SaudiMotherMainView() : base(new VerifySaudiMotherViewModel())
        {
        }
        public SaudiMotherMainView(VerifySaudiMotherViewModel model) : base(model)
        {
        }
    }
}
