/*
 * Loads the current user's participation records into a bindable collection and offers a command
 * that opens a certificate verification page for a chosen record. The constructor creates an empty
 * list, builds the component, then starts loading on the main thread. Loading swaps in a whole new
 * filtered collection through the property setter, which raises the change notification.
 */
using RenbeBex.Helpers;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Participations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class _ParticipationView : ContentView
    {
        private ObservableCollection<UserRassedData> _rassedSystemList;
        public _ParticipationView()
        {
            // Set before InitializeComponent so the list is never null once the component exists.
            RassedSystemList = new ObservableCollection<UserRassedData>();
            InitializeComponent();
            LoadAwardsWithLoader();

        }


        public ObservableCollection<UserRassedData> RassedSystemList
        {
            get { return _rassedSystemList; }
            set
            {
                // Assigning the same instance raises no notification.
                if (value == _rassedSystemList)
                    return;

                _rassedSystemList = value;
                OnPropertyChanged(nameof(RassedSystemList));
            }
        }

        public IAsyncCommand<UserRassedData> PrintParticipationCommand
        {
            get
            {
                // Each read of this property builds a new command instance.
                return new AsyncCommand<UserRassedData>(async (participation) =>
                {
                    await Services.ServiceCaller.CallServiceFunction(async () =>
                    {
                        var service = new Services.IbdaService.IbdaService();
                        var id = participation.TransactionEncID;
                        // The record's TransactionEncID is appended as the trnID query value.
                        await Launcher.OpenAsync(new System.Uri("https://www.portal.example/Pages/VerifyCertificate.aspx?ctid=CERTIFICATE_TYPE_ID&trnID=" + id));

                        return 0;
                    });
                });
            }
        }


        private async Task LoadAwardsWithLoader()
        {
            // Loading runs in a main-thread callback, and any exception from LoadAwards is caught
            // and ignored there.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await LoadAwards();
                }

                catch { }
            });
        }

        private async Task LoadAwards()
        {
            var apiResult = await new EPortfolioUserClient().GetRassedUserDataAPIV2Async(RenbeBex.Services.SharedStatuses.Taarrof.TaarrofUser.ID, null, null);
            // The list is replaced only when CheckApiResponse accepts the result against the
            // "RES00|RES-1" codes.
            if (await SharedCommands.CheckApiResponse(apiResult, "RES00|RES-1"))
            {
                // Records with a null or empty Title are dropped, so three records with one blank
                // title yield two.
                RassedSystemList = new ObservableCollection<UserRassedData>(apiResult?.ResultObject?.Where(c => !string.IsNullOrEmpty(c.Title)).ToList());
            }

        }

    }
}
