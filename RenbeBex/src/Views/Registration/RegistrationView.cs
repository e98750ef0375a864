/*
 * A registration wizard view that passes its view model to the base container, which holds all
 * behaviour.
 */
using RenbeBex.ViewModels.Registration;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Views.Registration
{
    public class RegistrationView : Service.WizardContainerView
    {
        /// <summary>
        /// When vm is null, a new RegistrationVm is created, so the base never receives null.
        /// </summary>
        public RegistrationView(RegistrationVm vm = null)
            : base(vm ?? new RegistrationVm())
        {

        }
    }
}
