using System;
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// A link (LabelText, "View" by default) that opens BaseUrl + FileToOpenUrl (a full address as it is), in the app or,
    /// with OpenInSystemBrowser, in the phone's browser. Hidden while there is no file.
    /// </summary>
    public class ViewFileButton : Label
    {
        public static readonly BindableProperty BaseUrlProperty =
            BindableProperty.Create(nameof(BaseUrl), typeof(string), typeof(ViewFileButton), string.Empty);

        /// <summary>
        /// Null or empty hides the link, and any other value shows it.
        /// </summary>
        public static readonly BindableProperty FileToOpenUrlProperty =
            BindableProperty.Create(nameof(FileToOpenUrl), typeof(string), typeof(ViewFileButton),
                propertyChanged: (b, o, n) => ((ViewFileButton)b).IsVisible = !string.IsNullOrEmpty((string)n));

        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(nameof(LabelText), typeof(string), typeof(ViewFileButton), TranslateExtension.Translate("View"),
                propertyChanged: (b, o, n) => ((ViewFileButton)b).Text = (string)n);

        public static readonly BindableProperty OpenInSystemBrowserProperty =
            BindableProperty.Create(nameof(OpenInSystemBrowser), typeof(bool), typeof(ViewFileButton), false);

        public ViewFileButton()
        {
            // The LabelText default raises no callback, so it is copied here. Text set directly is
            // overwritten on the next LabelText change.
            Text = LabelText;
            TextColor = Color.RoyalBlue;
            TextDecorations = TextDecorations.Underline;
            // Starts hidden because the null default of FileToOpenUrl raises no callback.
            IsVisible = false;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(async () =>
            {
                // Plain concatenation adds no "/" between BaseUrl and the path, so one of them
                // must carry it. With the empty default BaseUrl, a relative path is opened as it
                // is.
                var url = Uri.IsWellFormedUriString(FileToOpenUrl, UriKind.Absolute) ? FileToOpenUrl : BaseUrl + FileToOpenUrl;
                // Browser.OpenAsync hands the address to the system browser. LinkLauncher is used
                // otherwise.
                if (OpenInSystemBrowser) await Browser.OpenAsync(url);
                else await LinkLauncher.OpenAsync(url);
            }) });
        }

        public string BaseUrl
        {
            get => (string)GetValue(BaseUrlProperty);
            set => SetValue(BaseUrlProperty, value);
        }

        public string FileToOpenUrl
        {
            get => (string)GetValue(FileToOpenUrlProperty);
            set => SetValue(FileToOpenUrlProperty, value);
        }

        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public bool OpenInSystemBrowser
        {
            get => (bool)GetValue(OpenInSystemBrowserProperty);
            set => SetValue(OpenInSystemBrowserProperty, value);
        }
    }
}
