/*
 * Hosts a new or edited consultation's view model in the shared wizard container.
 */
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Shawer.Registration;

public class NewConsultationView : WizardContainerView
{
	public NewConsultationView(NewConsultationVm vm) : base(vm)
	{

	}
}
