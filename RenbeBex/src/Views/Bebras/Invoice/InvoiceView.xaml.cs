/*
 * Shows one bill and, when the button is clicked, loads payment instructions through the payments
 * client, keeps them in PaymentInstructions and opens a popup with them. Later clicks reuse the
 * kept instructions instead of asking the service again.
 */
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.Services.PaymentService;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.Invoice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceView : ContentPage
    {
        #region Fields
        private BillsViewModel _bill;
        #endregion

        public InvoiceView(BillsViewModel invoiceResponseResultObject)
        {
            // Bill is set before InitializeComponent, so the value is already in place when the
            // XAML loads.
            Bill = invoiceResponseResultObject;
            InitializeComponent();
        }

        #region Methods
        public PaymentInstructionsDTO PaymentInstructions { get; set; }
        #endregion


        #region Properties
        public BillsViewModel Bill
        {
            get => _bill;
            set
            {
                // An equal value returns early, so no change notification is raised.
                if (value == _bill)
                    return;
                _bill = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #region Methods



        private async void Button_OnClicked(object sender, EventArgs e)
        {

            await Services.ServiceCaller.CallServiceFunction<int>(async () =>
            {
                // If the response check fails, this stays null and the next click tries again.
                if (PaymentInstructions == null)
                {
                    PaymentsClient client = new PaymentsClient();
                    ApiResultOfPaymentInstructionsDTO response = await client.GetPaymentInstructionsAsync();
                    if (await Helpers.SharedCommands.CheckApiResponse(response))
                    {
                        PaymentInstructions = response.ResultObject;
                    }
                }
                // The int result is discarded; 0 only satisfies the generic call.
                return 0;

            });

            // A failed or skipped fetch leaves this null, so no popup opens.
            if (PaymentInstructions != null)
            {
                await Services.SharedStatuses.NavigationService.PushPopupAsync(new PaymentInstructionsPopup(PaymentInstructions));
            }


        }
        #endregion
    }
}
