/*
 * Builds the advisory sessions page in code as a vertical stack holding a title bar with a booking
 * button, an empty-list label and a session list. Every binding path resolves against the page
 * itself, because the page is its own binding context. The label and the list are bound to the
 * same AdvisorySessions collection.
 */
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.AdvisorySessions
{
	public partial class AdvisorySessionsView : ContentPage
	{
		private AdvisorySessionsView ThisView;
		private ListView AdvisorySessionsList;

		private void InitializeComponent ()
		{
			ThisView = this;
			// The list must exist before the empty-list label is built, because the label takes
			// this instance as the view it hides.
			AdvisorySessionsList = new ListView();
			// Binding to the page means "AdvisorySessions" and "OpenBookAdvisorySession" must be
			// members of this page for the bindings to resolve.
			this.BindingContext = ThisView;
			this.Style = (Style)Application.Current.Resources["PageStyle"];
			this.FlowDirection = AppSettings.FlowDirection;

			StackLayout stack = new StackLayout { Spacing = 0 };
			TitleBar titleBar = new TitleBar { Title = (string)new TranslateExtension { Value = "Consultation Sessions Dates" }.ProvideValue(null) };
            var button_label  = new Button
            {
                Margin = (Thickness)new ThicknessExtension { Value = "10,0" }.ProvideValue(null),
                Padding = (Thickness)new ThicknessExtension { Value = "15,0" }.ProvideValue(null),
                Style = (Style)Application.Current.Resources ["GridCardBlueButton"],
                Text = (string)new TranslateExtension { Value = "Book An Appointment" }.ProvideValue(null)
                    };
            button_label.SetBinding(Button.CommandProperty, new Binding("OpenBookAdvisorySession"));
				titleBar.ViewBeforeTitle = button_label;
            stack.Children.Add(titleBar);

			EmptyListLabel emptyListLabel = new EmptyListLabel()
			{
				ViewToHide = AdvisorySessionsList,
				Text = (string)new TranslateExtension { Value = "There are no consultation sessions." }.ProvideValue(null),
            };

			// Binding the label to the list's source keeps both views driven by one collection.
			emptyListLabel.SetBinding(EmptyListLabel.ItemsSourceProperty, new Binding("AdvisorySessions", BindingMode.Default));
			stack.Children.Add(emptyListLabel);

            AdvisorySessionsList.SetBinding(ItemsView<Cell>.ItemsSourceProperty,new Binding("AdvisorySessions"));
            AdvisorySessionsList.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
			AdvisorySessionsList.SeparatorVisibility = SeparatorVisibility.None;
			AdvisorySessionsList.RowHeight = (int)new SizeIntExtension { Value = 220 }.ProvideValue(null);
			AdvisorySessionsList.VerticalOptions = LayoutOptions.FillAndExpand;

			AdvisorySessionsList.ItemTemplate = CreateSessionTemplate();

			stack.Children.Add(AdvisorySessionsList);

			this.Content = stack;
		}
	}
}
