/*
 * Shows a web survey for the current app user and one service inside a hybrid web view. ReloadData
 * encrypts the user ID and the service ID with AES, turns each into Base64, swaps the Base64
 * characters '+', '/' and '=' for fixed text, and loads the survey address built from them.
 * ReloadData runs when the popup is built with a service, on every appearance and on refresh.
 * While pages load, a progress bar creeps toward 0.95 and then completes and hides when navigation
 * ends. A script action on the page closes the modal.
 */
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;

namespace RenbeBex.Views.WebViews
{
    public partial class SurveyWebViewPopup : PopupPage
    {
        /// <summary>
        /// Holds the service type as an integer. It stays 0 with the parameterless constructor, so
        /// OnAppearing then builds the address for service 0.
        /// </summary>
        int _serviceId = 0;
        public Command GoBackCommand => new Command(async () =>
        {
            await PopupNavigation.Instance.PopAsync(true);
        });

        public Command RefreshCommand => new Command(async () =>
        {
            // Resets the bar and shows it before reloading, so the 7-second climb starts from
            // empty; HybridWebView_Navigated finishes it.
            progressBar.Progress = 0;
            progressBar.IsVisible = true;
            ReloadData();
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        });

        public Command AcceptedCommand => new Command(async () =>
        {
            await NavigationService.PopModalAsync();
        });

        public SurveyWebViewPopup()
        {
            InitializeComponent();
        }

        public SurveyWebViewPopup(ServicesEnum serviceType)
        {
            _serviceId = (int)serviceType;
            InitializeComponent();
            ReloadData();
        }

        protected override void OnAppearing()
        {
            try
            {
                // Replaces the iOS safe-area insets on every side. Any exception is swallowed, so
                // ReloadData below still runs.
                var thickness = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
                thickness.Top = 0;
                thickness.Left = 0;
                thickness.Right = 0;
                thickness.Bottom = -40;
                Padding = thickness;
            }
            catch (Exception)
            {
            }
            ReloadData();
        }

        protected override void OnDisappearing()
        {
            DependencyService.Get<CustomRender.NewDesign.CustomStatusBar>()
                                .ChangeStatusBarDesign(false);
        }
        private async void HybridWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Stops short of 1.0 on purpose; the final step and hiding happen in
            // HybridWebView_Navigated.
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        }
        private async void HybridWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            await progressBar.ProgressTo(1.0, 100, Easing.Linear);
            progressBar.IsVisible = false;
        }
        private void ReloadData()
        {
            var userId = EncryptString("<ENCRYPTION_KEY>", CurrentAppUser.ID.ToString());
            // These replacements keep the Base64 text from breaking the URL path. For example,
            // "ab+c/d=" becomes "abxMl3JkcPor21LddMl32".
            userId = userId.Replace("+", $"xMl3Jk")
                .Replace("/", $"Por21Ld")
                .Replace("=", $"Ml32");
            var serviceId = EncryptString("<ENCRYPTION_KEY>", _serviceId.ToString());
            serviceId = serviceId.Replace("+", $"xMl3Jk")
                .Replace("/", $"Por21Ld")
                .Replace("=", $"Ml32");


            var newKEy = $"https://survey-portal.example/SurveyGetway/#/survey/{userId}/{serviceId}";
            newKEy = newKEy.Replace("/%20/g", "+");
            newKEy += "/return";



            hybridWebView.Source = null;
            hybridWebView.Source = new UrlWebViewSource { Url = newKEy };
            hybridWebView.Navigated += HybridWebView_Navigated;
            // Ignores the data it receives, waits 500 ms, then pops the top modal page.
            hybridWebView.RegisterAction(async data =>
            {
                await System.Threading.Tasks.Task.Delay(500);
                await NavigationService.PopModalAsync();
            });
        }
        /// <summary>
        /// Uses the key's UTF-8 bytes as both the AES key and the IV. Because the IV must be 16
        /// bytes, only a key of exactly 16 UTF-8 bytes avoids an exception.
        /// </summary>
        private string EncryptString(string key, string plainText)
        {
            byte[] array;

            using (Aes aes = Aes.Create())
            {
                byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                aes.Key = keyBytes;
                aes.IV = keyBytes;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream((Stream)memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter((Stream)cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        // Reads the buffer only after the StreamWriter is disposed. Disposing it
                        // flushes and closes the CryptoStream, which writes the final padded block
                        // into memoryStream.
                        array = memoryStream.ToArray();
                    }
                }
            }

            return Convert.ToBase64String(array);
        }
    }
}
