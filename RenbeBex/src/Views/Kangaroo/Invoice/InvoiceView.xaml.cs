/*
 * Shows a bill on a page and, on a button click, fetches payment instructions once, caches them on
 * the page and opens a popup with them. The fetch runs inside ServiceCaller.CallServiceFunction,
 * and the response is kept only if CheckApiResponse accepts it against the listed codes.
 */
using RenbeBex.Services;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.Services.PaymentService;
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.Invoice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceView : ContentPage
    {
        private BillsViewModel _bill;

        public InvoiceView(BillsViewModel invoiceResponseResultObject)
        {
            Bill = invoiceResponseResultObject;

            InitializeComponent();
        }

        public PaymentInstructionsDTO PaymentInstructions { get; set; }

        public BillsViewModel Bill
        {
            get => _bill;
            set
            {
                // Assigning the same instance again raises no change notification.
                if (value == _bill)
                    return;

                _bill = value;
                OnPropertyChanged();
            }
        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Get payment instructions.
                if (PaymentInstructions == null)
                {
                    var client = new PaymentsClient();

                    var response = await client.GetPaymentInstructionsAsync();

                    var checkApiResponse = await Helpers.SharedCommands.CheckApiResponse(response,
                        "OPP00|RES00|RES-1|RES02");

                    if (checkApiResponse)
                        PaymentInstructions = response.ResultObject;
                }

                // The 0 is only the lambda's result and is not read here.
                return 0;
            });

            // Checked after the call, so cached instructions also open the popup, and a failed
            // fetch opens nothing.
            if (PaymentInstructions != null)
            {
                await SharedStatuses.NavigationService.PushPopupAsync(new PaymentInstructionsPopup(PaymentInstructions));
            }
        }
    }
}
