/*
 * Shows a service landing page with a title, an HTML body built from the service's fetched
 * contents, and a popup menu that intercepts back navigation while it is open. The constructor
 * copies the title, service type and alert message from the supplied ServiceLandingPageBase. When
 * that object has a load function, the constructor also reloads Actions each time the page
 * appears. OnAppearing zeroes the page padding and starts the content load. That load joins the
 * intro, points and conditions into one HTML document wrapped with embedded CSS, then sizes the
 * web view to its scroll height. Actions and AlertMessage raise property change notifications for
 * bindings.
 */
using FFImageLoading.Svg.Forms;
using RenbeBex.Helpers;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContentsService.Contracts;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.Taarrof;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using System.Reflection;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using RenbeBex.CustomRender.NewDesign;
using System.Threading.Tasks;
using Xamarin.Forms.PancakeView;

namespace RenbeBex.Views.LandingView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldLandingPage_WithPopupMenu : ContentPage
    {
        public OldLandingPage_WithPopupMenu(ServiceLandingPageBase serviceLandingPage)
        {
            InitializeComponent();
            CenterLabel.Text = serviceLandingPage.ServiceInfo.Title;
            if (serviceLandingPage.LoadCommandsFunction != null)
            {
                this.AlertMessage = serviceLandingPage.AlertMessage;
                // The handler is attached once but runs on every appearance, so Actions are
                // fetched again each time the page is shown, not only on first display.
                this.Appearing += async (sender, args) =>
                {
                    try
                    {
                        var cmds = await serviceLandingPage.LoadCommandsFunction.Invoke();
                        this.Actions = cmds;
                    }
                    catch (Exception)
                    {
                        // On a failed load the previous actions stay.
                    }
                };
            }
            _serviceType = serviceLandingPage.ServiceInfo.ServiceType;
        }
        List<CommandData> _actions;
        public List<CommandData> Actions
        {
            get
            {
                return _actions;
            }
            set
            {
                // This is a reference comparison, so reassigning the same list skips the
                // notification, while a new list with equal items still notifies.
                if (value == _actions)
                    return;

                _actions = value;
                OnPropertyChanged(nameof(Actions));
            }
        }

        string _alertMessage;
        public string AlertMessage
        {
            get
            {
                return _alertMessage;
            }
            set
            {
                // String equality compares text, so setting the same message again raises no
                // notification.
                if (value == _alertMessage)
                    return;

                _alertMessage = value;
                OnPropertyChanged(nameof(AlertMessage));
            }
        }

        public ICommand BackCommand
        {
            get
            {
                // A new Command is built on every get. With the menu open, a press only closes the
                // menu, and only a press with the menu closed pops the page.
                return new Command(() =>
                {
                    if (this.MenuPopup.IsMenuOpened)
                    {
                        this.MenuPopup.ShowHideMenu.Execute(null);
                        return;
                    }
                    NavigationService.PopAsync();
                });
            }
        }

        ServiceType _serviceType;

        private async Task LoadDynamicContentForIntroService(ServiceType service)
        {
            var client = new ServicesClient();
            // The service type and the dynamic HTML content type are sent as their integer values.
            var response = await client.GetServiceContentsByContentTypeAsync((int)service, (int)ContentType.DynamicHtmlContent);
            // The response is checked against the given code string, and when the check fails the
            // page content is left unchanged.
            var isSuccess = await SharedCommands.CheckApiResponse(response, "RES00|RES-1");
            if (isSuccess)
            {
                if (response.ResultObject != null && response.ResultObject.Count > 0)
                {
                    if (response.ResultObject != null)
                    {
                        var service_ = response.ResultObject.FirstOrDefault();
                        if (service_ != null)
                        {
                            var ServicesIntro = service_.Contents;
                            // Each section is found by content type id among the first result's
                            // related contents, and a missing section gives null.
                            var ServiceFeatures = service_.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServiceFeatures)?.Contents;
                            var ServicePoints = service_.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServicePoints)?.Contents;
                            var ServiceConditions = service_.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServiceConditions)?.Contents;
                            // Sections are joined as intro, points, conditions with a newline
                            // after each, and a null section adds no text, so only its newline
                            // remains.
                            var finalContent = string.Empty;
                            finalContent = ServicesIntro;
                            finalContent += Environment.NewLine;
                            finalContent += ServicePoints;
                            finalContent += Environment.NewLine;
                            finalContent += ServiceConditions;
                            finalContent += Environment.NewLine;
                            this.WvContent.Source = new HtmlWebViewSource { Html = CustomCss(finalContent) };
                            // This call is not awaited, so sizing runs on its own delayed schedule
                            // after the source is set.
                            SetWebViewSize();
                            if (ServiceFeatures != null)
                            {
                                // The features content becomes the header image source with a
                                // fixed query string appended, and with no features section the
                                // current header image stays.
                                HeaderImage.Source = ServiceFeatures + "?nothing=nothing";
                            }
                        }
                    }
                }
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so it closes the menu instead of
            // leaving the page.
            if (this.MenuPopup.IsMenuOpened)
            {
                this.MenuPopup.ShowHideMenu.Execute(null);
                return true;
            }
            return base.OnBackButtonPressed();
        }
        protected override void OnAppearing()
        {
            // The iOS safe area insets are read and then every side is set to zero, so the padding
            // applied is zero all round.
            var safeInsets = On<iOS>().SafeAreaInsets();
            safeInsets.Top = 0;
            safeInsets.Left = 0;
            safeInsets.Right = 0;
            safeInsets.Bottom = 0;
            base.Padding = safeInsets;
            // This call is not awaited, so OnAppearing returns while the request is in flight and
            // the content appears later.
            LoadDynamicContentForIntroService(_serviceType);
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            try
            {
                // Closing the menu here leaves it closed when the page is shown again.
                if (this.MenuPopup.IsMenuOpened)
                {
                    this.MenuPopup.ShowHideMenu.Execute(null);
                }
                // This resets the status bar design through the platform service, and any
                // exception from here or from base.OnDisappearing is caught and ignored.
                DependencyService.Get<CustomStatusBar>().ChangeStatusBarDesign(false);
                base.OnDisappearing();
            }
            catch (Exception)
            {

            }
        }
        private static string CustomCss(string content)
        {
            string CSS;
            // The stylesheet is read from the embedded resource on every call, and the named type
            // serves only to reach the assembly that holds it.
            using (StreamReader reader = new StreamReader(typeof(_TermsAndConditionsStep).GetTypeInfo().Assembly.GetManifestResourceStream("RenbeBex.WebviewCss.css")))
            {
                CSS = reader.ReadToEnd();
            }
            var head = "";
            // The two branches build the same head and differ only in the viewport maximum scale:
            // 0.8 on iOS and 0.9 on other platforms.
            if (Device.RuntimePlatform == "iOS")
            {
                head = @"
                                <head>
                                    <meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=0.8'/>
                                    <style>
                                    " + CSS +
                        @"
                                    </style>
                                </head>
                             ";
            }
            else
            {
                head = @"
                                <head>
                                    <meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=0.9'/>
                                    <style>
                                    " + CSS +
                        @"
                                    </style>
                                </head>
                             ";
            }
            // Content is inserted as raw HTML inside a mobile-content div, inside a body whose
            // margin and padding are zero.
            string htmlString = @"<html>" + head + "<body  style=\"margin: 0; padding: 0;\"><div class='mobile-content'>" + content + "</div></body></html>";
            return htmlString;
        }

        private async Task SetWebViewSize()
        {
            // After a 300 ms wait, the page reads document.body.scrollHeight, converts the
            // returned value to a double and sets it as HeightRequest. For example, "1240" becomes
            // 1240.0, which lets the view grow to its full content. The view then fades to full
            // opacity over 300 ms.
            await Task.Delay(300);
            var height = await WvContent.EvaluateJavaScriptAsync("(function(){return document.body.scrollHeight;})()");
            WvContent.HeightRequest = Convert.ToDouble(height);
            WvContent.FadeTo(1, 300);
        }
    }
}
