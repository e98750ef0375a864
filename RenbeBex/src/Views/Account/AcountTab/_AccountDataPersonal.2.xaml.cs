/*
 * Builds a read-only personal-information panel in code: a title bar with an edit icon bound to
 * OpenEditViewCommand, then a scrollable list of translated captions, each followed by a value
 * bound to CurrentUser on a new AccountDataVm. Some pairs bind IsVisible to a flag path.
 */
using System;

using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.AcountTab
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _AccountDataPersonal : StackLayout
	{
		public _AccountDataPersonal()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			BindingContext = new AccountDataVm();

			var titleBar = new TitleBarWithIcons();
			titleBar.Title = Translate("Personal Information");

			var iconsLayout = new StackLayout();
			iconsLayout.Padding = (Thickness)ProvideValue(new ThicknessExtension { Value = "25,15,25,15" });
			iconsLayout.Orientation = StackOrientation.Horizontal;

			var editButton = new SvgButton();
			editButton.HeightRequest = (double)ProvideValue(new SizeExtension { Value = 25d });
			editButton.SetValue(SvgButton.SvgImageNameProperty, "edit_icon");
			editButton.SetBinding(SvgButton.TappedCommandProperty, new Binding("OpenEditViewCommand"));
			editButton.SetValue(SvgButton.TouchColorProperty, Color.White);
			editButton.WidthRequest = (double)ProvideValue(new SizeExtension { Value = 25d });

			iconsLayout.Children.Add(editButton);
			titleBar.Children.Add(iconsLayout);
			Children.Add(titleBar);

			var content = new StackLayout();
			content.Padding = (Thickness)ProvideValue(new ThicknessExtension { Value = "15,20" });
			content.Spacing = 0d;

			content.Children.Add(CreateCaption("Name in Arabic"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.FullName")));

			content.Children.Add(CreateCaption("Name in English"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.EnglishFullName")));

			content.Children.Add(CreateCaption("Username"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.Username")));

			content.Children.Add(CreateCaption("User Type"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.TypeString")));

			content.Children.Add(CreateCaption("Nationality"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.Nationality.Name")));

			content.Children.Add(CreateCaption("Gender"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.GenderText")));

			content.Children.Add(CreateCaption("Birth Date"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.BirthDate", converter: (IValueConverter)FindResource("FormatDateConverter"))));

			content.Children.Add(CreateCaption("Country of residence", "CurrentUser.IsMuqeemm"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.ResidenceCountry.ArabicName"), "CurrentUser.IsMuqeemm"));

			content.Children.Add(CreateCaption("City of Residence"));
			var cityValue = new Label();
			cityValue.Style = (Style)FindResource("ReadOnlyDataValue");
			cityValue.SetBinding(Label.TextProperty, new Binding("CurrentUser.CityDisplay"));
			content.Children.Add(cityValue);

			content.Children.Add(CreateCaption("ID Number", "CurrentUser.IsCitizen"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.YakeenID", stringFormat: "{0:D}"), "CurrentUser.IsCitizen"));

			content.Children.Add(CreateCaption("Residence Permit No.", "CurrentUser.IsMuqeemm"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.IqamaID"), "CurrentUser.IsMuqeemm"));

			content.Children.Add(CreateCaption("End date", "CurrentUser.IsMuqeemm"));
			content.Children.Add(CreateValue(new Binding("CurrentUser.IqamaExpirationDate", converter: (IValueConverter)FindResource("FormatDateConverter")), "CurrentUser.IsMuqeemm"));

			var scrollView = new ScrollView();
			scrollView.Content = content;
			Children.Add(scrollView);
		}

		private TimberLabel CreateCaption(string text, string visibilityPath = null)
		{
			var label = new TimberLabel();
			// Caption and value get the same path, so each pair shows or hides together; without a
			// path the label stays visible.
			if (visibilityPath != null)
				label.SetBinding(IsVisibleProperty, new Binding(visibilityPath));
			label.Style = (Style)FindResource("ReadOnlyDataLabel");
			label.Text = Translate(text);
			return label;
		}

		private TimberLabel CreateValue(BindingBase textBinding, string visibilityPath = null)
		{
			var label = new TimberLabel();
			if (visibilityPath != null)
				label.SetBinding(IsVisibleProperty, new Binding(visibilityPath));
			label.Style = (Style)FindResource("ReadOnlyDataValue");
			label.SetBinding(Label.TextProperty, textBinding);
			return label;
		}

		private static string Translate(string text)
		{
			return (string)ProvideValue(new TranslateExtension { Value = text });
		}

		private static object ProvideValue(IMarkupExtension extension)
		{
			// Every extension is given a null service provider.
			return extension.ProvideValue(null);
		}

		private object FindResource(string key)
		{
			// Local resources take precedence over application-wide ones with the same key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
