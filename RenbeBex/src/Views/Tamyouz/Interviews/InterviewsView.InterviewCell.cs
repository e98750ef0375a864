/*
 * Builds in code the list cell for the interviews page. The cell is a card holding a three-row
 * grid: a bound day message, a shaded period row with a caption and bound period text, and a row
 * of action buttons. Label text and button visibility bind to the cell's own binding context,
 * which is the interview item. Button commands bind to ThisPage and pass that item as the
 * parameter. Sizes, margins and translated captions come from markup extensions evaluated
 * directly, and button styles are looked up by key in page resources, then in application
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;


namespace RenbeBex.Views.Tamyouz.Interviews
{
    public partial class InterviewsView : ContentPage
    {
        /// <summary>
        /// Each call builds a new, separate element tree and wraps it in a ViewCell, so no views
        /// are shared between cells.
        /// </summary>
        private ViewCell CreateInterviewCell()
        {
            var card = new MaterialCard
            {
                Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "20,10" }),
                Padding = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "0" }),
                BackgroundColor = Color.White,
                CornerRadius = (float)ProvideMarkupValue(new SizeFloatExtension { Value = 15f })
            };
            card.SetValue(MaterialCard.ElevationProperty, 20);
            card.SetValue(MaterialCard.IsClickableProperty, true);

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // The first column sizes to its content, which is the period caption. The other three
            // columns share the remaining width equally.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The star weights 1.8, 1.2 and 2 add up to 5, so the rows get 36%, 24% and 40% of the
            // card height.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.8, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            var dayMessageLabel = new Label
            {
                Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "10" }),
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            dayMessageLabel.SetBinding(Label.TextProperty, "DayMessage");
            Grid.SetRow(dayMessageLabel, 0);
            Grid.SetColumn(dayMessageLabel, 0);
            // The day message spans all four columns, and tail truncation keeps a long message on
            // one line.
            Grid.SetColumnSpan(dayMessageLabel, 4);
            grid.Children.Add(dayMessageLabel);

            // This box fills row 1 across every column to form a tinted band. It is added before
            // the caption and period labels, so it is drawn beneath them.
            var periodBackground = new BoxView
            {
                BackgroundColor = Color.FromHex("#ECF1FF"),
                HeightRequest = (double)ProvideMarkupValue(new SizeExtension { Value = 1d })
            };
            Grid.SetRow(periodBackground, 1);
            Grid.SetColumn(periodBackground, 0);
            Grid.SetColumnSpan(periodBackground, 4);
            grid.Children.Add(periodBackground);

            var periodCaptionLabel = new Label
            {
                Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "10,0" }),
                FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 12d }),
                Text = (string)ProvideMarkupValue(new TranslateExtension { Value = "🕜 interview period" }),
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(periodCaptionLabel, 1);
            Grid.SetColumn(periodCaptionLabel, 0);
            grid.Children.Add(periodCaptionLabel);

            var periodLabel = new Label
            {
                FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 12d }),
                TextColor = Color.RoyalBlue,
                VerticalOptions = LayoutOptions.Center
            };
            periodLabel.SetBinding(Label.TextProperty, "PeriodText");
            Grid.SetRow(periodLabel, 1);
            Grid.SetColumn(periodLabel, 1);
            Grid.SetColumnSpan(periodLabel, 3);
            grid.Children.Add(periodLabel);

            // With VerticalOptions set to Start, the separator stays a thin line at the top of row
            // 2 instead of filling the row. It is added before the button layout, so the buttons
            // are drawn over it.
            var separator = new BoxView
            {
                BackgroundColor = Color.LightGray,
                HeightRequest = (double)ProvideMarkupValue(new SizeExtension { Value = 1d }),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(separator, 2);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 4);
            grid.Children.Add(separator);

            // The button row occupies the same cell as the separator but is added to the grid only
            // after its buttons are created.
            var buttonsLayout = new StackLayout
            {
                Padding = new Thickness(5, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            Grid.SetRow(buttonsLayout, 2);
            Grid.SetColumn(buttonsLayout, 0);
            Grid.SetColumnSpan(buttonsLayout, 4);

            // Unlike the other two buttons, Help has no visibility binding, so it is shown on
            // every cell.
            var helpButton = new Button
            {
                Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "5,13" }),
                Padding = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "15,0" }),
                FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 10d }),
                Style = FindStyle("GridCardBlueButton"),
                Text = (string)ProvideMarkupValue(new TranslateExtension { Value = "Help" })
            };
            // The command is resolved on ThisPage rather than on the item, while the "." binding
            // passes the whole bound item. This lets the page command tell which interview was
            // tapped.
            helpButton.SetBinding(Button.CommandProperty, new Binding("OpenInstructionsCommand", source: ThisPage));
            helpButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            buttonsLayout.Children.Add(helpButton);

            var changeButton = new Button
            {
                Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "5,13" }),
                Style = FindStyle("GridCardBlueButton"),
                Text = (string)ProvideMarkupValue(new TranslateExtension { Value = "A change" })
            };
            changeButton.SetBinding(Button.CommandProperty, new Binding("ChangeTimeCommand", source: ThisPage));
            changeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // When CanChange is false the button is hidden, and the horizontal stack gives its
            // space to the remaining buttons.
            changeButton.SetBinding(VisualElement.IsVisibleProperty, "CanChange");
            buttonsLayout.Children.Add(changeButton);

            var interviewUrlButton = new Button
            {
                Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "5,13" }),
                Style = FindStyle("GridCardBlueButton"),
                Text = (string)ProvideMarkupValue(new TranslateExtension { Value = "Interview Url" })
            };
            interviewUrlButton.SetBinding(Button.CommandProperty, new Binding("OpenInterviewUrl", source: ThisPage));
            interviewUrlButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // This button appears only for items whose HasInterviewUrl is true.
            interviewUrlButton.SetBinding(VisualElement.IsVisibleProperty, "HasInterviewUrl");
            buttonsLayout.Children.Add(interviewUrlButton);

            grid.Children.Add(buttonsLayout);

            card.Content = grid;

            return new ViewCell { View = card };
        }

        /// <summary>
        /// Page resources are checked first, so a page style overrides an application style with
        /// the same key. The method returns null if the key is missing or the value is not a Style,
        /// and the button then keeps its default look.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }

        /// <summary>
        /// No service provider is passed, so every extension used here must produce its value
        /// without one. The casts at the call sites, such as unboxing to Thickness, throw if the
        /// returned type differs.
        /// </summary>
        private static object ProvideMarkupValue(IMarkupExtension extension)
        {
            return extension.ProvideValue(null);
        }
    }
}
