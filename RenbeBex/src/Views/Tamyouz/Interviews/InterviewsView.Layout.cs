/*
 * Builds the interviews page in code: a title bar with a booking button, a list and an empty-list
 * label both bound to Interviews, and a hidden note row placed above the list.
 */
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Interviews
{
    public partial class InterviewsView : ContentPage
    {
        private InterviewsView ThisPage;
        private Grid GridNote;
        private Label LblNote;
        private ListView InterviewsList;

        public InterviewsView()
        {
            InitializeComponent();
        }

        private static T ProvideValue<T>(IMarkupExtension extension)
        {
            // Resolves the extension with a null service provider, so it runs outside any XAML
            // parsing context.
            return (T)extension.ProvideValue(null);
        }

        private void InitializeComponent()
        {
            ThisPage = this;
            BindingContext = this;
            FlowDirection = AppSettings.FlowDirection;
            Style = (Style)Application.Current.Resources["PageStyle"];

            var layout = new StackLayout
            {
                Spacing = 0
            };

            var bookButton = new Button
            {
                Margin = ProvideValue<Thickness>(new ThicknessExtension { Value = "10,0" }),
                Padding = ProvideValue<Thickness>(new ThicknessExtension { Value = "15,0" }),
                Style = (Style)Application.Current.Resources["GridCardBlueButton"],
                Text = ProvideValue<string>(new TranslateExtension { Value = "Book An Appointment" })
            };
            bookButton.SetBinding(Button.CommandProperty, "OpenBookInterviewPage");

            var titleBar = new TitleBar
            {
                Title = ProvideValue<string>(new TranslateExtension { Value = "Interview date" })
            };
            titleBar.SetValue(TitleBar.ViewBeforeTitleProperty, bookButton);
            layout.Children.Add(titleBar);

            InterviewsList = new ListView
            {
                RowHeight = ProvideValue<int>(new SizeIntExtension { Value = 180 }),
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                ItemTemplate = new DataTemplate(CreateInterviewCell)
            };
            InterviewsList.SetBinding(ListView.ItemsSourceProperty, "Interviews");

            var emptyListLabel = new EmptyListLabel
            {
                Text = ProvideValue<string>(new TranslateExtension { Value = "There are no interviews." }),
                ViewToHide = InterviewsList
            };
            emptyListLabel.SetBinding(EmptyListLabel.ItemsSourceProperty, "Interviews");
            layout.Children.Add(emptyListLabel);

            GridNote = new Grid
            {
                Margin = ProvideValue<Thickness>(new ThicknessExtension { Value = "0,10,0,10" }),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 5,
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false
            };

            var noteIcon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = (string)Application.Current.Resources["AwesomeIcon"],
                FontSize = ProvideValue<double>(new SizeExtension { Value = 20d }),
                HorizontalOptions = LayoutOptions.Fill,
                Text = "\uF071",
                TextColor = Color.FromHex("#F9C74F"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(noteIcon, 0);
            GridNote.Children.Add(noteIcon);

            LblNote = new Label
            {
                FontFamily = (OnPlatform<string>)Application.Current.Resources["NormalFont"],
                FontSize = ProvideValue<double>(new SizeExtension { Value = 12d }),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = 1.6,
                Text = "",
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(LblNote, 1);
            GridNote.Children.Add(LblNote);
            layout.Children.Add(GridNote);

            layout.Children.Add(InterviewsList);

            Content = layout;
        }
    }
}
