/*
 * Shows a web page inside a popup bottom sheet that the user can drag down to dismiss. The caller
 * builds it with a title and URL, may fill Cookies before it appears, and may subscribe to
 * OnConditionsAccepted. OnAppearing then applies the cookies, loads the URL and shows the accept
 * button when accept text was given. Navigation events drive a progress bar and, when requested,
 * run a script that strips parts of the loaded page. The pan handler, OpenSheet and CloseSheet
 * share the container's vertical translation and pageHeight to decide whether the sheet snaps back
 * or the popup closes.
 */
using RenbeBex.Common;
using RenbeBex.CustomRender.NewDesign;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.WebViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty("ArticleJsonString", "jsonString")]
    public partial class NewWebPagePopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        private string _url;
        private string _originalurl;
        private string _title;
        private string _acceptText;
        private bool _hideHeaderAndButtons;
        private double pageHeight;
        private double totalTransition;
        /// <summary>
        /// Container translation captured when a pan starts; Running adds the damped drag to it.
        /// </summary>
        private double panStartTranslation;
        /// <summary>
        /// jQuery script that removes the top margin, border and radius from .container, hides
        /// list, button and edit-title elements, and replaces the workspace contents with the body
        /// container.
        /// </summary>
        private readonly string _javascript = "$(\".container\").css({\"margin-top\": \"0px\", \"border-top\": \"0px\" , \"border-radius\": \"0px\"}); $(\".dfwp-list\").hide(); $(\"a.btn\").hide(); $(\".SitePageTitle-Edit\").hide(); $(\"#s4-workspace\").html($(\"#s4-bodyContainer\"));";
        public Dictionary<string, string> Cookies { get; set; } = new Dictionary<string, string>();
        private uint duration = 350;
		/// <summary>
		/// Vertical offset the sheet snaps to when opened: 20 on Android, 60 on other platforms.
		/// </summary>
		private double openPosition = DeviceInfo.Platform == DevicePlatform.Android? 20 : 60;


		public NewWebPagePopUp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this overload fills the fields OnAppearing reads; with the parameterless
        /// constructor _url stays null and the accept button stays hidden because _acceptText is
        /// null.
        /// </summary>
        public NewWebPagePopUp(string title, string url, string acceptText = "", bool hideHeaderAndButtons = false, bool hasDownloadButton = false, string originalUrl = "")
        {
            InitializeComponent();
            _url = url;
            _originalurl = originalUrl;
            _title = title;
            _acceptText = acceptText;
            _hideHeaderAndButtons = hideHeaderAndButtons;
            BtnDownload.IsVisible = hasDownloadButton;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Set on each appearance and read by pan completion and CloseSheet; a screen height of
            // 850 gives 800.
            pageHeight = AppSettings.ScreenHeight - 50;

            await Task.Delay(100);

            Title = _title;

            BtnAcceptTheButton.Text = _acceptText;

            BtnAccept.IsVisible = !string.IsNullOrEmpty(_acceptText);

            // Cookies must be filled before the popup appears; each entry becomes a cookie with
            // the same fixed domain and root path, and an empty dictionary leaves the web view's
            // cookies untouched.
            if (this.Cookies != null && this.Cookies.Count > 0)
            {
                webView.Cookies = new CookieContainer();
                foreach (var cookie in this.Cookies)
                {
                    webView.Cookies.Add(new Cookie()
                    {
                        Domain = ".evvalix.example",
                        Path = "/",
                        Name = cookie.Key,
                        Value = cookie.Value
                    });
                }
            }


            webView.Source = _url;

            if (this.BtnAccept.IsVisible && this.BtnAccept.Opacity == 0)
            {
                this.BtnAccept.FadeTo(1, 400);
            }

            // Takes the iOS safe-area insets, clears the top and sides and sets a bottom padding
            // of -40; any exception is swallowed and Padding stays unchanged.
            try
            {
                var sa = On<iOS>().SafeAreaInsets();
                sa.Top = 0;
                sa.Left = 0;
                sa.Right = 0;
                sa.Bottom = -40;

                this.Padding = sa;
            }
            catch (Exception exr)
            {
			}
        }

        protected override void OnDisappearing()
        {
            DependencyService.Get<CustomStatusBar>().ChangeStatusBarDesign(false);
        }

        public delegate void ConditionsAccepted();

        public event ConditionsAccepted OnConditionsAccepted;

        /// <summary>
        /// Runs after each navigation finishes; when hideHeaderAndButtons was passed the script is
        /// injected first, then the bar fills to full in 100 ms and is hidden.
        /// </summary>
        private async void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if (_hideHeaderAndButtons)
            {
                await webView.EvaluateJavaScriptAsync(_javascript);
            }              
            await progressBar.ProgressTo(1, 100, Easing.Linear);
            this.progressBar.IsVisible = false;
        }

        /// <summary>
        /// Fills slowly to 95% over 7 seconds, so only Navigated brings the bar to full.
        /// </summary>
        private async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        }

        public Command GoBackCommand => new Command(async () => { await PopupNavigation.Instance.PopAsync(true); });

        /// <summary>
        /// Clearing Source before setting it again makes the same URL load anew; the bar is reset
        /// to zero and shown before animating toward 95%.
        /// </summary>
        public Command RefreshCommand => new Command(async () => {
            webView.Source = null;
            webView.Source = _url;
            progressBar.Progress = 0;
            progressBar.IsVisible = true;
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        });

        /// <summary>
        /// Shows a loading dialog, closes this popup, then opens _originalurl with the system
        /// launcher; the dialog is hidden on success and on any exception.
        /// </summary>
        public Command DownloadCommand => new Command(async () => {
            try
            {
                UserDialogs.Instance.ShowLoading("جاري التحميل");

                await Task.Delay(200);
                await PopupNavigation.Instance.PopAsync(true);
                
                await Xamarin.Essentials.Launcher.OpenAsync(_originalurl);
                

                UserDialogs.Instance.HideLoading();
               

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
            }

           
        });

        /// <summary>
        /// Subscribers are notified before the pop, while the popup is still on the navigation
        /// stack.
        /// </summary>
        public Command AcceptedCommand => new Command(async () => {            
            if (this.OnConditionsAccepted != null)
            {
                this.OnConditionsAccepted();
            }
            await PopupNavigation.Instance.PopAsync(true);
        });

        /// <summary>
        /// Every pan update is moved to the main thread, where Started records the translation,
        /// Running moves the sheet and Completed snaps or closes it.
        /// </summary>
        private void PanGesture_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
                Device.BeginInvokeOnMainThread(async() => 
            {
                try
                {
                    if (e.StatusType == GestureStatus.Started)
                    {
                        panStartTranslation = ContainerView.TranslationY;
                    }
                    else if (e.StatusType == GestureStatus.Running)
                    {
                        var page_y = e.TotalY;

                        // Drag is damped to 75%: starting at 60 with TotalY 200 gives 60 + 150 =
                        // 210. Results at or below zero are skipped.
                        totalTransition = panStartTranslation + (page_y * .75);

                        if (totalTransition > 0)
                        {
                            this.ContainerView.TranslationY = totalTransition;
                        }
                    }
                    else if (e.StatusType == GestureStatus.Completed)
                    {
                        // Closes once pageHeight minus the translation drops below 40% of
                        // pageHeight: with pageHeight 800, a translation of 481 closes and 480
                        // snaps open.
                        if (pageHeight - ContainerView.TranslationY < pageHeight * 0.40)
                        {
                            await CloseSheet();
                        }
                        else
                        {
                            await OpenSheet();
                        }
                    }
                }
                catch (Exception ex)
                {
                }

            });

        }

        /// <summary>
        /// Starts the snap to openPosition with the shared 350 ms duration without awaiting the
        /// animation.
        /// </summary>
        public async Task OpenSheet()
        {
            try
            {
                ContainerView.TranslateTo(0, openPosition, duration, Easing.SinOut);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Starts the slide to 60 below pageHeight and pops the popup without waiting for the slide
        /// to finish.
        /// </summary>
        public async Task CloseSheet()
        {
            try
            {
                ContainerView.TranslateTo(0, pageHeight + 60, duration, Easing.SinIn);
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
