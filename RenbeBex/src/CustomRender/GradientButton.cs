using Xamarin.Forms;

namespace RenbeBex.CustomRender
{
    /// <summary>A button whose background runs from StartColor to EndColor.</summary>
    public class GradientButton : Button
    {
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(GradientButton), Color.FromHex("#a051ea"), propertyChanged: OnColorsChanged);

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(GradientButton), Color.RoyalBlue, propertyChanged: OnColorsChanged);

        /// <summary>
        /// propertyChanged does not run for default values, so the constructor paints the default
        /// gradient itself.
        /// </summary>
        public GradientButton()
        {
            SetGradient();
        }

        public Color StartColor
        {
            get => (Color)GetValue(StartColorProperty);
            set => SetValue(StartColorProperty, value);
        }

        public Color EndColor
        {
            get => (Color)GetValue(EndColorProperty);
            set => SetValue(EndColorProperty, value);
        }

        private static void OnColorsChanged(BindableObject bindable, object oldValue, object newValue) => (bindable as GradientButton)?.SetGradient();

        private void SetGradient()
        {
            // The gradient runs left to right, from (0,0) to (1,0) in relative units. StartColor
            // is solid over the first tenth, then blends into EndColor at the right edge.
            Background = new LinearGradientBrush(new GradientStopCollection
            {
                new GradientStop(StartColor, 0.1f),
                new GradientStop(EndColor, 1f)
            }, new Point(0, 0), new Point(1, 0));
        }
    }
}
