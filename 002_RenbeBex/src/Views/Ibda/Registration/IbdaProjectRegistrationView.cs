using RenbeBex.MarkupExtension;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps.ProjectSteps;
using RenbeBex.Views.Service;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps.UploadDocSteps.ProjectRegistration;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps.BudgetSteps;
using RenbeBex.NativeDependencyServices;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps.ProjectSite;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps.UploadDocSteps.AchievementPlan;
using RenbeBex.Views.Ibda.Registration.RegistrationSteps.UploadDocSteps.IdeaDocument;

namespace RenbeBex.Views.Ibda.Registration
{
    /// <summary>
    /// Project registration wizard on the newer wizard container, driven by an
    /// IbdaProjectRegistrationVm built from the landing page.
    /// </summary>
    public class IbdaProjectRegistrationView: NewWizardContainerView
	{
		/// <summary>
		/// A new view model is made per construction, so each opening starts with fresh wizard
		/// state.
		/// </summary>
		public IbdaProjectRegistrationView(IbdaServiceLandingPage ibdaLandingVm) : base(new IbdaProjectRegistrationVm(ibdaLandingVm))
		{
			
		}
	}
}
