using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>An info icon that shows Title and Message in an alert when tapped.</summary>
    public class InfoAlertButton : SvgButton
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(InfoAlertButton));

        public static readonly BindableProperty MessageProperty =
            BindableProperty.Create(nameof(Message), typeof(string), typeof(InfoAlertButton));

        public InfoAlertButton()
        {
            SvgImageName = "info";
            // Width and height are both scaled from 25, so the icon stays square.
            WidthRequest = HeightRequest = SizeExtension.GetValue(25);
            // Message and Title are read when the alert opens, so later changes show on the next
            // tap. Setting TappedCommand after construction replaces the alert.
            TappedCommand = new Command(async () => await UserDialogs.Instance.NewAlertAsync(Message, Title, TranslateExtension.Translate("OK")));
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }
    }
}
