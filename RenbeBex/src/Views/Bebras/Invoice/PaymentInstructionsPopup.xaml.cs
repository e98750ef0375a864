/*
 * Shows a popup whose XAML bindings read from the payment instructions passed in, with a button
 * that closes it by popping the top popup through the shared navigation service.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.Kangaroo.Contracts;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.Invoice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentInstructionsPopup
    {
        public PaymentInstructionsPopup(PaymentInstructionsDTO paymentInstructions)
        {
            InitializeComponent();
            BindingContext = paymentInstructions;
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the popup has
            // finished closing.
            SharedStatuses.NavigationService.PopPopupAsync();
        }
    }
}
