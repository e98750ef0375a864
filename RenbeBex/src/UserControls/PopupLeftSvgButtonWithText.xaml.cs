/*
 * A tappable Frame whose bindable properties each push their new value onward, either to a child
 * element built from the XAML or to an attached property of the XamEffects library. The command
 * and its parameter go to Commands, the touch color goes to TouchEffect, and text and text color
 * go to the ButtonText label. The arrow flag goes to ButtonImage and the enabled flag to the first
 * two stops of GradientBackground. Every push happens in a property-changed callback, so it only
 * runs when a value actually changes, and a default that is never overwritten is not applied to
 * the child.
 */
using RenbeBex.CustomRender;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamEffects;

namespace RenbeBex.UserControls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupLeftSvgButtonWithText : Frame {

        public PopupLeftSvgButtonWithText()
        {
            // Creates the named children ButtonText, ButtonImage and GradientBackground, which the
            // change callbacks below dereference, so those callbacks depend on this having run.
            InitializeComponent();
        }

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(propertyName: nameof(CommandParameter),
                                    returnType: typeof(object),
                                    declaringType: typeof(PopupLeftSvgButtonWithText),
                                    defaultValue: null,
                                    defaultBindingMode: BindingMode.OneWay,
                                    validateValue: null,
                                    propertyChanged: OnCommandParameterChanged);
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Each static callback follows the same pattern: cast the bindable to this control and
        /// forward to an instance method, doing nothing if the cast yields null.
        /// </summary>
        static void OnCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupLeftSvgButtonWithText)?.CommandParameterChanged(oldValue, newValue);
        }

        void CommandParameterChanged(object oldValue, object newValue)
        {
            // Only the new value is used, stored as the attached tap parameter that Commands
            // passes to the tap command.
            Commands.SetTapParameter(this, newValue);
        }

        public static readonly BindableProperty TappedCommandProperty =
          BindableProperty.Create(propertyName: nameof(TappedCommand),
                                  returnType: typeof(ICommand),
                                  declaringType: typeof(PopupLeftSvgButtonWithText),
                                  defaultValue: null,
                                  defaultBindingMode: BindingMode.OneWay,
                                  validateValue: null,
                                  propertyChanged: OnTappedCommandChanged);
        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        static void OnTappedCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupLeftSvgButtonWithText)?.TappedCommandChanged((ICommand)oldValue, (ICommand)newValue);
        }

        void TappedCommandChanged(ICommand oldValue, ICommand newValue)
        {
            // Attaching the command alone would drop any parameter set earlier, so the current
            // CommandParameter is applied again right after. For example, if CommandParameter is
            // set to 5 and then TappedCommand is set, the tap still receives 5, and setting them
            // in the reverse order gives the same result.
            Commands.SetTap(this, newValue);
            Commands.SetTapParameter(this, CommandParameter);
        }

        public static readonly BindableProperty TouchColorProperty =
          BindableProperty.Create(propertyName: nameof(TouchColor),
                                  returnType: typeof(Color),
                                  declaringType: typeof(PopupLeftSvgButtonWithText),
                                  defaultValue: Color.Gray,
                                  defaultBindingMode: BindingMode.OneWay,
                                  validateValue: null,
                                  propertyChanged: OnTouchColorChanged);

        public Color TouchColor
        {
            get => (Color)GetValue(TouchColorProperty);
            set => SetValue(TouchColorProperty, value);
        }

        static void OnTouchColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupLeftSvgButtonWithText)?.TouchColorChanged((Color)oldValue, (Color)newValue);
        }

        void TouchColorChanged(Color oldValue, Color newValue)
        {
            // Sets the ripple or highlight color of the touch effect on the frame itself, not on a
            // child.
            TouchEffect.SetColor(this, newValue);
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(propertyName: nameof(Text),
                                        returnType: typeof(string),
                                        declaringType: typeof(PopupLeftSvgButtonWithText),
                                        defaultValue: null,
                                        defaultBindingMode: BindingMode.OneWay,
                                        validateValue: null,
                                        propertyChanged: OnTextChanged);
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupLeftSvgButtonWithText)?.TextChanged((string)oldValue, (string)newValue);
        }

        void TextChanged(string oldText, string newText)
        {
            // Text lives only on the ButtonText label, and a null value is passed straight
            // through.
            ButtonText.Text = newText;
        }
        public static readonly BindableProperty TextColorProperty =
          BindableProperty.Create(propertyName: nameof(TextColor),
                                  returnType: typeof(Color),
                                  declaringType: typeof(PopupLeftSvgButtonWithText),
                                  defaultValue: Color.Gray,
                                  defaultBindingMode: BindingMode.OneWay,
                                  validateValue: null,
                                  propertyChanged: OnTextColorChanged);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupLeftSvgButtonWithText)?.TextColorChanged((Color)oldValue, (Color)newValue);
        }

        void TextColorChanged(Color oldValue, Color newValue)
        {
            // Besides the color, the label is centered horizontally, so centering only takes
            // effect once TextColor is set to something other than its default Gray.
            ButtonText.TextColor = newValue;
            ButtonText.HorizontalOptions = LayoutOptions.Center;
            ButtonText.HorizontalTextAlignment = TextAlignment.Center;
        }

        public static readonly BindableProperty HasArrowProperty =
           BindableProperty.Create(propertyName: nameof(HasArrow),
                                        returnType: typeof(bool),
                                        declaringType: typeof(PopupLeftSvgButtonWithText),
                                        defaultValue: true,
                                        defaultBindingMode: BindingMode.OneWay,
                                        validateValue: null,
                                        propertyChanged: HasArrowPropertyChanged);

        public bool HasArrow
        {
            get => (bool)GetValue(HasArrowProperty);
            set => SetValue(HasArrowProperty, value);
        }

        static void HasArrowPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Any exception from the casts or from updating ButtonImage is swallowed here, so a
            // failed update leaves the control as it was and raises no error.
            try
            {
                (bindable as PopupLeftSvgButtonWithText)?.HasArrowChanged((bool)oldValue, (bool)newValue);
            }
            catch (Exception)
            {
            }
        }

        void HasArrowChanged(bool oldValue, bool newValue)
        {
            // Only the false case is handled: clearing the image text hides the arrow glyph.
            // Setting HasArrow back to true does not restore it.
            if (!newValue)
            {
                ButtonImage.Text = null;
            }
        }

        public static readonly BindableProperty IsCustomEnabledProperty =
            BindableProperty.Create("IsEnabled", typeof(bool), typeof(PreviousNextButtons), true, BindingMode.OneWay, propertyChanged: OnIsCustomEnabledChanged);
        public bool IsCustomEnabled
        {
            get => (bool)GetValue(IsCustomEnabledProperty);
            set => SetValue(IsCustomEnabledProperty, value);
        }

        static void OnIsCustomEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupLeftSvgButtonWithText)?.IsCustomEnabledChanged((bool)newValue);
        }

        void IsCustomEnabledChanged(bool newValue)
        {
            // Only the colors change here. The tap command and touch effect stay attached, so taps
            // still reach TappedCommand while the control looks disabled.
            if (!newValue)
            {
                // Giving both stops the same color yields a flat gray fill. This assumes
                // GradientBackground has at least two stops, since indexes 0 and 1 are accessed
                // directly.
                GradientBackground.GradientStops[0].Color = Color.LightGray;
                GradientBackground.GradientStops[1].Color = Color.LightGray;
            }
            else
            {
                // The enabled look is a fixed two-color gradient that replaces whatever stop
                // colors the XAML originally declared.
                GradientBackground.GradientStops[0].Color = Color.FromHex("#a051ea");
                GradientBackground.GradientStops[1].Color = Color.RoyalBlue;
            }
        }
    }
}
