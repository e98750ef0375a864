using Rg.Plugins.Popup.Pages;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// The alert popup the app keeps in AppSettings.AlertPopup; the alerts themselves are shown
    /// through NewAlertAsync.
    /// </summary>
    public class AlertPopup : PopupPage
    {
    }
}
