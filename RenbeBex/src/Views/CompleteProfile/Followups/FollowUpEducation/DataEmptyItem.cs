using Xamarin.Forms;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    /// <summary>A label of a record field that shows its Data (or Convert) value, "-" when empty.</summary>
    public class DataEmptyItem : Label
    {
        /// <summary>
        /// Both Data and Convert call Show with the new value, so whichever was set last decides
        /// Text. Neither one reads the other.
        /// </summary>
        public static readonly BindableProperty DataProperty = BindableProperty.Create(nameof(Data), typeof(object), typeof(DataEmptyItem), null, propertyChanged: (b, o, n) => ((DataEmptyItem)b).Show(n));
        public static readonly BindableProperty ConvertProperty = BindableProperty.Create(nameof(Convert), typeof(object), typeof(DataEmptyItem), null, propertyChanged: (b, o, n) => ((DataEmptyItem)b).Show(n));
        public object Data { get => GetValue(DataProperty); set => SetValue(DataProperty, value); }
        public object Convert { get => GetValue(ConvertProperty); set => SetValue(ConvertProperty, value); }
        /// <summary>
        /// Null, empty or whitespace-only text shows "-". Any other value shows its ToString(), so
        /// 0 shows "0".
        /// </summary>
        private void Show(object value) => Text = string.IsNullOrWhiteSpace(value?.ToString()) ? "-" : value.ToString();
    }
}
