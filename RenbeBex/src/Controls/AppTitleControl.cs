using Xamarin.Forms;

namespace RenbeBex.Controls
{
    /// <summary>The title shown in a page's navigation bar.</summary>
    public class AppTitleControl : Label
    {
        /// <summary>
        /// Setting AppTitle copies it into Text. Setting Text later does not change AppTitle.
        /// </summary>
        public static readonly BindableProperty AppTitleProperty =
            BindableProperty.Create(nameof(AppTitle), typeof(string), typeof(AppTitleControl),
                propertyChanged: (b, o, n) => ((AppTitleControl)b).Text = (string)n);

        public AppTitleControl()
        {
            FontAttributes = FontAttributes.Bold;
            VerticalTextAlignment = TextAlignment.Center;
        }

        public string AppTitle
        {
            get => (string)GetValue(AppTitleProperty);
            set => SetValue(AppTitleProperty, value);
        }
    }
}
