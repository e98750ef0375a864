/*
 * A card-style button built in code: a horizontal row holding RightImageView, a bold label and
 * LeftImageView, in that order, inside a MaterialCard. Bindable properties hold the title, text
 * colour, image names and command. A PropertyChanged handler copies title, colour and image
 * changes onto the child views. Setting Command installs a tap recognizer that flashes and bounces
 * the card before executing the command with CommandParameter.
 */
using System;
using System.Windows.Input;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public class LargeButton : MaterialCard
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title),
            typeof(string), typeof(LargeButton), "Title", BindingMode.TwoWay);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color), typeof(LargeButton), Color.DimGray, BindingMode.TwoWay);

        public static readonly BindableProperty RightImageProperty = BindableProperty.Create(nameof(RightImage),
            typeof(string), typeof(LargeButton), null, BindingMode.TwoWay);


        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
            typeof(ICommand), typeof(LargeButton), null,
            BindingMode.TwoWay, null, OnCommandChanged);

        public static readonly BindableProperty LeftImageProperty = BindableProperty.Create(nameof(LeftImage),
            typeof(string), typeof(LargeButton), "back_arrow_gray", BindingMode.TwoWay);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
            nameof(CommandParameter), typeof(object), typeof(LargeButton), null, BindingMode.TwoWay);

        /// <summary>
        /// Field initializers run before the constructor body, so this size is ready when
        /// InitializeComponent creates the square icons.
        /// </summary>
        private double _heightRequest = SizeExtension.GetValue(25);

        public LargeButton()
        {
            // The child views must exist before the handler and SetDefaults write to them.
            InitializeComponent();

            PropertyChanged += LargeButton_PropertyChanged;

            SetDefaults();
        }


        protected Label LabelView { get; set; }
        protected SvgCachedImage LeftImageView { get; set; }
        protected SvgCachedImage RightImageView { get; set; }


        /// <summary>
        /// Each call builds a fresh recognizer. A tap turns the card light grey, scales it to 1.1
        /// and back over 100 ms each, executes Command, then restores white. Command is read at tap
        /// time, and when it is null only the animation runs.
        /// </summary>
        private TapGestureRecognizer TapCommand()
        {
            return new TapGestureRecognizer {Command = new AsyncCommand(async () =>
                {
                    BackgroundColor = Color.LightGray;
                    await this.ScaleTo(1.1, 100);
                    await this.ScaleTo(1, 100);
                    Command?.Execute(CommandParameter);

                    BackgroundColor = Color.White;
                })};
        }

        /// <summary>
        /// At construction this applies the bindable defaults, since nothing has been bound yet.
        /// </summary>
        private void SetDefaults()
        {
            LabelView.Text = Title;

            RightImageView.Source = SvgResourceImageExtension.GetValue(RightImage);
            LeftImageView.Source = SvgResourceImageExtension.GetValue(LeftImage);
        }


        private void LargeButton_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Matches property names as strings. Command and CommandParameter are not handled
            // here; Command has its own change callback.
            switch (e.PropertyName)
            {
                case "Title":
                    LabelView.Text = Title;
                    break;
                case "TextColor":
                    LabelView.TextColor = TextColor;
                    break;
                case "RightImage":
                    RightImageView.Source = SvgResourceImageExtension.GetValue(RightImage);
                    break;
                case "LeftImage":
                    LeftImageView.Source = SvgResourceImageExtension.GetValue(LeftImage);
                    break;
            }
        }


        /// <summary>
        /// Builds the whole visual tree in code. Sizes go through SizeExtension, so they scale with
        /// it rather than being raw units.
        /// </summary>
        private void InitializeComponent()
        {
            Padding = 0;
            HasShadow = true;
            HeightRequest = SizeExtension.GetValue(50);

            CornerRadius = SizeFloatExtension.GetValue(15);
            Elevation = 8;

            BackgroundColor = Color.White;

            IsClickable = true;

            RightImageView = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(2),
                Source = SvgResourceImageExtension.GetValue(RightImage),
                WidthRequest = _heightRequest,
                HeightRequest = _heightRequest
            };

            LabelView = new Label
            {
                TextColor = TextColor,
                Text = Title,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = SizeExtension.GetValue(14)
            };

            LeftImageView = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.Center,
                Source = SvgResourceImageExtension.GetValue(LeftImage),
                WidthRequest = _heightRequest,
                HeightRequest = _heightRequest
            };

            Content = new StackLayout
            {
                Padding = ThicknessExtension.GetValue("10, 0"),
                Orientation = StackOrientation.Horizontal,
                Children = {RightImageView, LabelView, LeftImageView}
            };
        }

        #region PROPS

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public Color TextColor
        {
            get => (Color) GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string RightImage
        {
            get => (string) GetValue(RightImageProperty);
            set => SetValue(RightImageProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as LargeButton)
                ?.CommandChanged((ICommand) oldValue, (ICommand)
                    newValue);
        }


        /// <summary>
        /// Replaces whatever recognizer sits at index 0, or adds one if none exists. Setting
        /// Command to null still installs a recognizer that only animates.
        /// </summary>
        private void CommandChanged(ICommand oldValue, ICommand newValue)
        {
            var command = TapCommand();
            
            if (GestureRecognizers.Count > 0)
                GestureRecognizers[0] = command;
            else
                GestureRecognizers.Add(command);
        }

        public string LeftImage
        {
            get => (string) GetValue(LeftImageProperty);
            set => SetValue(LeftImageProperty, value);
        }

        /// <summary>
        /// Read at tap time, so changing it needs no new recognizer.
        /// </summary>
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        #endregion
    }
}
