/*
 * Shows the signed-in user's consultations and lets the user open, edit, delete, search or request
 * them, each action pushing a page through SharedStatuses.NavigationService. The Consultations
 * list is replaced whole after the first load, after a successful delete, or when the search page
 * reports results. Assigning it raises a property change so bindings refresh. The host calls
 * OnAppearing to start the first load, which happens only once.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.ShawerService;
using RenbeBex.Views.Service;
using RenbeBex.Views.Shawer.ConsultationReadView;
using RenbeBex.Views.Shawer.Registration;
using RenbeBex.MarkupExtension;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyConsultationsView : StackLayout
	{
		#region Properties

		private ObservableCollection<Consultation> _consultations;
        #endregion

        public MyConsultationsView ()
		{
			InitializeComponent ();
			AttachRowTemplate();
        }

        /// <summary>
        /// Each read of this property builds a new command. It passes null where UpdateCommand
        /// passes the selected consultation to the same view and service type.
        /// </summary>
        public AsyncCommand RequestConsultationCommand { get => new AsyncCommand(async () =>
        {
            await SharedStatuses.NavigationService.PushAsync(new ServicePage(new NewConsultationView(new NewConsultationVm(null)), ServiceType.ShawerAddConsultation));
        }); }
        public Command SearchForConsultationCommand
        {
            get => new Command(() =>
            {
                FilterConsultationsPage page;
                // The page is captured in the push call so SearchDone can be subscribed. The push
                // is not awaited.
                SharedStatuses.NavigationService.PushAsync(page = new FilterConsultationsPage());
                // The results replace the list, then the filter page is popped.
                page.SearchDone += consultations =>
                {
                    Consultations = new ObservableCollection<Consultation>(consultations);
                    SharedStatuses.NavigationService.PopAsync();
                    // The empty-list text is set only for an empty result; otherwise the label
                    // keeps its current text.
                    if (!consultations.Any())
                    {
                        EmptyListLabel.Text = TranslateExtension.Translate("There is no advice that meets the conditions of the search.");
                    }
                };
            });
        }

        /// <summary>
        /// The check compares references, so assigning the same collection instance raises no
        /// notification.
        /// </summary>
        public ObservableCollection<Consultation> Consultations { get => _consultations; set { if (value == _consultations) return; _consultations = value; OnPropertyChanged(); } }

        public IAsyncCommand<Consultation> DisplayCommand => new AsyncCommand<Consultation>(async (parameter) =>
        {
            await SharedStatuses.NavigationService.PushAsync(new ConsultationReadView.ConsultationReadView(parameter));
        });
        public IAsyncCommand<Consultation> UpdateCommand => new AsyncCommand<Consultation>(async (parameter) =>
        {
            var page = new ServicePage(new NewConsultationView(new NewConsultationVm(parameter)), ServiceType.ShawerAddConsultation);
            await SharedStatuses.NavigationService.PushAsync(page);
        });
        public IAsyncCommand<Consultation> DeleteCommand => new AsyncCommand<Consultation>(async (parameter) =>
        {
            // Declining the dialog leaves the list and the server untouched.
            if (!await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the consultation?"), TranslateExtension.Translate("Delete the consultation"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")))
                return;

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var c = new ConsultationsClient();

                // A response counts as success only for the listed codes; any other code skips the
                // reload.
                var isResultSucceeded = await SharedCommands.CheckApiResponse(await c.DeleteConsultationAsync(parameter.Id), "OPP00|RES00|RES-1|RES02");
                if (isResultSucceeded)
                {
                    await LoadConsultations();
                }
                return 0;
            });
        });

        /// <summary>
        /// Wraps the plain load in ServiceCaller, which DeleteCommand does not need because it
        /// already runs inside ServiceCaller.
        /// </summary>
        private async Task LoadConsultationsWithLoader() => await ServiceCaller.CallServiceFunction(async () => { await LoadConsultations(); return 0; });
        private async Task LoadConsultations()
        {
            var c = new ConsultationsClient();

            // Only consultations created by the current user with consultation type 4 are
            // requested.
            var response = await c.GetConsultationsAsync(creatorId: SharedStatuses.Ibda.IbdaUser.ID, consultationType: 4);
            var isResultSucceeded = await SharedCommands.CheckApiResponse(response, "RES00|RES-1");
            if (isResultSucceeded)
            {
                // OrderBy sorts ascending by ReadByUser and is stable, so items with equal values
                // keep the server's order.
                Consultations = new ObservableCollection<Consultation>((response.ResultObject.OrderBy(x => x.ReadByUser)));
            }
        }
        private bool _firstLoad = true;
        public async Task OnAppearing()
        {
            // The flag is cleared only after the load finishes, so every later call does nothing.
            if (_firstLoad)
            {
                await LoadConsultationsWithLoader();
                _firstLoad = false;
            }
        }
    }
}
