using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>A coloured box (by AlertType) with a bold Title over a Message.</summary>
    public class AlertMessage : Frame
    {
        /// <summary>
        /// The label is only written from this callback, so it starts empty, which matches the null
        /// default.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(AlertMessage),
                propertyChanged: (b, o, n) => ((AlertMessage)b)._title.Text = (string)n);

        public static readonly BindableProperty MessageProperty =
            BindableProperty.Create(nameof(Message), typeof(string), typeof(AlertMessage),
                propertyChanged: (b, o, n) => ((AlertMessage)b)._message.Text = (string)n);

        /// <summary>
        /// Orange is the default, but a default never runs the change callback, so the constructor
        /// calls SetColors itself.
        /// </summary>
        public static readonly BindableProperty AlertTypeProperty =
            BindableProperty.Create(nameof(AlertType), typeof(AlertType), typeof(AlertMessage), AlertType.Orange,
                propertyChanged: (b, o, n) => ((AlertMessage)b).SetColors());

        private readonly Label _title = new Label { FontAttributes = FontAttributes.Bold };
        private readonly Label _message = new Label();

        public AlertMessage()
        {
            HasShadow = false;
            CornerRadius = 10;
            Content = new StackLayout { Spacing = 5, Children = { _title, _message } };
            // This call is needed because the AlertType callback does not fire for the default
            // value.
            SetColors();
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

        public AlertType AlertType
        {
            get => (AlertType)GetValue(AlertTypeProperty);
            set => SetValue(AlertTypeProperty, value);
        }

        private void SetColors()
        {
            // Red and Green have their own colours; every other AlertType falls back to the
            // orange.
            var color = AlertType == AlertType.Red ? Color.FromHex("#dc3545") : AlertType == AlertType.Green ? Color.FromHex("#28a745") : Color.FromHex("#fd7e14");
            BorderColor = color;
            // The fill is the same colour at a tenth of its alpha, so a fully opaque orange
            // becomes a fill with alpha 0.1.
            BackgroundColor = color.MultiplyAlpha(0.1);
            _title.TextColor = _message.TextColor = color;
        }
    }
}
