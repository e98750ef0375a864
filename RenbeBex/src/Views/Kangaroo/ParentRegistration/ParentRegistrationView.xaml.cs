/*
 * Parent registration wizard screen; it only passes its view model to the WizardContainerView
 * base.
 */
using RenbeBex.ViewModels.Kangaroo;
using Xamarin.Essentials;
using Xamarin.Forms;
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Kangaroo.ParentRegistration
{
    public class ParentRegistrationView : WizardContainerView
    {
        /// <summary>
        /// The constructor adds no logic of its own.
        /// </summary>
        public ParentRegistrationView(ParentRegistrationVm vm) : base(vm)
        {
        }
    }
}
