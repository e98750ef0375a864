/*
 * Builds, in code, a verification form whose bindings expect a context exposing VerificationData
 * and ConfirmIdentityCommand. The Arabic name entries chain focus through NextEntry. Opposite
 * bindings on IsSaudiSelected show either the city picker or the free-text city entry, never both.
 */
using FFImageLoading;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.UserControls;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _HasIdentityVerification : StackLayout
    {
        public _HasIdentityVerification()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All four Arabic entries are created before any is configured, so each NextEntry can
        /// already point at the following one.
        /// </summary>
        private void InitializeComponent()
        {
            Padding = GetThickness("0");
            Spacing = 0d;

            var headerLabel = new Label
            {
                Margin = GetThickness("20,10"),
                Style = GetResource<Style>("SectionHeaderStyle"),
                Text = Translate("Confirmation of identity")
            };
            headerLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("VerificationData.IsInConfirmationPage", converter: GetResource<IValueConverter>("NegateBooleanConverter")));
            Children.Add(headerLabel);

            var scrollView = new ScrollView();
            scrollView.SetValue(Grid.RowProperty, 1);

            var contentLayout = new StackLayout
            {
                Padding = GetThickness("20,10"),
                Spacing = 15d
            };

            FullName = new StackLayout();
            FirstNameArabic = new EnhancedEntry();
            SecondNameArabic = new EnhancedEntry();
            ThirdNameArabic = new EnhancedEntry();
            FourthNameArabic = new EnhancedEntry();
            FullNameEnglish = new StackLayout();

            var fullNameHeader = new Grid
            {
                MinimumHeightRequest = GetSize(50d)
            };
            fullNameHeader.Children.Add(new Label
            {
                Style = GetResource<Style>("EntryLabel"),
                Text = Translate("Quartet name")
            });

            var infoButton = new SvgButton
            {
                Margin = GetThickness("10,0"),
                HeightRequest = GetSize(30d),
                WidthRequest = GetSize(30d),
                HorizontalOptions = LayoutOptions.End
            };
            infoButton.SetValue(SvgButton.CommandParameterProperty, Translate("Also registered in the ID card"));
            infoButton.SetValue(SvgButton.SvgImageNameProperty, "info");
            infoButton.SetValue(SvgButton.TappedCommandProperty, SharedCommands.ShowAlertCommand);
            fullNameHeader.Children.Add(infoButton);
            FullName.Children.Add(fullNameHeader);

            FirstNameArabic.Margin = GetThickness("20,0");
            FirstNameArabic.NextEntry = SecondNameArabic;
            FirstNameArabic.Placeholder = Translate("First Name");
            FirstNameArabic.ReturnKeyType = ReturnKeyTypes.Next;
            FirstNameArabic.SetBinding(Entry.TextProperty, new Binding("VerificationData.FirstNameArabic"));
            FullName.Children.Add(FirstNameArabic);

            SecondNameArabic.Margin = GetThickness("20,0");
            SecondNameArabic.NextEntry = ThirdNameArabic;
            SecondNameArabic.Placeholder = Translate("Second name");
            SecondNameArabic.ReturnKeyType = ReturnKeyTypes.Next;
            SecondNameArabic.SetBinding(Entry.TextProperty, new Binding("VerificationData.SecondNameArabic"));
            FullName.Children.Add(SecondNameArabic);

            ThirdNameArabic.Margin = GetThickness("20,0");
            ThirdNameArabic.NextEntry = FourthNameArabic;
            ThirdNameArabic.Placeholder = Translate("Third name");
            ThirdNameArabic.ReturnKeyType = ReturnKeyTypes.Next;
            ThirdNameArabic.SetBinding(Entry.TextProperty, new Binding("VerificationData.ThirdNameArabic"));
            FullName.Children.Add(ThirdNameArabic);

            FourthNameArabic.Margin = GetThickness("20,0");
            FourthNameArabic.Placeholder = Translate("Fourth name");
            FourthNameArabic.SetBinding(Entry.TextProperty, new Binding("VerificationData.FourthNameArabic"));
            FullName.Children.Add(FourthNameArabic);

            contentLayout.Children.Add(FullName);

            FullNameEnglish.Children.Add(new Label
            {
                Style = GetResource<Style>("EntryLabel"),
                Text = "الاسم الكامل بالانجليزية"
            });

            var firstNameEnglish = new EnhancedEntry
            {
                Margin = GetThickness("20,0"),
                Placeholder = "English First Name",
                ReturnKeyType = ReturnKeyTypes.Next
            };
            firstNameEnglish.SetBinding(Entry.TextProperty, new Binding("VerificationData.FirstNameEnglish"));
            FullNameEnglish.Children.Add(firstNameEnglish);

            var secondNameEnglish = new EnhancedEntry
            {
                Margin = GetThickness("20,0"),
                Placeholder = "English Second Name",
                ReturnKeyType = ReturnKeyTypes.Next
            };
            secondNameEnglish.SetBinding(Entry.TextProperty, new Binding("VerificationData.SecondNameEnglish"));
            FullNameEnglish.Children.Add(secondNameEnglish);

            var thirdNameEnglish = new EnhancedEntry
            {
                Margin = GetThickness("20,0"),
                Placeholder = "English Third Name",
                ReturnKeyType = ReturnKeyTypes.Next
            };
            thirdNameEnglish.SetBinding(Entry.TextProperty, new Binding("VerificationData.ThirdNameEnglish"));
            FullNameEnglish.Children.Add(thirdNameEnglish);

            var fourthNameEnglish = new EnhancedEntry
            {
                Margin = GetThickness("20,0"),
                Placeholder = "English Fourth Name"
            };
            fourthNameEnglish.SetBinding(Entry.TextProperty, new Binding("VerificationData.FourthNameEnglish"));
            FullNameEnglish.Children.Add(fourthNameEnglish);

            contentLayout.Children.Add(FullNameEnglish);

            var birthDatePicker = new DatePickerEntry
            {
                ChangeValueText = Translate("Birth Date")
            };
            birthDatePicker.SetBinding(DatePickerEntry.SelectedDateProperty, new Binding("VerificationData.BirthDate"));
            contentLayout.Children.Add(birthDatePicker);

            var nationalIdEntry = new EnhancedEntry
            {
                Keyboard = Keyboard.Numeric,
                Placeholder = Translate("ID/Residence Number")
            };
            nationalIdEntry.SetBinding(Entry.TextProperty, new Binding("VerificationData.NationalId"));
            contentLayout.Children.Add(nationalIdEntry);

            var nationalityPicker = new ItemPicker
            {
                ChangeValueText = Translate("Nationality")
            };
            nationalityPicker.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("VerificationData.IsSaudi", converter: GetResource<IValueConverter>("NegateBooleanConverter")));
            nationalityPicker.SetBinding(ItemPicker.ItemsProperty, new Binding("VerificationData.Nationalities"));
            nationalityPicker.SetBinding(ItemPicker.SelectedItemProperty, new Binding("VerificationData.Nationality"));
            contentLayout.Children.Add(nationalityPicker);

            var residenceCountryPicker = new ItemPicker
            {
                ChangeValueText = Translate("Country of Residence")
            };
            residenceCountryPicker.SetBinding(ItemPicker.ItemsProperty, new Binding("VerificationData.ResidenceCountries"));
            residenceCountryPicker.SetBinding(ItemPicker.SelectedItemProperty, new Binding("VerificationData.ResidenceCountry"));
            contentLayout.Children.Add(residenceCountryPicker);

            var cityPicker = new ItemPicker
            {
                ChangeValueText = Translate("Residence City")
            };
            cityPicker.SetBinding(VisualElement.IsVisibleProperty, new Binding("VerificationData.IsSaudiSelected"));
            cityPicker.SetBinding(ItemPicker.ItemsProperty, new Binding("VerificationData.Cities"));
            cityPicker.SetBinding(ItemPicker.LoadItemsFunctionProperty, new Binding("VerificationData.LoadCitiesFunction"));
            cityPicker.SetBinding(ItemPicker.SelectedItemProperty, new Binding("VerificationData.City"));
            contentLayout.Children.Add(cityPicker);

            var otherCityEntry = new EnhancedEntry
            {
                Placeholder = Translate("Residence City")
            };
            otherCityEntry.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("VerificationData.IsSaudiSelected", converter: GetResource<IValueConverter>("NegateBooleanConverter")));
            otherCityEntry.SetBinding(Entry.TextProperty, new Binding("VerificationData.ResidenceOtherCity"));
            contentLayout.Children.Add(otherCityEntry);

            scrollView.Content = contentLayout;
            Children.Add(scrollView);

            Children.Add(new BoxView
            {
                Style = GetResource<Style>("Separator"),
                VerticalOptions = LayoutOptions.Start
            });

            var verifyButton = new GradientButton
            {
                Margin = GetThickness("20,5"),
                Style = GetResource<Style>("GradientButtonStyle"),
                Text = Translate("Verification")
            };
            verifyButton.SetBinding(Button.CommandProperty, new Binding("ConfirmIdentityCommand"));
            Children.Add(verifyButton);
        }

        private static Thickness GetThickness(string value)
        {
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

        private static double GetSize(double value)
        {
            return (double)new SizeExtension { Value = value }.ProvideValue(null);
        }

        private static string Translate(string value)
        {
            return new TranslateExtension { Value = value }.ProvideValue(null);
        }

        /// <summary>
        /// The cast throws if the resource stored under the key is not a T.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
