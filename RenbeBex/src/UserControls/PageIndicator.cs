using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>ItemsCount dots of the given Size, the one at SelectedIndex filled.</summary>
    public class PageIndicator : StackLayout
    {
        /// <summary>
        /// All three properties redraw on change. With the defaults (ItemsCount 0), no dot is drawn
        /// until ItemsCount is set.
        /// </summary>
        public static readonly BindableProperty ItemsCountProperty =
            BindableProperty.Create(nameof(ItemsCount), typeof(int), typeof(PageIndicator), 0,
                propertyChanged: (b, o, n) => ((PageIndicator)b).Draw());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(PageIndicator), 0,
                propertyChanged: (b, o, n) => ((PageIndicator)b).Draw());

        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(double), typeof(PageIndicator), 10d,
                propertyChanged: (b, o, n) => ((PageIndicator)b).Draw());

        public int ItemsCount
        {
            get => (int)GetValue(ItemsCountProperty);
            set => SetValue(ItemsCountProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public double Size
        {
            get => (double)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        /// <summary>
        /// Rebuilds every dot from scratch. A count of zero or below leaves none, and a
        /// SelectedIndex outside 0..ItemsCount-1 leaves every dot dim.
        /// </summary>
        private void Draw()
        {
            Children.Clear();
            // A radius of half the size makes each dot round: Size 10 gives radius 5. Unselected
            // dots have alpha 100 of 255, about 39% opaque.
            for (var i = 0; i < ItemsCount; i++)
                Children.Add(new BoxView
                {
                    WidthRequest = Size,
                    HeightRequest = Size,
                    CornerRadius = Size / 2,
                    Color = i == SelectedIndex ? Color.White : Color.FromRgba(255, 255, 255, 100)
                });
        }
    }
}
