/*
 * Lets the user pick a language in a popup, starting from the stored setting. Saving writes the
 * culture name and a matching flow direction to settings, closes the popup, then swaps the top
 * page for a new home page.
 */
using System.Globalization;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.UserControls;
using RenbeBex.Views.Home;

namespace RenbeBex.Views.Account.AcountTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeLanguage : PopupPage
    {
        public ChangeLanguage()
        {
          
            InitializeComponent();
            CurrentLanguage = CultureInfo.GetCultureInfo(AppSettings.CurrentLanguage);

        }

        private CultureInfo _currentLanguage;

        public CultureInfo CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                _currentLanguage = value;
                // Passing null raises change notification for every property, so all bindings on
                // the page refresh.
                OnPropertyChanged(null);
            }
        }

        private async void SaveLanguage_OnClicked(object sender, System.EventArgs e)
        {
            AppSettings.CurrentLanguage = CurrentLanguage.Name;
            // Only the exact name "ar" gives right-to-left; a regional name such as "ar-SA" stays
            // left-to-right.
            AppSettings.FlowDirection = CurrentLanguage.Name == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            // The popup is closed before the top page is replaced.
            await SharedStatuses.NavigationService.PopPopupAsync();
            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new HomePage(),1);
         
        }
    }
}
