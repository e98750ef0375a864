using RenbeBex.MarkupExtension;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Service;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Registration
{
	/// <summary>
	/// Participant registration wizard on WizardContainerView; each instance wraps a new
	/// IbdaRegistrationVm built from the landing page.
	/// </summary>
	public class IbdaRegistrationView : WizardContainerView
	{
        // Opened from the banner (ServicePage) without one, it takes a landing page in its first state (registration shown).
        public IbdaRegistrationView(IbdaServiceLandingPage ibdaLandingVm = null): base(new IbdaRegistrationVm(ibdaLandingVm ?? new IbdaServiceLandingPage()))
        {

		}


    }
}
