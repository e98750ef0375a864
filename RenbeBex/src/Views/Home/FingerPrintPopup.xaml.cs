/*
 * Defines a popup page on Rg.Plugins.Popup's PopupPage; its empty constructor adds no content or
 * behaviour.
 */
using FFImageLoading.Svg.Forms;
using RenbeBex.CustomRender;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    public class FingerPrintPopup : PopupPage
    {
        public FingerPrintPopup()
        {
        }
    }
}
