/*
 * Wizard container that opens with a new CompleteDataViewModel on each construction.
 */
using RenbeBex.Views.Service;

namespace RenbeBex.Views.CompleteProfile
{
    public class CompleteDataView : NewWizardContainerView
    {
        public CompleteDataView() : base(new CompleteDataViewModel())
        {
        }
    }
}
