/*
 * Project registration wizard page: wraps the given landing page in a new
 * IbdaProjectRegistrationVm and hands it to NewWizardContainerView, which supplies all page
 * behaviour.
 */
using RenbeBex.MarkupExtension;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Service;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace RenbeBex.Views.Ibda.Registration
{
    public class IbdaProjectRegistrationView: NewWizardContainerView
	{
		public IbdaProjectRegistrationView(IbdaServiceLandingPage ibdaLandingVm) : base(new IbdaProjectRegistrationVm(ibdaLandingVm))
		{
			
		}
	}
}
