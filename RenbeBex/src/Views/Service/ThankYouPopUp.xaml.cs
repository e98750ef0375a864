/*
 * Shows a popup with a message label and back button whose texts, given to the constructor, are
 * applied only when the page appears. The button handler and the bindable command both close every
 * open popup through the shared navigation service.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using RenbeBex.Services;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThankYouPopUp : PopupPage
    {
        string _messageText;
        string _backText;

        /// <summary>
        /// Each read builds a new Command instance.
        /// </summary>
        public Command GoBackCommand
        {
            get
            {
                return new Command(() =>
                {
                    SharedStatuses.NavigationService.PopAllPopupAsync(true);
                });
            }
        }


        /// <summary>
        /// Fields stay null here, so the label and button get null text on appearing.
        /// </summary>
        public ThankYouPopUp()
        {
            InitializeComponent();
        }

        public ThankYouPopUp(string messageText,string backText, string title)
        {
            InitializeComponent();

            _messageText = messageText;
            _backText = backText;
        }

        private void BtnBack_Clicked(object sender, EventArgs e)
        {
            SharedStatuses.NavigationService.PopAllPopupAsync(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            LblMessage.Text = _messageText;
            BtnBack.Text = _backText;

            BtnBack.FadeTo(1);

            try
            {
                // All four sides of this value copy are overwritten, so padding becomes 0,0,0,-40
                // whatever the device insets; an exception leaves padding unchanged.
                var safePadding = On<iOS>().SafeAreaInsets();
                safePadding.Top = 0;
                safePadding.Left = 0;
                safePadding.Right = 0;
                safePadding.Bottom = -40;
                this.Padding = safePadding;
            }
            catch (Exception ex)
            {

            }
        }

        protected override void OnDisappearing()
        {

            
        }

    }
}
