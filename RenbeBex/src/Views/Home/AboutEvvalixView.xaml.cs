/*
 * Code-behind for a XAML page that sets a label's alignment per platform and offers a command that
 * opens a contact page.
 */
using System;
using RenbeBex.Helpers;
using static RenbeBex.Services.SharedStatuses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutEvvalixView : ContentPage
    {
        public AboutEvvalixView()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates ContentLabel; iOS gets end alignment,
            // other platforms start.
            ContentLabel.HorizontalTextAlignment = Device.RuntimePlatform == "iOS" ? TextAlignment.End : TextAlignment.Start;
        }


        /// <summary>
        /// The getter builds a new AsyncCommand on every read.
        /// </summary>
        public IAsyncCommand OpenContactUsCommand => new AsyncCommand(async () =>
        {
            await NavigationService.PushAsync(new ContactUsView());
        });

    }
}
