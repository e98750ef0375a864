/*
 * Landing page for the consultation service, offering two commands: open the user's existing
 * consultations, or start a new request. The request command wraps a fresh NewConsultationView and
 * view model in a ServicePage and pushes it onto the shared navigation stack. LoadCommands hands
 * both commands, with their titles, back as an already-completed task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Helpers;
using RenbeBex.Views.LandingView;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General.Contracts;
using Xamarin.Forms;

namespace RenbeBex.Views.Shawer;

public class ShawerServiceLandingPage : ServiceLandingPageBase
{

	/// <summary>
	/// Each run creates a fresh view model with no consultation, so nothing from an earlier request
	/// carries over.
	/// </summary>
	public AsyncCommand RequestConsultationCommand =>
		new(async () =>
		{
			var newConsultationPage = new Service.ServicePage(
				content: new Views.Shawer.Registration.NewConsultationView(new Views.Shawer.Registration.NewConsultationVm()),
				serviceType: ServiceType.ShawerAddConsultation);
			await Services.SharedStatuses.NavigationService.PushAsync(newConsultationPage);
		});


	public ICommand OpenMyConsultationsCommand =>
		SharedCommands.OpenServiceCommand(ServiceType.ConsultationServiceId);

	public override string ServiceName => "Consult".Translate();


	public override ImageSource InfoGraphicImage => null;

	public override string HtmlIntroduction => null;

	public override bool IsFirstLoad => true;

	public override string AlertMessage { get; set; }

	public override Func<Task<List<CommandData>>> LoadCommandsFunction => LoadCommands;

	private Task<List<CommandData>> LoadCommands()
	{
		return Task.FromResult(new List<CommandData>
		{
			new(
				command:OpenMyConsultationsCommand,
				title: "My advice".Translate()),
			new(
				command:RequestConsultationCommand,
				title: "Request a consultation".Translate())

		});
	}
}
