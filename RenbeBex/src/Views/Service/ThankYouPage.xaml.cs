/*
 * Shows a caller-supplied message and back-button label, which the constructor stores and
 * OnAppearing applies to the label and button. Both the button's click handler and GoBackCommand
 * leave the page through NavigationService.PopAsync.
 */
using System;
using static RenbeBex.Services.SharedStatuses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ThankYouPage : ContentPage
    {
        string _messageText;
        string _backText;

        /// <summary>
        /// Leaves both text fields null, so OnAppearing assigns null texts.
        /// </summary>
        public ThankYouPage()
        {
            InitializeComponent();
        }
        public ThankYouPage(string messageText, string backText, string title = "")
        {
            InitializeComponent();
            _messageText= messageText;
            _backText = backText;
            BarTitle.Title = title;
        }

        void BtnBack_Clicked(object sender, EventArgs e)
        {
            NavigationService.PopAsync();

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            LblMessage.Text = _messageText;
            BtnBack.Text = _backText;
            // Animates opacity to 1 over 300 ms; the call is not awaited.
            BtnBack.FadeTo(1, 300);


        }
        public Command GoBackCommand
        {
            get
            {
                // Each get returns a new Command instance.
                return new Command(async () =>
                {
                    await NavigationService.PopAsync();

                });
            }
        }
    }
}
