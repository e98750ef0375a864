/*
 * Shows a survey web page for the current user and a given service inside a hybrid web view
 * presented as a modal. ReloadData builds the page address from the user ID and service ID, each
 * AES-encrypted and Base64-encoded, and points the web view at it. A progress bar creeps forward
 * while loading and completes once navigation ends. The commands and the web view's registered
 * callback close the modal.
 */
using FluentValidation;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.Views.WebViews.Payment;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.WebViews
{

    public partial class SurveyWebViewPage : ContentPage
    {

        private int _serviceId;
        /// <summary>
        /// Expression-bodied, so each read of this property builds a new Command.
        /// </summary>
        public Command GoBackCommand => new Command(async () =>
        {
            await SharedStatuses.NavigationService.PopModalAsync();
        });

        public Command RefreshCommand => new Command(async () =>
        {
            progressBar.Progress = 0;
            progressBar.IsVisible = true;
            ReloadData();
            // Creeps to 95% over seven seconds; HybridWebView_Navigated fills and hides the bar
            // once the load ends.
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        });

        public Command AcceptedCommand => new Command(async () =>
        {
            await SharedStatuses.NavigationService.PopModalAsync();
        });
        #region Kernel
        public SurveyWebViewPage()
        {

            InitializeComponent();
        }

        public SurveyWebViewPage(ServicesEnum serviceType)
        {
            // The enum's numeric value is what gets encrypted into the address; the parameterless
            // constructor leaves it at 0.
            _serviceId = (int)serviceType;
            InitializeComponent();
            ReloadData();
        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, so a page built with a service type loads once in the
            // constructor and again here.
            ReloadData();
        }

        async void HybridWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        }
        async void HybridWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            await progressBar.ProgressTo(1, 100, Easing.Linear);
            progressBar.IsVisible = false;

        }
        void ReloadData()
        {
            #region UTF8_URL


            string encrypted = EncryptString("REPLACE_KEY_16CH", CurrentAppUser.ID.ToString());
            // Base64 can contain '+', '/' and '=', so each is swapped for a fixed token. Example:
            // a two-digit ID pads to one 16-byte block, encoding to 24 characters ending in '=='.
            encrypted = encrypted.Replace("+", "xMl3Jk").Replace("/", "Por21Ld").Replace("=", "Ml32");
            string encrypted2 = EncryptString("REPLACE_KEY_16CH", _serviceId.ToString());
            encrypted2 = encrypted2.Replace("+", "xMl3Jk").Replace("/", "Por21Ld").Replace("=", "Ml32");
            string baseUrl = "https://registration.survey-portal.example/SurveyGetway/#/survey/" + encrypted + "/" + encrypted2;
            string replaced = baseUrl.Replace("/%20/g", "+");
            replaced += "/return";
            // Clearing first makes the next assignment a change even when the rebuilt address
            // matches the current one.
            hybridWebView.Source = null;
            hybridWebView.Source = replaced;
            hybridWebView.Navigated += HybridWebView_Navigated;

            // The callback waits half a second, then closes the modal page.
            hybridWebView.RegisterAction(async data =>
            {
                await Task.Delay(500);
                await SharedStatuses.NavigationService.PopModalAsync();
            });
            #endregion
        }


        private string EncryptString(string key, string plainText)
        {
            byte[] array;

            using (Aes aes = Aes.Create())
            {
                // These UTF-8 bytes serve as both key and IV, so the string must encode to exactly
                // 16 bytes or the setters throw.
                byte[] keyArray = Encoding.UTF8.GetBytes(key);
                aes.Key = keyArray;
                aes.IV = keyArray;
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream((System.IO.Stream)memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter((System.IO.Stream)cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        // Read only after the writer's using block: disposing it closes the
                        // CryptoStream, which writes the final padded block.
                        array = memoryStream.ToArray();
                    }
                }
            }

            return Convert.ToBase64String(array);
        }

        #endregion
    }



}
