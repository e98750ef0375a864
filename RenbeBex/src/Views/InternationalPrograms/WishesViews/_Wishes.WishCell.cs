/*
 * Builds the rows of WishesListView in code: each item gets a label cell showing its Name, and
 * tapping the label passes that item to MoveToOrderedCommand on ThisView's binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Wishes : Grid
    {
        public _Wishes()
        {
            InitializeComponent();
            // Set after InitializeComponent, because WishesListView exists only once the XAML has
            // loaded.
            WishesListView.ItemTemplate = new DataTemplate(CreateWishCell);
        }

        private ViewCell CreateWishCell()
        {
            var label = new Label
            {
                Margin = (Thickness)new MarkupExtension.ThicknessExtension { Value = "10,0" }.ProvideValue(null),
                FontSize = (double)new MarkupExtension.SizeExtension { Value = 14d }.ProvideValue(null),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Sourced from ThisView because inside the cell the binding context is the list item.
            label.SetBinding(XamEffects.Commands.TapProperty, new Binding("BindingContext.MoveToOrderedCommand", source: ThisView));
            // The "." path passes the tapped item itself as the command parameter.
            label.SetBinding(XamEffects.Commands.TapParameterProperty, new Binding("."));
            label.SetBinding(Label.TextProperty, "Name");

            return new ViewCell { View = label };
        }
    }
}
