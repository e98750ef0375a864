using Xamarin.Forms;

namespace RenbeBex.CustomRender
{
    /// <summary>An entry drawn without a box, only an underline in UnderlineColor.</summary>
    public class BorderlessEntry : Entry
    {
        public static readonly BindableProperty UnderlineColorProperty =
            BindableProperty.Create(nameof(UnderlineColor), typeof(Color), typeof(BorderlessEntry), Color.FromHex("#dee2e6"));

        public Color UnderlineColor
        {
            get => (Color)GetValue(UnderlineColorProperty);
            set => SetValue(UnderlineColorProperty, value);
        }
    }
}
