/*
 * Shows a service's landing screen: the title comes from the given service info, an optional
 * action list is reloaded each time the page appears, and HTML content is fetched from the
 * contents service and shown in a web view. On appearing, the page zeroes its padding and starts
 * the content load. The load joins several content parts, wraps them in an HTML shell with
 * embedded CSS, then sizes the web view to the rendered height. Back navigation, by hardware
 * button or by command, first closes an open menu popup instead of leaving the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.CustomRender;
using RenbeBex.CustomRender.NewDesign;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.ContentsService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using RenbeBex.Helpers;
using RenbeBex.Common;
using FFImageLoading.Forms;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Views.LandingView
{
   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : ContentPage
    {
        private List<CommandData> _actions;
        private string _alertMessage;
        /// <summary>
        /// Set once in the constructor and read on every appearance to choose which service's
        /// content to fetch.
        /// </summary>
        private ServiceType _serviceType;
        private ObservableCollection<CachedImage> _images;
        public LandingPage(ServiceLandingPageBase serviceLandingPage)
        {
            InitializeComponent();
            CenterLabel.Text = serviceLandingPage.ServiceInfo.Title;
            if (serviceLandingPage.LoadCommandsFunction != null)
            {
                AlertMessage = serviceLandingPage.AlertMessage;
                // The handler runs on every appearance, not only the first, so the actions are
                // fetched again each time. It is attached only when a load function exists;
                // otherwise Actions stays null and AlertMessage is never set.
                Appearing += async (sender, args) =>
                {
                    try
                    {
                        var res = await serviceLandingPage.LoadCommandsFunction();
                        Actions = res;
                    }
                    catch (Exception)
                    {
                        // On a failed load the previous actions stay.
                    }
                };
            }

           

            _serviceType = serviceLandingPage.ServiceInfo.ServiceType;

        }



        protected override void OnAppearing()
        {
            try
            {
                // The safe area insets only supply a Thickness value; all four sides are then set
                // to 0, so the page padding ends up zero. If anything here throws,
                // base.OnAppearing is skipped.
                var iosSpecific = this.On<Xamarin.Forms.PlatformConfiguration.iOS>();
                var thickness = iosSpecific.SafeAreaInsets();
                thickness.Top = 0;
                thickness.Left = 0;
                thickness.Right = 0;
                thickness.Bottom = 0;
                this.Padding = thickness;
                // The load is started without being awaited, so OnAppearing returns before the
                // content arrives.
                LoadDynamicContentForIntroService(_serviceType);
                base.OnAppearing();
            }
            catch (Exception e)
            {
                
            }
        }
        protected override void OnDisappearing()
        {
            try
            {
                // Closes an open menu popup before the page goes away, so it is not left open.
                if (MenuPopup.IsMenuOpened)
                {
                    MenuPopup.ShowHideMenu.Execute(null);
                }
                DependencyService.Get<CustomStatusBar>().ChangeStatusBarDesign(false);
                try
                {
                    var nav = SharedStatuses.NavigationService.NavigationStack;
                }
                catch (Exception)
                {
                }

                base.OnDisappearing();
            }
            catch (Exception e)
            {
                
            }
        }

        #region Binded Properties
        public List<CommandData> Actions
        {
            get => _actions;
            set
            {
                // Equals on lists compares references, so setting the same instance raises no
                // change notification, while a new list with identical items does.
                if (Equals(value, _actions)) return;
                _actions = value; 
                OnPropertyChanged();
            }
        }

        public string AlertMessage
        {
            get => _alertMessage;
            set
            {
                if (value == _alertMessage) return;
                _alertMessage = value; 
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new Command is built on each read of this property; it follows the same rule as
        /// OnBackButtonPressed, where an open menu is closed instead of popping the page.
        /// </summary>
        public ICommand BackCommand => new Command(() =>
        {
            if (MenuPopup.IsMenuOpened)
            {
                MenuPopup.ShowHideMenu.Execute(null);
                return;
            }

            SharedStatuses.NavigationService.PopAsync();
        });
        #endregion

        private async Task LoadDynamicContentForIntroService(ServiceType service)
        {
            ServicesClient sClient = new ServicesClient();
            var response = await sClient.GetServiceContentsByContentTypeAsync((int)service, (int)ContentType.DynamicHtmlContent);
            // Validation statuses RES00 and RES-1 are passed as ignored, and the code goes on only
            // when the result list has at least one item.
            if (await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "RES00|RES-1") && response.ResultObject != null && response.ResultObject.Count > 0 && response.ResultObject != null)
            {
                // Only the first returned item is used; the parts below are matched by content
                // type id, first match winning.
                var safe = response.ResultObject.FirstOrDefault();
                if (safe != null)
                {
                    var content = safe.Contents;
                    // The ServiceFeatures content is used as the header image source, not as web view
                    // text.
                    var desc = safe.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServiceFeatures)?.Contents;
                    var benefits = safe.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServicePoints)?.Contents;
                    var termsAndConds = safe.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServiceConditions)?.Contents;

                    // The HTML is the main contents, then points, then conditions, each followed
                    // by a newline; a missing part is null and adds nothing, so "A" + null + "C"
                    // gives A, two newlines, C.
                    var finalHtml = string.Empty;
                    finalHtml = content;
                    finalHtml += Environment.NewLine;
                    finalHtml += benefits;
                    finalHtml += Environment.NewLine;
                    finalHtml += termsAndConds;
                    finalHtml += Environment.NewLine;
                    WvContent.Source = new HtmlWebViewSource { Html = CustomCss(finalHtml) };
                    SetWebViewSize();
                    // The header image is set only when a ServiceFeatures entry exists, with a
                    // fixed query string added to its URL.
                    if (desc != null) HeaderImage.Source = desc + "?nothing=nothing";
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (MenuPopup.IsMenuOpened)
            {
                MenuPopup.ShowHideMenu.Execute(null);
                // Returning true consumes the back press, so closing the menu does not also leave
                // the page.
                return true;
            }
            return base.OnBackButtonPressed();
        }

        private static string CustomCss(string content)
        {
            string cssMcontent;
            // The CSS is read from an embedded resource in the assembly that holds
            // _TermsAndConditionsStep, on every call.
            using (var reader = new System.IO.StreamReader(typeof(Views.Taarrof._TermsAndConditionsStep).Assembly.GetManifestResourceStream("RenbeBex.WebviewCss.css")))
            {
                cssMcontent = reader.ReadToEnd();
        }
            var newStyles = "";
        // The two branches differ only in the viewport maximum-scale: 0.8 on iOS, 0.9 elsewhere.
        if (Device.RuntimePlatform == "iOS")
            {
                newStyles = @"
                                <head>
                                    <meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=0.8'/>
                                    <style>
                                    " + cssMcontent + @"
                                    </style>
                                </head>
                             ";
            }
            else
            {
                newStyles = @"
                                <head>
                                    <meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=0.9'/>
                                    <style>
                                    " + cssMcontent + @"
                                    </style>
                                </head>
                             ";
            }

            // The CSS head and a zero-margin body wrap the content inside a div with class
            // mobile-content.
            return "<html>" + newStyles + "<body  style=\"margin: 0; padding: 0;\"><div class='mobile-content'>" + content + "</div></body></html>";
        }

        private async Task SetWebViewSize()
        {
            // Waits 300 ms so the page has had time to render before its scrollHeight is read.
            await Task.Delay(300);

            var webViewHeight = await WvContent.EvaluateJavaScriptAsync("(function(){return document.body.scrollHeight;})()");
            // The script result comes back as a string and is parsed into the height request, so
            // the web view matches the document's full height.
            WvContent.HeightRequest = Convert.ToDouble(webViewHeight);
            // Fades the web view to full opacity over 300 ms once it has been sized.
            WvContent.FadeTo(1, 300);
        }

        /// <summary>
        /// Scroll threshold in device units used by ScrollView_Scrolled.
        /// </summary>
        int max = 100;
        public ObservableCollection<CachedImage> Images
        {
            get => _images;
            set
            {
                _images = value;
                OnPropertyChanged();
            }
        }
        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // When the event reports a position past 100 but SCv is still at or below 100, SCv is
            // moved to exactly 100 without animation; for example, event ScrollY 150 with SCv at
            // 80 scrolls SCv to 100.
            if (e.ScrollY > max && SCv.ScrollY <= max)
            {
                SCv.ScrollToAsync(0, max,false);
            }
        }
    }
}
