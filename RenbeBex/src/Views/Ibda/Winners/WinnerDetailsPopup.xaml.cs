/*
 * Shows one winner's details in a popup by making the given WinnerData the binding context of its
 * compiled XAML layout.
 */
namespace RenbeBex.Views.Ibda.Winners
{
    #region Using Directives
    using RenbeBex.Common;
    using RenbeBex.Helpers;
    using RenbeBex.Models.Ibda;
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    #endregion Using Directives

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinnerDetailsPopup : PopupPage
    {
        public WinnerDetailsPopup(WinnerData winnerData)
        {
            InitializeComponent();

            // The XAML bindings take their values from this object.
            BindingContext = winnerData;
        }
    }
}
