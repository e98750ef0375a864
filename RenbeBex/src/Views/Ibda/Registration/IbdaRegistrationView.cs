/*
 * Registration wizard page: builds an IbdaRegistrationVm from the given landing page and passes it
 * to WizardContainerView, adding no logic of its own.
 */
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
	public class IbdaRegistrationView : WizardContainerView
	{
        public IbdaRegistrationView(IbdaServiceLandingPage ibdaLandingVm): base(new IbdaRegistrationVm(ibdaLandingVm))
        {

		}


    }
}
