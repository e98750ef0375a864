using Xamarin.Forms;

namespace RenbeBex.CustomRender
{
    /// <summary>
    /// The app's entry: a bordered box (BorderColor, FocusBorderColor while focused), an optional
    /// icon on the left, the keyboard chosen by InputType, and a return key that moves the focus
    /// to NextEntry.
    /// </summary>
    public class EnhancedEntry : Entry
    {
        /// <summary>
        /// This grey matches the valid colour the validator behaviours set, so a field switches
        /// between this and red.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(EnhancedEntry), Color.FromHex("#dee2e6"));

        public static readonly BindableProperty FocusBorderColorProperty =
            BindableProperty.Create(nameof(FocusBorderColor), typeof(Color), typeof(EnhancedEntry), Color.RoyalBlue);

        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(EnhancedEntry), 1d);

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(EnhancedEntry), 5d);

        public static readonly BindableProperty LeftPaddingProperty =
            BindableProperty.Create(nameof(LeftPadding), typeof(double), typeof(EnhancedEntry), 10d);

        public static readonly BindableProperty RightPaddingProperty =
            BindableProperty.Create(nameof(RightPadding), typeof(double), typeof(EnhancedEntry), 10d);

        public static readonly BindableProperty LeftIconProperty =
            BindableProperty.Create(nameof(LeftIcon), typeof(string), typeof(EnhancedEntry));

        /// <summary>
        /// propertyChanged does not run for the default None, so the keyboard is only set once
        /// InputType is given a value.
        /// </summary>
        public static readonly BindableProperty InputTypeProperty =
            BindableProperty.Create(nameof(InputType), typeof(InputType), typeof(EnhancedEntry), InputType.None, propertyChanged: OnInputTypeChanged);

        /// <summary>
        /// Until a value is set, ReturnType stays at Entry's own default, because the callback does
        /// not run for the default value.
        /// </summary>
        public static readonly BindableProperty ReturnKeyTypeProperty =
            BindableProperty.Create(nameof(ReturnKeyType), typeof(ReturnKeyTypes), typeof(EnhancedEntry), ReturnKeyTypes.Default, propertyChanged: OnReturnKeyTypeChanged);

        /// <summary>
        /// This can be any View, not only an entry. Pressing return calls its Focus.
        /// </summary>
        public static readonly BindableProperty NextEntryProperty =
            BindableProperty.Create(nameof(NextEntry), typeof(View), typeof(EnhancedEntry));

        public EnhancedEntry()
        {
            // When NextEntry is null, pressing return moves the focus nowhere.
            Completed += (sender, e) => NextEntry?.Focus();
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Color FocusBorderColor
        {
            get => (Color)GetValue(FocusBorderColorProperty);
            set => SetValue(FocusBorderColorProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public double LeftPadding
        {
            get => (double)GetValue(LeftPaddingProperty);
            set => SetValue(LeftPaddingProperty, value);
        }

        public double RightPadding
        {
            get => (double)GetValue(RightPaddingProperty);
            set => SetValue(RightPaddingProperty, value);
        }

        /// <summary>Name of an SVG among the app's images.</summary>
        public string LeftIcon
        {
            get => (string)GetValue(LeftIconProperty);
            set => SetValue(LeftIconProperty, value);
        }

        public InputType InputType
        {
            get => (InputType)GetValue(InputTypeProperty);
            set => SetValue(InputTypeProperty, value);
        }

        public ReturnKeyTypes ReturnKeyType
        {
            get => (ReturnKeyTypes)GetValue(ReturnKeyTypeProperty);
            set => SetValue(ReturnKeyTypeProperty, value);
        }

        public View NextEntry
        {
            get => (View)GetValue(NextEntryProperty);
            set => SetValue(NextEntryProperty, value);
        }

        private static void OnInputTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var type = (InputType)newValue;
            var entry = (EnhancedEntry)bindable;
            // The order decides combined flags: Email wins over the phone kinds, and the phone
            // kinds win over the numeric kinds. A value with none of these flags leaves Keyboard
            // as it was, so changing back to None does not restore the default keyboard.
            if (type.HasFlag(InputType.Email)) entry.Keyboard = Keyboard.Email;
            else if (type.HasFlag(InputType.Mobile) || type.HasFlag(InputType.SaudiMobile) || type.HasFlag(InputType.Phone)) entry.Keyboard = Keyboard.Telephone;
            else if (type.HasFlag(InputType.Number) || type.HasFlag(InputType.IntegerNumber) || type.HasFlag(InputType.Percentage)) entry.Keyboard = Keyboard.Numeric;
        }

        private static void OnReturnKeyTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = (EnhancedEntry)bindable;
            // Translates the app's own enum into Xamarin's ReturnType. Any value not listed falls
            // back to Default.
            switch ((ReturnKeyTypes)newValue)
            {
                case ReturnKeyTypes.Next: entry.ReturnType = ReturnType.Next; break;
                case ReturnKeyTypes.Done: entry.ReturnType = ReturnType.Done; break;
                case ReturnKeyTypes.Go: entry.ReturnType = ReturnType.Go; break;
                case ReturnKeyTypes.Search: entry.ReturnType = ReturnType.Search; break;
                case ReturnKeyTypes.Send: entry.ReturnType = ReturnType.Send; break;
                default: entry.ReturnType = ReturnType.Default; break;
            }
        }
    }
}
