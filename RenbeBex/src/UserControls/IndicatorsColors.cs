using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>A legend: each of Colors as a dot beside the title at the same place in Titles.</summary>
    public class IndicatorsColors : FlexLayout
    {
        public static readonly BindableProperty ColorsProperty =
            BindableProperty.Create(nameof(Colors), typeof(IEnumerable<Color>), typeof(IndicatorsColors),
                propertyChanged: (b, o, n) => ((IndicatorsColors)b).Draw());

        public static readonly BindableProperty TitlesProperty =
            BindableProperty.Create(nameof(Titles), typeof(IEnumerable<string>), typeof(IndicatorsColors),
                propertyChanged: (b, o, n) => ((IndicatorsColors)b).Draw());

        public IndicatorsColors()
        {
            Wrap = FlexWrap.Wrap;
        }

        public IEnumerable<Color> Colors
        {
            get => (IEnumerable<Color>)GetValue(ColorsProperty);
            set => SetValue(ColorsProperty, value);
        }

        public IEnumerable<string> Titles
        {
            get => (IEnumerable<string>)GetValue(TitlesProperty);
            set => SetValue(TitlesProperty, value);
        }

        private void Draw()
        {
            // The legend is rebuilt from scratch whenever either list changes.
            Children.Clear();
            // Nothing is drawn until both lists are set.
            if (Colors == null || Titles == null) return;
            // Zip stops at the shorter list, so 3 colours and 2 titles give 2 entries.
            foreach (var (color, title) in Colors.Zip(Titles, (c, t) => (c, t)))
                Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 10, 5),
                    Children =
                    {
                        new BoxView { Color = color, WidthRequest = 10, HeightRequest = 10, CornerRadius = 5, VerticalOptions = LayoutOptions.Center },
                        new Label { Text = title, FontSize = 12 }
                    }
                });
        }
    }
}
