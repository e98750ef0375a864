/*
 * Replaces the page's loading indicator with the login content once the shared authentication
 * header has been set successfully.
 */
using RenbeBex.Services;
using Microsoft.AppCenter.Analytics;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.LoginView
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage
    {
		public LoginPage()
		{
            InitializeComponent ();
        }
        protected override async void OnAppearing()
        {
            var result = await SharedStatuses.SetAuthenticationHeader();

            // A failed header setup leaves the current content in place.
            if (!result) return;

            // Swaps only while the indicator is still shown, so later appearances keep the
            // existing content.
            if (this.Content is ActivityIndicator)
            {
                var content = new LoginPageContent();
                await Task.Delay(300);
                this.Content = content;
                base.OnAppearing();
            }
        }
    }
}
