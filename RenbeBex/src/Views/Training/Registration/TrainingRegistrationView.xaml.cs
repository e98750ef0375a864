/*
 * Declares a wizard container view whose constructor passes its training registration view model
 * straight to the base class.
 */
using RenbeBex.ViewModels.Training;

namespace RenbeBex.Views.Training.Registration
{
    public partial class TrainingRegistrationView : Service.WizardContainerView
    {
        public TrainingRegistrationView(TrainingRegistrationVm vm) : base(vm)
        {
        }
    }
}
