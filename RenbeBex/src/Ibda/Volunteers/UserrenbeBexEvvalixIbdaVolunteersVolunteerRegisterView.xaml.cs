/*
 * Hosts the volunteer registration wizard by handing its view model to the shared
 * WizardContainerView base.
 */
using RenbeBex.Services;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.Volunteers
{
    public class VolunteerRegisterView : WizardContainerView
    {
        public VolunteerRegisterView(VolunteerRegisterViewModel vm) : base(vm)
        {
        }
    }
}
