using Xamarin.Forms;

namespace RenbeBex.CustomRender
{
    /// <summary>A label that can draw a rounded border around its text.</summary>
    public class TimberLabel : Label
    {
        /// <summary>
        /// The name is spelled BorderColour, and bindings must use that spelling.
        /// </summary>
        public static readonly BindableProperty BorderColourProperty =
            BindableProperty.Create(nameof(BorderColour), typeof(Color), typeof(TimberLabel), Color.Transparent);

        /// <summary>
        /// The defaults draw no border (transparent, zero width). BorderColour and BorderWidth both
        /// need values before a border shows.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(TimberLabel), 0d);

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(TimberLabel), 0d);

        public Color BorderColour
        {
            get => (Color)GetValue(BorderColourProperty);
            set => SetValue(BorderColourProperty, value);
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
    }
}
