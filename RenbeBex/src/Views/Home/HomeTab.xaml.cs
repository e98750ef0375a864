/*
 * Shows a panel of service cards and reloads services each time the binding context changes; on
 * tablets each card is narrowed to about half the screen width.
 */
using RenbeBex.ViewModels.Home;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeTab : ContentView
    {
        public HomeTab()
        {
            // Subscribing before InitializeComponent means a binding context change raised during
            // it also triggers the load.
            BindingContextChanged += HomeTab_BindingContextChanged;
            InitializeComponent();
            BindableLayout.SetItemTemplate(ServicesPanel, new DataTemplate(() =>
            {

                UserControls.ServicesTemplateCard card = new UserControls.ServicesTemplateCard();
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    // Half the screen width minus 30, so a screen width of 800 gives 370.
                    card.WidthRequest = (Common.AppSettings.ScreenWidth / 2) - 30;
                }
                return card;
            }));
        }

        private async void HomeTab_BindingContextChanged(object sender, System.EventArgs e)
        {
            // When Vm is null, no load runs.
            if (Vm != null)
            {
                await Vm.LoadServices();
            }
        }
    }
}
