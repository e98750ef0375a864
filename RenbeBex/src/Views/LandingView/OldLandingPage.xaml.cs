/*
 * Shows a service's landing screen: the service title, commands loaded through a supplied async
 * function, and a text label and header image filled from content fetched for the service type.
 * The bindable properties raise change notifications so the XAML bindings refresh. Back presses
 * and the back command first close an open menu popup before leaving the page. Two private helpers
 * wrap HTML in a page with embedded CSS and size a web view to its scroll height.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using BelneTro.Generic;
using RenbeBex.CustomRender.NewDesign;
using RenbeBex.Helpers;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.LandingView;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OldLandingPage
{
    /// <summary>
    /// Backing field for Actions; it stays null until a load returns a list.
    /// </summary>
    List<CommandData> _actions;

    public OldLandingPage(ServiceLandingPageBase serviceLandingPage)
    {
        InitializeComponent();
        CenterLabel.Text = serviceLandingPage.ServiceInfo.Title;
        // Without a load function, no commands are fetched and AlertMessage is not set.
        if (serviceLandingPage.LoadCommandsFunction is not null)
        {
            AlertMessage = serviceLandingPage.AlertMessage;
            // Hooked to Appearing, so the commands are fetched again each time the page appears,
            // not only once.
            Appearing += async (sender, args) =>
            {
                try
                {
                    var commands = await serviceLandingPage.LoadCommandsFunction();
                    Actions = commands;
                    // The button state changes only when HasAny reports items. For example, one
                    // command gives IsSingleButton true, and two give false; in both cases
                    // SingleCommand is the first command.
                    if (Actions.HasAny())
                    {
                        IsSingleButton = Actions.Count < 2;
                        SingleCommand = Actions.First();
                    }
                }
                catch (Exception)
                {
                    // On a failed load the previous actions stay.
                }
            };
        }

        // Kept so that OnAppearing can request content for this service type.
        _serviceType = serviceLandingPage.ServiceInfo.ServiceType;
    }

    string _alertMessage;
    ServiceType _serviceType;

    public bool IsSingleButton
    {
        get => _isSingleButton;
        set
        {
            _isSingleButton = value;
            OnPropertyChanged(nameof(IsSingleButton));
        }
    }

    bool _isSingleButton = false;

    public CommandData SingleCommand
    {
        get => _singleCommand;
        set
        {
            _singleCommand = value;
            OnPropertyChanged(nameof(SingleCommand));
        }
    }

    CommandData _singleCommand;

    public List<CommandData> Actions
    {
        get => _actions;
        set
        {
            // This is a reference comparison, so assigning the same list instance again raises no
            // notification, even if its items changed.
            if (value == _actions)
                return;

            _actions = value;
            OnPropertyChanged(nameof(Actions));
        }
    }


    public string AlertMessage
    {
        get => _alertMessage;
        set
        {
            if (value == _alertMessage)
                return;

            _alertMessage = value;
            OnPropertyChanged(nameof(AlertMessage));
        }
    }

    protected override void OnAppearing()
    {
        Padding = new Thickness(0, 0, 0, 0);
        // This call is not awaited, so OnAppearing returns while the content request is still
        // pending.
        LoadDynamicContentForIntroService(_serviceType);
        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        try
        {
            if (MenuPopup.IsMenuOpened == true)
            {
                MenuPopup.ShowHideMenu.Execute(null);
            }

            // Any exception here, including one from base.OnDisappearing, is swallowed, and the
            // steps after it are skipped.
            DependencyService.Get<CustomStatusBar>().ChangeStatusBarDesign(false);

            base.OnDisappearing();
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// A new Command is built each time this property is read.
    /// </summary>
    public ICommand BackCommand => new Command(() =>
    {

        if (MenuPopup.IsMenuOpened == true)
        {
            MenuPopup.ShowHideMenu.Execute(null);
        }
        else
        {
            // The pop is started but not awaited.
            _ = Services.SharedStatuses.NavigationService.PopAsync();
        }
    });





    private async Task LoadDynamicContentForIntroService(ServiceType service)
    {
        var client = new ServicesClient();
        // Both enum values are sent to the client as integer ids.
        var response = await client.GetServiceContentsByContentTypeAsync((int)service, (int)ContentType.DynamicHtmlContent);
        var isValid = await SharedCommands.CheckApiResponse(response);
        // Content is applied only when the response check passes and at least one item came back.
        if (isValid && response.ResultObject is not null && response.ResultObject.Count > 0 && response.ResultObject != null)
        {
            var item = response.ResultObject?.FirstOrDefault();
            if (item is not null)
            {
                // Only the first item is used. Its Contents is the title, and its service's
                // content entries supply the image URL, subtitle and notes by content type id; a
                // missing type yields null.
                var title = item.Contents;
                var imageUrl = item.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServiceFeatures)?.Contents;
                var Subtitle = item.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServicePoints)?.Contents;
                var notes = item.Services.ServicesContents.FirstOrDefault(c => c.ContentTypeId == (int)ContentType.ServiceConditions)?.Contents;
                // The parts are joined as title, subtitle and notes, each followed by a newline.
                // For example, "A", "B" and null give "A", newline, "B", newline, newline.
                string contents = string.Empty;
                contents += title;
                contents += Environment.NewLine;
                contents += Subtitle;
                contents += Environment.NewLine;
                contents += notes;
                contents += Environment.NewLine;
                ContentLabel.Text = contents;
                // When there is no features entry, the previous image source stays.
                if (imageUrl != null)
                {
                    HeaderImage.Source = imageUrl + "?nothing=nothing";
                }
            }
        }
    }


    protected override bool OnBackButtonPressed()
    {
        if (MenuPopup.IsMenuOpened == true)
        {
            MenuPopup.ShowHideMenu.Execute(null);
            // Returning true marks the hardware back press as handled, so an open menu closes and
            // the page stays.
            return true;
        }

        return base.OnBackButtonPressed();
    }



    private static string CustomCss(string content)
    {
        string css;
        // The stylesheet is read from an embedded resource in the assembly that holds
        // _TermsAndConditionsStep.
        using (var reader = new StreamReader(typeof(_TermsAndConditionsStep).GetTypeInfo().Assembly.GetManifestResourceStream("RenbeBex.WebviewCss.css")))
        {
            css = reader.ReadToEnd();
        }

        var customCss = "";

        // The iOS and other-platform headers differ only in the viewport maximum-scale, 0.8 versus
        // 0.9.
        if (Device.RuntimePlatform == "iOS")
        {
            customCss = $@"
                                <head>
                                    <meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=0.8'/>
                                    <style>
                                    {css}
                                    </style>
                                </head>
                             ";
        }
        else
        {
            customCss = $@"
                                <head>
                                    <meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=0.9'/>
                                    <style>
                                    {css}
                                    </style>
                                </head>
                             ";
        }

        // The content is inserted unchanged inside a mobile-content div, in a body with no margin
        // or padding.
        string finalHtml = "<html>" + customCss + "<body  style=\"margin: 0; padding: 0;\"><div class='mobile-content'>" + content + "</div></body></html>";
        return finalHtml;
    }

    private async Task SetWebViewSize()
    {
        // After a fixed 300 ms wait, the page's body scrollHeight becomes the height request. A
        // null result converts to 0, and a non-numeric string throws.
        await Task.Delay(300);
        var height = await WvContent.EvaluateJavaScriptAsync("(function(){return document.body.scrollHeight;})()");
        WvContent.HeightRequest = Convert.ToDouble(height);
        // The fade is not awaited, so the method completes before the animation ends.
        WvContent.FadeTo(1);
    }
}
