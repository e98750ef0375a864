/*
 * Shows one web page inside the app, with a progress bar, an optional accept button and optional
 * restyling by script. The constructor stores the settings, and OnAppearing applies them after a
 * short delay by setting the web view's source. The navigating handler animates the bar toward 95%
 * and the navigated handler completes and hides it. Accepting notifies subscribers, then pops the
 * modal page.
 */
using static RenbeBex.Services.SharedStatuses;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.WebViews
{
    [QueryProperty("ArticleJsonString", "jsonString")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewWebPage : ContentPage
    {
        string _url;
        string _title;
        string _acceptText;
        bool _hideHeaderAndButtons;
        public delegate void ConditionsAccepted();
        public event ConditionsAccepted OnConditionsAccepted;

        /// <summary>
        /// jQuery run after each navigation only when _hideHeaderAndButtons is set; it flattens the
        /// container's top styling, hides lists, link buttons and the edit title, and replaces the
        /// workspace content with the body container.
        /// </summary>
        readonly string _javascript = @"$("".container"").css({""margin-top"": ""0px"", ""border-top"": ""0px"" , ""border-radius"": ""0px""}); $("".dfwp-list"").hide(); $(""a.btn"").hide(); $("".SitePageTitle-Edit"").hide(); $(""#s4-workspace"").html($(""#s4-bodyContainer""));";

        /// <summary>
        /// With this constructor _url and _acceptText stay null, so no page loads and the accept
        /// button stays hidden.
        /// </summary>
        public NewWebPage()
        {
            InitializeComponent();
        }

        public NewWebPage(string title, string url, string acceptText = "" , bool hideHeaderAndButtons = false)
        {
            InitializeComponent();
            _url = url;
            _title = title;
            _acceptText = acceptText;
            _hideHeaderAndButtons = hideHeaderAndButtons;
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await Task.Delay(100);

            this.Title = _title;
            BtnAcceptTheButton.Text = _acceptText;
            // The default acceptText of "" hides the button.
            BtnAccept.IsVisible = !string.IsNullOrEmpty(_acceptText);
            webView.Source = _url;

            // check due to animation everytime page attached to stack
            if(BtnAccept.IsVisible && BtnAccept.Opacity == 0)
            BtnAccept.FadeTo(1, 400);
        }
        private async void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if(_hideHeaderAndButtons)
            await webView.EvaluateJavaScriptAsync(_javascript);

            await progressBar.ProgressTo(1, 100, Easing.Linear);
            progressBar.IsVisible = false;
        }

        private async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        }

        public Command GoBackCommand => new Command(async () => await NavigationService.PopModalAsync());

        public Command RefreshCommand => new Command(async () => 
        {
            // Clearing the source first makes assigning the same URL reload the page.
            webView.Source = null;
            webView.Source = _url;
            progressBar.Progress = 0;
            progressBar.IsVisible = true;
            await progressBar.ProgressTo(0.95, 7000, Easing.Linear);
        });

        public Command AcceptedCommand => new Command(async () => 
        {
            // Subscribers run before the page is popped.
            if (OnConditionsAccepted != null)
                OnConditionsAccepted.Invoke();

            await NavigationService.PopModalAsync();
        });
    }
}
