/*
 * Shows alert text in a popup page and exposes a command that closes the popup through the shared
 * navigation service.
 */
using RenbeBex.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Alerts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertDetailsPopup : PopupPage
    {
        public AlertDetailsPopup(string alertDetails)
        {
            InitializeComponent();

            // AlertContent exists only after InitializeComponent loads the XAML, so this
            // assignment must follow that call.
            AlertContent.Text = alertDetails;
        }

        public ICommand HidePopup
        {
            get
            {
                return new Command(() =>
                SharedStatuses.NavigationService.PopPopupAsync());
            }
        }
    }
}
