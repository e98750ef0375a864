/*
 * Builds a titled section whose placeholder label and list both bind to this view's
 * GraduateStudiesEducationsList property.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
	public partial class GraduateStudiesEducationList : StackLayout
	{
		/// <summary>
		/// Setting BindingContext to this makes both bindings read the property from this control
		/// itself.
		/// </summary>
		private void InitializeComponent()
		{
			ThisView = this;
			Spacing = 0.0;
			MinimumHeightRequest = 50.0;
			BindingContext = this;

			StackLayout stackLayout = new StackLayout();
			stackLayout.Spacing = 0.0;

			SubTabTitle subTabTitle = new SubTabTitle();
			subTabTitle.Title = (string)((IMarkupExtension)new TranslateExtension { Value = "Graduate Studies" }).ProvideValue(null);
			stackLayout.Children.Add(subTabTitle);

			BoxView boxView = new BoxView();
			boxView.HeightRequest = (double)((IMarkupExtension)new SizeExtension { Value = 10.0 }).ProvideValue(null);
			stackLayout.Children.Add(boxView);

			Label label = new Label();
			label.SetBinding(VisualElement.IsVisibleProperty, new Binding("GraduateStudiesEducationsList", converter: (IValueConverter)Application.Current.Resources["DataSourceEmptyConverter"]));
			label.VerticalOptions = LayoutOptions.FillAndExpand;
			label.VerticalTextAlignment = TextAlignment.Center;
			label.HorizontalOptions = LayoutOptions.Center;
			label.TextColor = Color.OrangeRed;
			label.FontSize = (double)((IMarkupExtension)new SizeExtension { Value = 18.0 }).ProvideValue(null);
			label.Text = (string)((IMarkupExtension)new TranslateExtension { Value = "There is no data" }).ProvideValue(null);
			stackLayout.Children.Add(label);

			ListView listView = new ListView();
			listView.SetBinding(ListView.ItemsSourceProperty, "GraduateStudiesEducationsList");
			listView.SeparatorVisibility = SeparatorVisibility.None;
			listView.RowHeight = (int)((IMarkupExtension)new SizeIntExtension { Value = 220 }).ProvideValue(null);
			listView.VerticalOptions = LayoutOptions.FillAndExpand;

			DataTemplate dataTemplate = new DataTemplate();
			ItemTemplateLoader itemTemplateLoader = new ItemTemplateLoader();
			itemTemplateLoader.parentValues = new object[] { dataTemplate, listView, stackLayout, this };
			itemTemplateLoader.root = this;
			((IDataTemplate)dataTemplate).LoadTemplate = itemTemplateLoader.LoadDataTemplate;
			listView.ItemTemplate = dataTemplate;
			stackLayout.Children.Add(listView);

			Children.Add(stackLayout);
		}
	}
}
