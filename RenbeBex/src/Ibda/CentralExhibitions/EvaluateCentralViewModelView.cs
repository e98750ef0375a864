/*
 * Wraps an EvaluateCentralViewModel in the wizard container view, adding no behavior of its own.
 */
using RenbeBex.Views.Service;

namespace RenbeBex.Ibda.CentralExhibitions
{
    public class EvaluateCentralViewModelView : WizardContainerView
    {
        /// <summary>
        /// The view model is handed unchanged to the base constructor.
        /// </summary>
        public EvaluateCentralViewModelView(EvaluateCentralViewModel vm) : base(vm)
        {
        }
    }
}
