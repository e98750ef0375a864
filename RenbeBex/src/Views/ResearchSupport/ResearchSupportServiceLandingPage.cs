/*
 * Supplies the research support landing screen to the shared landing page base. It sets a
 * translated service name and leaves the image and introduction null. It also hands the base a
 * function that builds the menu entries, each pairing a command with a translated label.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.MarkupExtension.TranslateExtension;
using static RenbeBex.Services.SharedStatuses;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using RenbeBex.Views.LandingView;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Views.ResearchSupport
{
    public class ResearchSupportServiceLandingPage : ServiceLandingPageBase
    {
        /// <summary>
        /// Expression-bodied, so every read builds a new Command from the shared factory instead of
        /// reusing one instance.
        /// </summary>
        public Command RequestInformationSupport => SharedCommands.OpenServiceCommand(ServiceType.ResearchSupportInformationRequest);
        public Command RequestConsultationSupport => SharedCommands.OpenServiceCommand(ServiceType.ResearchSupportConsultationRequest);
        public Command RequestFinancialSupport => SharedCommands.OpenServiceCommand(ServiceType.ResearchSupportFinancialRequest);
        /// <summary>
        /// The push task is not awaited, so errors from navigation are not observed here.
        /// </summary>
        public Command OpenMyResearchRequestsPage => new Command(() => NavigationService.PushAsync(new MyRequestsView()));



        public override string ServiceName => "Research support".Translate();
        public override ImageSource InfoGraphicImage => null;
        public override string HtmlIntroduction => null;

        /// <summary>
        /// Returns true on every read, whatever has loaded before.
        /// </summary>
        public override bool IsFirstLoad => true;
        public override Func<Task<List<CommandData>>> LoadCommandsFunction => LoadCommands;

        public override string AlertMessage { get; set; }

        /// <summary>
        /// Completes synchronously through Task.FromResult and builds a fresh five-entry list on
        /// each call, kept in this order.
        /// </summary>
        private Task<List<CommandData>> LoadCommands()
        {
            return Task.FromResult(new List<CommandData>
            {
                new CommandData(new Command(() => NavigationService.PushAsync(new AboutResearchSupport())), "About The Service".Translate()),
                new CommandData(OpenMyResearchRequestsPage, "My requests".Translate()),
                new CommandData(RequestInformationSupport, "Information Support Request".Translate()),
                new CommandData(RequestConsultationSupport, "Consultation Request".Translate()),
                new CommandData(RequestFinancialSupport, "Request for material support".Translate()),
            });
        }
    }
}
