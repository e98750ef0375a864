/*
 * A tappable Frame that shows a label, ButtonText, and an image element, ButtonImage, built from
 * XAML. Each bindable property has a static change callback that casts the bindable back to this
 * control and calls an instance handler. Text, text color and size are pushed onto ButtonText, and
 * HasArrow is pushed onto ButtonImage. The tap command, its parameter and the touch color are
 * handed to XamEffects attached properties, which handle tap detection and touch feedback.
 */
using FFImageLoading.Svg.Forms;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.MarkupExtension;
using RenbeBex.CustomRender;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RightSvgButtonWithText : Frame
    {
        /// <summary>
        /// InitializeComponent creates ButtonText and ButtonImage, and every change handler below
        /// writes to them. Property callbacks do not fire for default values, so until a property
        /// is set the children keep the values given in XAML.
        /// </summary>
        public RightSvgButtonWithText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameter is stored here and also copied to XamEffects, because the tap effect reads
        /// its parameter from its own attached property, not from this control.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(
                "CommandParameter",
                typeof(object),
                typeof(RightSvgButtonWithText),
                null,
                BindingMode.OneWay,
                null,
                OnCommandParameterChanged
            );

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// The `as` cast means a bindable of any other type is silently ignored.
        /// </summary>
        private static void OnCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RightSvgButtonWithText)?.CommandParameterChanged(oldValue, newValue);
        }

        private void CommandParameterChanged(object oldValue, object newValue)
        {
            // Keeps the effect's parameter in sync when the parameter changes after the command
            // was set.
            XamEffects.Commands.SetTapParameter(this, newValue);
        }

        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(
                "TappedCommand",
                typeof(ICommand),
                typeof(SvgButtonWithText),
                null,
                BindingMode.OneWay,
                null,
                OnTappedCommandChanged
            );

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }

        private static void OnTappedCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RightSvgButtonWithText)?.TappedCommandChanged((ICommand)oldValue, (ICommand)newValue);
        }
        /// <summary>
        /// Either order of setting command and parameter works: this handler re-applies the current
        /// parameter, and the parameter handler covers later changes.
        /// </summary>
        private void TappedCommandChanged(ICommand oldValue, ICommand newValue)
        {
            XamEffects.Commands.SetTap(this, newValue);
            // Without this, a parameter set before the command would only reach the effect on its
            // next change.
            XamEffects.Commands.SetTapParameter(this, CommandParameter);
        }

        /// <summary>
        /// The default of Gray is not pushed to TouchEffect by the callback, so the effect only
        /// gets a color once one is set.
        /// </summary>
        public static readonly BindableProperty TouchColorProperty =
        BindableProperty.Create(
            "TouchColor",
            typeof(Color),
            typeof(SvgButtonWithText),
            Color.Gray,
            BindingMode.OneWay,
            null,
            OnTouchColorChanged
        );

        public Color TouchColor
        {
            get { return (Color)GetValue(TouchColorProperty); }
            set { SetValue(TouchColorProperty, value); }
        }

        private static void OnTouchColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RightSvgButtonWithText)?.TouchColorChanged((Color)oldValue, (Color)newValue);
        }

        private void TouchColorChanged(Color oldValue, Color newValue)
        {
            XamEffects.TouchEffect.SetColor(this, newValue);
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                "Text",
                typeof(string),
                typeof(SvgButtonWithText),
                null,
                BindingMode.OneWay,
                null,
                OnTextChanged
            );

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RightSvgButtonWithText)?.TextChanged((string)oldValue, (string)newValue);
        }

        private void TextChanged(string oldText, string newText)
        {
            // A null value clears the label.
            ButtonText.Text = newText;
        }

        public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(
            "TextColor",
            typeof(Color),
            typeof(SvgButtonWithText),
            Color.Gray,
            BindingMode.OneWay,
            null,
            OnTextColorChanged
        );

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RightSvgButtonWithText)?.TextColorChanged((Color)oldValue, (Color)newValue);
        }

        private void TextColorChanged(Color oldValue, Color newValue)
        {
            ButtonText.TextColor = newValue;
            // Centering is applied only when TextColor is set, so a control that never sets
            // TextColor keeps the label's XAML alignment.
            ButtonText.HorizontalOptions = LayoutOptions.Center;
            ButtonText.HorizontalTextAlignment = TextAlignment.Center;
        }

        /// <summary>
        /// Defaults to true, and since defaults raise no callback, the arrow stays as declared in
        /// XAML unless HasArrow is changed.
        /// </summary>
        public static readonly BindableProperty HasArrowProperty = BindableProperty.Create(
            "HasArrow",
            typeof(bool),
            typeof(RightSvgButtonWithText),
            true,
            BindingMode.OneWay,
            null,
            HasArrowPropertyChanged);

        public bool HasArrow
        {
            get { return (bool)GetValue(HasArrowProperty); }
            set { SetValue(HasArrowProperty, value); }
        }

        private static void HasArrowPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Any exception thrown while casting or applying the value is caught and discarded, so
            // a bad value leaves the control unchanged without an error.
            try
            {
                (bindable as RightSvgButtonWithText)?.HasArrowChanged((bool)oldValue, (bool)newValue);
            }
            catch (Exception)
            {
            }
        }

        private void HasArrowChanged(bool oldValue, bool newValue)
        {
            // Only false has an effect. Setting true afterwards leaves ButtonImage.Text as it is,
            // which stays null once it has been cleared.
            if (!newValue)
            {
                ButtonImage.Text = null;
            }
        }

        /// <summary>
        /// The default of 23 is a raw size. It only reaches the label after it passes through
        /// SizeExtension in TextSizeChanged, which happens when a value is set.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty =
            BindableProperty.Create(
                "TextSize",
                typeof(double),
                typeof(RightSvgButtonWithText),
                23d,
                BindingMode.OneWay,
                null,
                OnTextSizeChanged
            );

        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }

        private static void OnTextSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RightSvgButtonWithText)?.TextSizeChanged((double)oldValue, (double)newValue);
        }

        private void TextSizeChanged(double oldValue, double newValue)
        {
            // The raw size goes through SizeExtension.GetValue and is narrowed to float before
            // being assigned back to the double FontSize.
            ButtonText.FontSize = (float)SizeExtension.GetValue(newValue);

        }
    }
}
