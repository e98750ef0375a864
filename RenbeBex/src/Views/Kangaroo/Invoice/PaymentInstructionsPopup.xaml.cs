/*
 * Shows a popup whose XAML bindings display the given payment instructions, and closes it when its
 * button is clicked.
 */
using System;
using RenbeBex.Helpers;
using RenbeBex.Services.Kangaroo.Contracts;
using static RenbeBex.Services.SharedStatuses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace RenbeBex.Views.Kangaroo.Invoice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentInstructionsPopup : PopupPage
    {
        public PaymentInstructionsPopup(PaymentInstructionsDTO paymentInstructions)
        {
            InitializeComponent();
            // XAML bindings on this page take their values from the passed instructions object.
            BindingContext = paymentInstructions;
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // Removes the popup from the popup stack, returning the user to the page beneath.
            NavigationService.PopPopupAsync(true);
        }
    }
}
