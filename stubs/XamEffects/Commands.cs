// Stand-in for XamEffects' Commands and TouchEffect attached properties: no touch drawing; the host reads Commands.Tap/TapParameter off an element to tap it.
using System.Windows.Input;
using Xamarin.Forms;

namespace XamEffects
{
    /// <summary>The tap command of an element: the host runs GetTap(element) with GetTapParameter(element).</summary>
    public static class Commands
    {
        public static readonly BindableProperty TapProperty =
            BindableProperty.CreateAttached("Tap", typeof(ICommand), typeof(Commands), null);

        public static readonly BindableProperty TapParameterProperty =
            BindableProperty.CreateAttached("TapParameter", typeof(object), typeof(Commands), null);

        public static ICommand GetTap(BindableObject view) => (ICommand)view.GetValue(TapProperty);
        public static void SetTap(BindableObject view, ICommand value) => view.SetValue(TapProperty, value);
        public static object GetTapParameter(BindableObject view) => view.GetValue(TapParameterProperty);
        public static void SetTapParameter(BindableObject view, object value) => view.SetValue(TapParameterProperty, value);
    }

    /// <summary>Touch highlight colour; nothing is drawn here.</summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.CreateAttached("Color", typeof(Color), typeof(TouchEffect), Color.Default);

        public static Color GetColor(BindableObject view) => (Color)view.GetValue(ColorProperty);
        public static void SetColor(BindableObject view, Color value) => view.SetValue(ColorProperty, value);
    }
}
