/*
 * Displays an AlertsOtherDetails object in a popup page, with the XAML layout bound to it.
 */
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Alerts {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertsOtherDetailsPopup : Rg.Plugins.Popup.Pages.PopupPage {
        public AlertsOtherDetailsPopup(AlertsOtherDetails alertsOtherDetails) {
            // Bindings declared in this page's XAML resolve against the passed object.
            this.BindingContext = alertsOtherDetails;
            this.InitializeComponent();
        }
    }
}
