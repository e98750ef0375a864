/*
 * Builds in code the list-item template for advisory sessions: a ViewCell that wraps a clickable
 * white card holding a four-column, four-row grid. The grid shows the bound day message, the
 * interviewer name and the session time, then a row of action buttons. CreateSessionTemplate hands
 * LoadSessionCell to a DataTemplate as its factory, so each cell gets its own view tree. That
 * tree's data bindings resolve against the list item, while the button commands bind to this page
 * and receive the item as their parameter. Sizes, margins and captions go through markup-extension
 * helpers, and styles are looked up first in page resources, then in application resources.
 */
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.AdvisorySessions
{
    public partial class AdvisorySessionsView : ContentPage
    {
        /// <summary>
        /// Passing the method group lets the DataTemplate call LoadSessionCell whenever the list
        /// needs a new cell, rather than sharing one view tree across items.
        /// </summary>
        private DataTemplate CreateSessionTemplate()
        {
            return new DataTemplate(LoadSessionCell);
        }

        /// <summary>
        /// Returns object to fit the DataTemplate factory; every element built here inherits the
        /// list item as its BindingContext once the cell is bound.
        /// </summary>
        private object LoadSessionCell()
        {
            var cell = new ViewCell();

            var card = new MaterialCard();
            card.SetValue(MaterialCard.IsClickableProperty, true);
            card.BackgroundColor = Color.White;
            card.Padding = ProvideThickness("0");
            card.Margin = ProvideThickness("20,10");
            card.SetValue(MaterialCard.ElevationProperty, 20);
            card.CornerRadius = ProvideSizeFloat(15f);

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // Column 0 is Auto, so it widens to fit the longer of the two caption labels; columns
            // 1 to 3 split the remaining width equally and are spanned together by the value
            // labels.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Star heights share the card height in proportion 1.8 : 1.2 : 1.2 : 2, so out of a
            // total of 6.2 the button row gets about a third and the day row about 29 percent.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.8, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.2, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            var dayLabel = new Label
            {
                Margin = ProvideThickness("10"),
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };
            dayLabel.SetBinding(Label.TextProperty, new Binding("DaySessionMessage"));
            Grid.SetColumn(dayLabel, 0);
            Grid.SetRow(dayLabel, 0);
            // Spanning all four columns gives the day text the full card width before the tail
            // truncation takes effect.
            Grid.SetColumnSpan(dayLabel, 4);
            grid.Children.Add(dayLabel);

            var topSeparator = new BoxView
            {
                HeightRequest = ProvideSize(1),
                BackgroundColor = Color.FromHex("#ECF1FF")
            };
            Grid.SetColumn(topSeparator, 0);
            Grid.SetRow(topSeparator, 1);
            Grid.SetColumnSpan(topSeparator, 4);
            // Row 1 also holds the interviewer caption and value, which are added after this
            // separator and so are drawn above it.
            grid.Children.Add(topSeparator);

            var interviewerCaption = new Label
            {
                Margin = ProvideThickness("10,0"),
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Gray,
                FontSize = ProvideSize(12),
                Text = ProvideTranslation("Interview officer")
            };
            Grid.SetRow(interviewerCaption, 1);
            Grid.SetColumn(interviewerCaption, 0);
            grid.Children.Add(interviewerCaption);

            var timeCaption = new Label
            {
                Margin = ProvideThickness("10,0"),
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Gray,
                FontSize = ProvideSize(12),
                Text = ProvideTranslation("Time of the interview")
            };
            Grid.SetRow(timeCaption, 2);
            Grid.SetColumn(timeCaption, 0);
            grid.Children.Add(timeCaption);

            var interviewerName = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = ProvideSize(12),
                TextColor = Color.RoyalBlue
            };
            Grid.SetRow(interviewerName, 1);
            Grid.SetColumn(interviewerName, 1);
            // Spanning columns 1 to 3 puts the bound value beside its caption in column 0; if
            // Interviewer is null, the binding leaves the text at its default.
            Grid.SetColumnSpan(interviewerName, 3);
            interviewerName.SetBinding(Label.TextProperty, new Binding("Interviewer.FullName"));
            grid.Children.Add(interviewerName);

            var sessionTime = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = ProvideSize(12),
                TextColor = Color.RoyalBlue
            };
            Grid.SetRow(sessionTime, 2);
            Grid.SetColumn(sessionTime, 1);
            Grid.SetColumnSpan(sessionTime, 3);
            sessionTime.SetBinding(Label.TextProperty, new Binding("SessionTimeMessage"));
            grid.Children.Add(sessionTime);

            // Start keeps this one-unit line at the top of row 3, above the buttons that share the
            // row.
            var bottomSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = ProvideSize(1),
                BackgroundColor = Color.LightGray
            };
            Grid.SetColumn(bottomSeparator, 0);
            Grid.SetRow(bottomSeparator, 3);
            Grid.SetColumnSpan(bottomSeparator, 4);
            grid.Children.Add(bottomSeparator);

            var buttons = new StackLayout
            {
                Padding = new Thickness(5, 0),
                Spacing = 5,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(buttons, 0);
            Grid.SetColumnSpan(buttons, 4);
            // The stack shares row 3 with the bottom separator and is added to the grid after it,
            // so it is drawn on top.
            Grid.SetRow(buttons, 3);

            var helpButton = new Button
            {
                Padding = ProvideThickness("15,0"),
                Margin = ProvideThickness("5,13"),
                FontSize = ProvideSize(10),
                Text = ProvideTranslation("Help"),
                Style = FindStyle("GridCardBlueButton")
            };
            // The "." path passes the whole session item as the parameter, so the page's command
            // knows which card was tapped.
            helpButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // source: this makes the binding look for the command on the page rather than on the
            // inherited session item.
            helpButton.SetBinding(Button.CommandProperty, new Binding("OpenInstructionsCommand", source: this));
            buttons.Children.Add(helpButton);

            var changeButton = new Button
            {
                Padding = ProvideThickness("15,0"),
                FontSize = ProvideSize(10),
                Margin = ProvideThickness("5,13"),
                Text = ProvideTranslation("A change"),
                Style = FindStyle("GridCardBlueButton")
            };
            // The item's CanChange flag hides this button, and a hidden child takes no room in the
            // horizontal stack, so the buttons after it close up.
            changeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanChange"));
            changeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            changeButton.SetBinding(Button.CommandProperty, new Binding("ChangeAdvisorySessionCommand", source: this));
            buttons.Children.Add(changeButton);

            // The red style and the wider leading margin of 10 set the apology action apart from
            // the blue buttons beside it.
            var excuseButton = new Button
            {
                Padding = ProvideThickness("15,0"),
                FontSize = ProvideSize(10),
                TextColor = Color.White,
                Margin = ProvideThickness("10,13,5,13"),
                Text = ProvideTranslation("Apology"),
                Style = FindStyle("GridCardRedButton")
            };
            excuseButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanExcuse"));
            excuseButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            excuseButton.SetBinding(Button.CommandProperty, new Binding("ExcuseAdvisorySessionCommand", source: this));
            buttons.Children.Add(excuseButton);

            var interviewUrlButton = new Button
            {
                Padding = ProvideThickness("15,0"),
                FontSize = ProvideSize(10),
                Margin = ProvideThickness("10,13,5,13"),
                Text = ProvideTranslation("Interview Url"),
                Style = FindStyle("GridCardBlueButton")
            };
            // This button appears only when the item reports HasInterviewUrl.
            interviewUrlButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasInterviewUrl"));
            interviewUrlButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            interviewUrlButton.SetBinding(Button.CommandProperty, new Binding("OpenInterviewUrl", source: this));
            buttons.Children.Add(interviewUrlButton);

            grid.Children.Add(buttons);

            card.Content = grid;
            cell.View = card;
            return cell;
        }

        /// <summary>
        /// A key in the page resources wins over one in the application resources; a missing key or
        /// a non-Style value makes the lookup or the cast throw.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Reuses the XAML markup extension from code by calling ProvideValue with a null service
        /// provider, so the extension must produce its result without one; the cast throws if it
        /// returns anything other than a Thickness.
        /// </summary>
        private static Thickness ProvideThickness(string value)
        {
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

        /// <summary>
        /// Follows the same pattern for numeric sizes: the raw value goes in, and whatever the
        /// extension derives comes back as a double.
        /// </summary>
        private static double ProvideSize(double value)
        {
            return (double)new SizeExtension { Value = value }.ProvideValue(null);
        }

        /// <summary>
        /// A float variant, used for the card's corner radius.
        /// </summary>
        private static float ProvideSizeFloat(float value)
        {
            return (float)new SizeFloatExtension { Value = value }.ProvideValue(null);
        }

        private static string ProvideTranslation(string key)
        {
            // The key is the English caption text; the extension's string result is used directly,
            // with no cast.
            return new TranslateExtension { Value = key }.ProvideValue(null);
        }
    }
}
