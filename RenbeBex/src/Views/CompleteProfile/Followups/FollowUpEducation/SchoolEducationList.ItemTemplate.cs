/*
 * Builds, in code, the item template for a list of school-education entries. The template shows
 * each entry as a clickable card with a four-by-four grid: a bold status title, a thin divider,
 * then labelled values for level, school and city, and an Edit and a Delete button. Text values
 * come from bindings to the item's properties, and every command is looked up on ThisView with the
 * item itself as the parameter. The two private helpers run markup extensions from code, so sizes
 * and translated text come from the same extensions XAML would use.
 */
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    public partial class SchoolEducationList : StackLayout
    {
        /// <summary>
        /// Parses a thickness string such as "20,10" through ThicknessExtension, so margins pass
        /// through the same scaling as in XAML; ProvideValue is called with no service provider
        /// because nothing is being parsed from XAML here.
        /// </summary>
        private static Thickness ScaledThickness(string value)
        {
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

        /// <summary>
        /// Looks up the localized text for a key through TranslateExtension, called outside XAML
        /// with no service provider.
        /// </summary>
        private static string Translate(string key)
        {
            return new TranslateExtension { Value = key }.ProvideValue(null);
        }

        #region Layout 
        /// <summary>
        /// Returns a new DataTemplate whose factory lambda runs once for each item, so every entry
        /// gets its own card, grid and buttons rather than sharing controls.
        /// </summary>
        private DataTemplate Layout()
        {

            DataTemplate dataTemplate = new DataTemplate(() =>
            {
                CustomRender.MaterialCard RequestCard = new CustomRender.MaterialCard { StyleId = "RequestCard" };

                // Binding to "." passes the whole bound item, not one property, as the click
                // parameter, so the details command knows which entry was tapped.
                RequestCard.SetBinding(CustomRender.MaterialCard.ClickCommandParameterProperty, new Binding("."));
                // Giving ThisView as the source overrides the item's BindingContext, so
                // DetailsCommand is resolved on ThisView rather than on the entry.
                RequestCard.SetBinding(CustomRender.MaterialCard.ClickCommandProperty, new Binding("DetailsCommand", source: ThisView));
                RequestCard.IsClickable = true;
                RequestCard.BackgroundColor = Color.White;
                RequestCard.Padding = ScaledThickness("0");
                RequestCard.Margin = ScaledThickness("20,10");
                RequestCard.Elevation = 15;
                // The extension returns an object, so the scaled size is cast to float because
                // CornerRadius is a float.
                RequestCard.CornerRadius = (float)new SizeFloatExtension { Value = 15f }.ProvideValue(null);

                // Zero spacing lets the divider lines run edge to edge across the four columns.
                Grid rootGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                // A ColumnDefinition without a width defaults to one star, so the four columns
                // split the card width equally, 25% each.
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition());//0
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition());//1
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition());//2
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition());//3

                // Star heights are proportional: the total is 1.8+1.2+1.2+2 = 6.2, so the title
                // row gets about 29%, each detail row about 19%, and the button row about 32%.
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.8*") });
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.2*") });
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.2*") });
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*") });



                // The title spans all four columns and is truncated at the tail, so a long status
                // name cannot push the card wider.
                Label education_Status_Label = new Label { Margin = ScaledThickness("10"), VerticalOptions = LayoutOptions.Center };
                education_Status_Label.SetBinding(Label.TextProperty, "EducationStatusName");
                education_Status_Label.LineBreakMode = LineBreakMode.TailTruncation;
                education_Status_Label.SetValue(Grid.ColumnProperty, 0);
                education_Status_Label.SetValue(Grid.RowProperty, 0);
                education_Status_Label.SetValue(Grid.ColumnSpanProperty, 4);
                education_Status_Label.SetValue(Label.FontAttributesProperty, new FontAttributesConverter().ConvertFromInvariantString("Bold"));
                education_Status_Label.SetValue(Label.TextColorProperty, Color.Black);
                rootGrid.Children.Add(education_Status_Label);

                // A thin divider spanning the full width of row 1, the same row as the level and
                // school labels.
                BoxView underLine = new BoxView();
                underLine.SetValue(Grid.ColumnProperty, 0);
                underLine.SetValue(Grid.RowProperty, 1);
                underLine.SetValue(Grid.ColumnSpanProperty, 4);
                underLine.HeightRequest = SizeExtension.GetValue(1);
                underLine.BackgroundColor = new Color(0.9254902005195618, 0.9450980424880981, 1, 1);
                rootGrid.Children.Add(underLine);

                // Captions sit in columns 0 and 2 and their bound values in columns 1 and 3, so
                // each row holds two caption and value pairs.
                Label Education_Level_Label = new Label { Margin = ScaledThickness("10,0"), VerticalOptions = LayoutOptions.Center, TextColor = Color.Gray };
                Education_Level_Label.FontSize = SizeExtension.GetValue(12);
                Education_Level_Label.SetValue(Grid.RowProperty, 1);
                Education_Level_Label.SetValue(Grid.ColumnProperty, 0);
                Education_Level_Label.Text = Translate("Educational level");
                rootGrid.Children.Add(Education_Level_Label);

                Label School_Label = new Label { Margin = ScaledThickness("10,0"), VerticalOptions = LayoutOptions.Center, TextColor = Color.Gray };
                School_Label.FontSize = SizeExtension.GetValue(12);
                School_Label.SetValue(Grid.RowProperty, 1);
                School_Label.SetValue(Grid.ColumnProperty, 2);
                School_Label.Text = Translate("School");
                rootGrid.Children.Add(School_Label);

                // City has no partner pair, so columns 2 and 3 of row 2 stay empty.
                Label City_Label = new Label { Margin = ScaledThickness("10,0"), VerticalOptions = LayoutOptions.Center, TextColor = Color.Gray };
                City_Label.FontSize = SizeExtension.GetValue(12);
                City_Label.SetValue(Grid.RowProperty, 2);
                City_Label.SetValue(Grid.ColumnProperty, 0);
                City_Label.Text = Translate("City");
                rootGrid.Children.Add(City_Label);

                // Value labels have no margin, so each value sits right next to its caption in the
                // neighbouring column.
                Label Educationl_Level_Value = new Label { VerticalOptions = LayoutOptions.Center };
                Educationl_Level_Value.FontSize = SizeExtension.GetValue(12);
                Educationl_Level_Value.SetValue(Grid.RowProperty, 1);
                Educationl_Level_Value.SetValue(Grid.ColumnProperty, 1);
                Educationl_Level_Value.SetBinding(Label.TextProperty, "EducationalLevelsName");
                Educationl_Level_Value.SetValue(Label.TextColorProperty, Color.RoyalBlue);
                rootGrid.Children.Add(Educationl_Level_Value);

                Label School_Value = new Label { VerticalOptions = LayoutOptions.Center };
                School_Value.FontSize = SizeExtension.GetValue(12);
                School_Value.SetValue(Grid.RowProperty, 1);
                School_Value.SetValue(Grid.ColumnProperty, 3);
                School_Value.SetBinding(Label.TextProperty, "SchoolName");
                School_Value.SetValue(Label.TextColorProperty, Color.RoyalBlue);
                rootGrid.Children.Add(School_Value);

                Label City_Value = new Label { VerticalOptions = LayoutOptions.Center };
                City_Value.FontSize = SizeExtension.GetValue(12);
                City_Value.SetValue(Grid.RowProperty, 2);
                City_Value.SetValue(Grid.ColumnProperty, 1);
                City_Value.SetBinding(Label.TextProperty, "CityName");
                City_Value.SetValue(Label.TextColorProperty, Color.RoyalBlue);
                rootGrid.Children.Add(City_Value);

                // VerticalOptions Start pins this divider to the top of row 3, above the buttons
                // that share the row.
                BoxView ButtomUnderLine = new BoxView();
                ButtomUnderLine.SetValue(Grid.ColumnProperty, 0);
                ButtomUnderLine.SetValue(Grid.RowProperty, 3);
                ButtomUnderLine.SetValue(Grid.ColumnSpanProperty, 4);
                ButtomUnderLine.SetValue(VerticalOptionsProperty, LayoutOptions.Start);
                ButtomUnderLine.HeightRequest = SizeExtension.GetValue(1);
                ButtomUnderLine.BackgroundColor = Color.LightGray;
                rootGrid.Children.Add(ButtomUnderLine);

                // Spans all four columns of row 3 and is aligned to the end, which right-aligns
                // the Edit and Delete buttons together.
                StackLayout BtnStack = new StackLayout { Spacing = 0, Padding = new Thickness(10, 0), HorizontalOptions = LayoutOptions.End };
                BtnStack.SetValue(Grid.ColumnProperty, 0);
                BtnStack.SetValue(Grid.RowProperty, 3);
                BtnStack.SetValue(Grid.ColumnSpanProperty, 4);
                BtnStack.Orientation = StackOrientation.Horizontal;

                Button EditBtn = new Button { Margin = ScaledThickness("5,13") };
                // Width comes from SizePercentExtension on the Width axis with 0.2, so both
                // buttons request the same width.
                EditBtn.WidthRequest = SizePercentExtension.GetValue(WidthHeight.Width, 0.2);
                EditBtn.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // As with the card, the item is the parameter and the command is resolved on
                // ThisView, not on the item.
                EditBtn.SetBinding(Button.CommandProperty, new Binding("EditCommand", source: ThisView));
                EditBtn.Text = Translate("Modification");
                // The resource indexer throws if the key is missing from the application
                // resources, so the style name must be defined there.
                EditBtn.Style = (Style)Application.Current.Resources["GridCardBlueButton"];
                // A locally set value takes precedence over a style setter, so this border colour
                // applies whatever the style sets.
                EditBtn.BorderColor = Color.LightGray;
                BtnStack.Children.Add(EditBtn);

                // The larger left margin of 10 keeps a gap between this button and Edit.
                Button DeleteBtn = new Button { Margin = ScaledThickness("10,13,5,13") };
                DeleteBtn.WidthRequest = SizePercentExtension.GetValue(WidthHeight.Width, 0.2);
                DeleteBtn.SetBinding(Button.CommandParameterProperty, new Binding("."));
                DeleteBtn.SetBinding(Button.CommandProperty, new Binding("DeleteCommand", source: ThisView));
                DeleteBtn.Text = Translate("Delete");
                DeleteBtn.Style = (Style)Application.Current.Resources["GridCardRedButton"];
                BtnStack.Children.Add(DeleteBtn);

                rootGrid.Children.Add(BtnStack);

                RequestCard.Content = rootGrid;

                // The template's result is a ViewCell whose View is the finished card.
                return new ViewCell { View = RequestCard };
            });

            return dataTemplate;
        }
    }
}

#endregion
