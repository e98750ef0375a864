/*
 * A framed button whose bindable properties push their values onto its child elements and onto the
 * XamEffects tap and touch attached properties, so callers bind plain properties instead of
 * reaching into the children. Each property has a static change callback that casts the bindable
 * and forwards to an instance handler. The handlers run only when a value is set, never for a
 * default, so the Gray touch and text colors and the true HasArrow are not applied until they are
 * assigned.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using XamEffects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupRightSvgButtonWithText : Frame
    {
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create (
              "CommandParameter", typeof (object), typeof (SvgButtonWithText), null, 
              BindingMode.OneWay, null, OnCommandParameterChanged);

        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create (
              "TappedCommand", typeof (System.Windows.Input.ICommand), typeof (SvgButtonWithText), null, 
              BindingMode.OneWay, null, OnTappedCommandChanged);

        public static readonly BindableProperty TouchColorProperty = BindableProperty.Create (
              "TouchColor", typeof (Color), typeof (SvgButtonWithText), Color.Gray, 
              BindingMode.OneWay, null, OnTouchColorChanged);

        public static readonly BindableProperty TextProperty = BindableProperty.Create (
              "Text", typeof (string), typeof (SvgButtonWithText), null, 
              BindingMode.OneWay, null, OnTextChanged);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
              "TextColor", typeof(Color), typeof(SvgButtonWithText), Color.Gray,
              BindingMode.OneWay, null, OnTextColorChanged);

        public static readonly BindableProperty HasArrowProperty = BindableProperty.Create(
              "HasArrow", typeof(bool), typeof(PopupRightSvgButtonWithText), true,
              BindingMode.OneWay, null, HasArrowPropertyChanged);

        public PopupRightSvgButtonWithText()
        {
            // Builds ButtonText and ButtonImage, which the change handlers write to whenever a
            // property is set.
            InitializeComponent();
        }

        public object CommandParameter
        {
            get => GetValue (CommandParameterProperty);
            set => SetValue (CommandParameterProperty, value);
        }
        static void OnCommandParameterChanged (BindableObject bindable, object oldValue, object newValue) => (bindable as PopupRightSvgButtonWithText)?.CommandParameterChanged (oldValue, newValue);
        /// <summary>
        /// The new value is copied straight onto the XamEffects tap parameter, so it reaches the
        /// command whether it is set before or after TappedCommand.
        /// </summary>
        void CommandParameterChanged(object oldValue, object newValue) => Commands.SetTapParameter (this, newValue);

        public System.Windows.Input.ICommand TappedCommand{
            get => (System.Windows.Input.ICommand)GetValue (TappedCommandProperty);
            set => SetValue (TappedCommandProperty, value);
        }
        static void OnTappedCommandChanged (BindableObject bindable, object oldValue, object newValue) => (bindable as PopupRightSvgButtonWithText)?.TappedCommandChanged ((System.Windows.Input.ICommand)oldValue, (System.Windows.Input.ICommand)newValue);
        void TappedCommandChanged (System.Windows.Input.ICommand oldValue, System.Windows.Input.ICommand newValue)
        {
            // The current CommandParameter is reapplied after the command is swapped. This keeps
            // the two in step when the parameter was bound first.
            Commands.SetTap (this, newValue);
            Commands.SetTapParameter (this, CommandParameter);
        }

        public Color TouchColor{
            get => (Color)GetValue (TouchColorProperty);
            set => SetValue (TouchColorProperty, value);
        }
        static void OnTouchColorChanged (BindableObject bindable, object oldValue, object newValue) => (bindable as PopupRightSvgButtonWithText)?.TouchColorChanged ((Color)oldValue, (Color)newValue);
        /// <summary>
        /// Drives the touch feedback color through TouchEffect rather than through the frame's own
        /// background.
        /// </summary>
        void TouchColorChanged (Color oldValue, Color newValue) => XamEffects.TouchEffect.SetColor (this, newValue);

        public string Text {
            get => (string)GetValue (TextProperty);
            set => SetValue (TextProperty, value);
        }
        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue) => (bindable as PopupRightSvgButtonWithText)?.TextChanged((string)oldValue, (string)newValue);
        void TextChanged (string oldText, string newText){
            // A null text is passed on as is and clears the label.
            ButtonText.Text = newText;
        }

        public Color TextColor{
            get => (Color)GetValue (TextColorProperty);
            set => SetValue (TextColorProperty, value);
        }
        static void OnTextColorChanged (BindableObject bindable, object oldValue, object newValue) => (bindable as PopupRightSvgButtonWithText)?.TextColorChanged ((Color)oldValue, (Color)newValue);
        void TextColorChanged (Color oldValue, Color newValue)
        {
            ButtonText.TextColor =  newValue;
            // Every color change also forces the label to center both its position and its text.
            // Any alignment set elsewhere is overwritten the next time TextColor changes.
            ButtonText.HorizontalOptions = LayoutOptions.Center;
            ButtonText.HorizontalTextAlignment = TextAlignment.Center;
        }

        public bool HasArrow{
            get => (bool)GetValue (HasArrowProperty);
            set => SetValue (HasArrowProperty, value);
        }
        static void HasArrowPropertyChanged (BindableObject bindable, object oldValue, object newValue) {
            // Any exception thrown while casting or applying the change is discarded, so a failed
            // update leaves the arrow as it was.
            try
            {
                (bindable as PopupRightSvgButtonWithText)?.HasArrowChanged((bool)oldValue, (bool)newValue);
            }
            catch (Exception)
            {
            }
        }
        void HasArrowChanged (bool oldValue, bool newValue)
        {
            // Only false has an effect: it blanks ButtonImage's text. Setting true afterwards does
            // not restore it, so the arrow stays hidden for this instance.
            if (!newValue)
            {
                ButtonImage.Text = null;
            }
        }
    }
}
