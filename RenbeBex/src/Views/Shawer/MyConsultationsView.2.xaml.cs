/*
 * Builds a right-to-left consultations screen in code: title-bar icon buttons navigate to the
 * new-consultation and search views, while an empty-state label and a list both bind to
 * Consultations. The view is its own binding context.
 */
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.ShawerService;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer
{
     [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyConsultationsView : StackLayout
    {
        public MyConsultationsView()
        {
            
            RequestConsultationCommand =  new RenbeBex.Helpers.AsyncCommand(()=> {
                App.Instance.Navigation.Navigate(App.Instance.Router.GetNameForFrontRoute(typeof(NewConsultationView)), id:default);
                // The navigation call runs synchronously, so a completed task satisfies the async
                // command's signature.
                return System.Threading.Tasks.Task.CompletedTask;
                 });

            SearchForConsultationCommand = new Command(()=>{
                App.Instance.Navigation.Navigate(App.Instance.Router.GetNameForFrontRoute(typeof(FirstMessageSearchView)), id:default);
                 });
            // The commands are created first so they already hold values when the buttons bind to
            // them.
            InitializeComponent();
            this.BindingContext = this;
        }

        private void InitializeComponent()
        {
            ThisView = this;
            Spacing = 0d;
            FlowDirection = FlowDirection.RightToLeft;
            BindingContext = ThisView;

            var titleBar = new TitleBar();
            titleBar.Title = (string)((IMarkupExtension)new TranslateExtension { Value = "Consult" }).ProvideValue(null);

            var buttonsGrid = new Grid();
            buttonsGrid.Margin = new Thickness(10d, 0d);
            buttonsGrid.WidthRequest = (double)((IMarkupExtension)new SizeExtension { Value = 80d }).ProvideValue(null);

            var requestButton = new SvgButton();
            requestButton.SetValue(Grid.ColumnProperty, 0);
            requestButton.SetValue(Layout.PaddingProperty, new Thickness(5d, 10d));
            requestButton.SetValue(SvgButton.SvgImageNameProperty, "plus_blue_icon");
            requestButton.SetBinding(SvgButton.TappedCommandProperty, "RequestConsultationCommand");
            buttonsGrid.Children.Add(requestButton);

            var searchButton = new SvgButton();
            searchButton.SetValue(Grid.ColumnProperty, 1);
            searchButton.SetValue(Layout.PaddingProperty, new Thickness(5d, 10d));
            searchButton.SetValue(SvgButton.SvgImageNameProperty, "search_blue_icon");
            searchButton.SetBinding(SvgButton.TappedCommandProperty, "SearchForConsultationCommand");
            buttonsGrid.Children.Add(searchButton);

            titleBar.Children.Add(buttonsGrid);
            Children.Add(titleBar);

            ConsultationsList = new ListView();
            EmptyListLabel = new RenbeBex.UserControls.EmptyListLabel();

            EmptyListLabel.SetBinding(RenbeBex.UserControls.EmptyListLabel.ItemsSourceProperty, "Consultations");
            EmptyListLabel.Text = (string)((IMarkupExtension)new TranslateExtension { Value = "You haven't requested any consultation yet." }).ProvideValue(null);
            EmptyListLabel.ViewToHide = ConsultationsList;
            Children.Add(EmptyListLabel);

            ConsultationsList.SetBinding(ListView.ItemsSourceProperty, "Consultations");
            ConsultationsList.ItemTemplate = new DataTemplate(new ConsultationCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            ConsultationsList.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            ConsultationsList.SeparatorVisibility = SeparatorVisibility.None;
            ConsultationsList.RowHeight = (int)((IMarkupExtension)new SizeIntExtension { Value = 220 }).ProvideValue(null);
            ConsultationsList.VerticalOptions = LayoutOptions.FillAndExpand;
            Children.Add(ConsultationsList);
        }
    }
}
