/*
 * Loads the print types from the printing service the first time the page appears and exposes them
 * as a bindable property. The print command joins the selected type IDs with commas. It encrypts
 * that string and the current user's ID in parallel through the Ibda service. It then opens a web
 * page whose URL carries both encrypted values as query parameters.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.IbdaService;
using RenbeBex.UserControls;
using RenbeBex.Views.WebViews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.PrintProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintProfileView : ContentPage
    {
        private List<PrintType> _printTypes;

        public PrintProfileView()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            // Returning early keeps the existing list objects, and with them their IsSelected
            // flags, when the page reappears.
            if(PrintTypes != null && PrintTypes.Count > 0)
            {
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var printingClient = new PrintingClient();

                var response = await printingClient.GetPrintingTypesAsync();

                // PrintTypes is set only when the response passes the check, so on failure it
                // stays null and the next appearance tries again.
                if(await SharedCommands.CheckApiResponse(response,
                    "OPP00|RES00|RES-1|RES02"))
                {
                    PrintTypes = response.ResultObject;
                }

                return 0;
            });

            base.OnAppearing();
        }

        public List<PrintType> PrintTypes
        {
            get { return _printTypes; }
            set
            {
                // For a List this is a reference comparison, so reassigning the same instance
                // raises no PropertyChanged.
                if (value == _printTypes)
                {
                    return;
                }

                _printTypes = value;
                OnPropertyChanged();
            }
        }

        public AsyncCommand PrintCommand
        {
            get
            {
                // The getter builds a new command on every read.
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var client = new IbdaService();

                        var selectedTypes = PrintTypes.Where(x => x.IsSelected);

                        // Selected IDs "3" and "7" give "3,7". With none selected, DefaultIfEmpty
                        // yields a single null, which Aggregate returns unchanged, and the next
                        // line replaces it with "-1".
                        var typesConcat = selectedTypes.Select(x => x.PrintingTypeId).DefaultIfEmpty().Aggregate((x, y) => x + "," + y);

                        var userIdResponse = client.EncryptData(SharedStatuses.Ibda.IbdaUser.ID.ToString());
                        var typeIDsResponse = client.EncryptData(typesConcat ?? "-1");

                        // Result is read only after both encryptions have finished.
                        await Task.WhenAll(userIdResponse, typeIDsResponse);
                        
                        // Both values are escaped so they stay intact as query values.
                        var url = $"https://services.evvalix.example/Users/EPortfolio/Users/Pages/PrintUserProfile.aspx?typeIDs={ Uri.EscapeDataString(typeIDsResponse.Result.ResultObject.ToString())}&usid={ Uri.EscapeDataString(userIdResponse.Result.ResultObject.ToString())}";

                        await SharedStatuses.NavigationService.PushAsync(new NewWebPage(TranslateExtension.Translate("Print the mass file"), url));

                        return 0;
                    });
                });
            }
        }
    }
}
