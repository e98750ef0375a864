using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    /// <summary>The status bar colour a page asks for (attached property; the phone's renderer applies it).</summary>
    public static class AppBrownPortalMainPageStatusBarHelper
    {
        public static readonly BindableProperty StatusBarColorProperty =
            BindableProperty.CreateAttached("StatusBarColor", typeof(Color), typeof(AppBrownPortalMainPageStatusBarHelper), Color.Default);

        public static Color GetStatusBarColor(BindableObject view) => (Color)view.GetValue(StatusBarColorProperty);

        public static void SetStatusBarColor(BindableObject view, Color value) => view.SetValue(StatusBarColorProperty, value);
    }
}
