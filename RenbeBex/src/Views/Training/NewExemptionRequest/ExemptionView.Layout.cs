/*
 * Builds the exemption request page in code: a status frame, a hidden header with a reload button,
 * four yes/no eligibility questions each followed by a PDF upload section, a partial fee waiver
 * question, a cancel button and a save footer. The page is its own binding context, so every
 * binding path resolves against the page's own properties. The four eligibility selections report
 * changes to IsYesPropertyChanged; the waiver selection does not.
 */
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General;
using RenbeBex.UserControls;
using RenbeBex.Views.Service;
using RenbeBex.Views.Sofraa;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.NewExemptionRequest
{
    public partial class ExemptionView : ServicePage
    {
        private ExemptionView ThisView;
        private KeyValueControl StatusLabel, MessageLabel;
        private Frame StatusFrame;
        private YesNoSelection IsFamiliesRegisteredInSocialSecurity, IsRelatedToCharities, IsSonsOfMartyrs, IsHavingLegalStatusAsInsolvencyInstrument, IsRelatedTheFollowingcategories;

        private void InitializeComponent()
        {
            ThisView = this;
            BindingContext = this;

            var nullableConverter = Resource<IValueConverter>("NullableBooleanToBooleanConverter");

            // Status of the current request
            StatusLabel = new KeyValueControl { LabelText = Translate("Status") };
            StatusLabel.SetBinding(KeyValueControl.ValueTextProperty, "StatusName");

            MessageLabel = new KeyValueControl { IsVisible = false, LabelText = Translate("Message") };
            MessageLabel.SetBinding(KeyValueControl.ValueTextProperty, "StatusMessage");

            StatusFrame = new Frame
            {
                Padding = new Thickness(25d, 5d),
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(5d),
                Content = new StackLayout { Children = { StatusLabel, MessageLabel } }
            };

            // Section header with the hidden reload button
            var sectionTitle = new Label
            {
                Margin = ScaledThickness("20,10"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Style = Resource<Style>("SectionHeaderStyle"),
                Text = Translate("Academic data")
            };

            var reloadButton = new SvgButtonWithText
            {
                Margin = ScaledThickness("10,10,0,0"),
                BackgroundColor = Color.RoyalBlue,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false
            };
            reloadButton.SetValue(SvgButtonWithText.SvgImageNameProperty, "reload");
            reloadButton.SetBinding(SvgButtonWithText.TappedCommandProperty, "UpdateFromYassir");
            reloadButton.SetValue(SvgButtonWithText.TextProperty, "تحديث");
            reloadButton.SetValue(SvgButtonWithText.TextColorProperty, Color.White);

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { sectionTitle, reloadButton }
            };

            // Eligibility questions
            var formLayout = new StackLayout { Padding = new Thickness(0d, 0d, 0d, 50d), Spacing = 10d };
            formLayout.SetBinding(IsEnabledProperty, "IsEditEnabled");

            IsFamiliesRegisteredInSocialSecurity = CreateYesNoSelection("ExemptModel.IsFamiliesRegisteredInSocialSecurity", nullableConverter);
            IsFamiliesRegisteredInSocialSecurity.PropertyChanged += IsYesPropertyChanged;
            formLayout.Children.Add(CreateQuestionLabel("Do you belong to one of the families registered in the Social Security?"));
            formLayout.Children.Add(IsFamiliesRegisteredInSocialSecurity);
            formLayout.Children.Add(CreateReportSection("ExemptModel.IsFamiliesRegisteredInSocialSecurity", "ExemptModel.FamiliesRegisteredInSocialSecurityReportURL", nullableConverter));

            IsRelatedToCharities = CreateYesNoSelection("ExemptModel.IsRelatedToCharities", nullableConverter);
            IsRelatedToCharities.PropertyChanged += IsYesPropertyChanged;
            formLayout.Children.Add(CreateQuestionLabel("Do you belong to a charitable organization?"));
            formLayout.Children.Add(IsRelatedToCharities);
            formLayout.Children.Add(CreateReportSection("ExemptModel.IsRelatedToCharities", "ExemptModel.RelatedToCharitiesReportURL", nullableConverter));

            IsSonsOfMartyrs = CreateYesNoSelection("ExemptModel.IsSonsOfMartyrs", nullableConverter);
            IsSonsOfMartyrs.PropertyChanged += IsYesPropertyChanged;
            formLayout.Children.Add(CreateQuestionLabel("Are you one of the sons of the martyrs?"));
            formLayout.Children.Add(IsSonsOfMartyrs);
            formLayout.Children.Add(CreateReportSection("ExemptModel.IsSonsOfMartyrs", "ExemptModel.SonsOfMartyrsReportURL", nullableConverter));

            IsHavingLegalStatusAsInsolvencyInstrument = CreateYesNoSelection("ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument", nullableConverter);
            IsHavingLegalStatusAsInsolvencyInstrument.PropertyChanged += IsYesPropertyChanged;
            formLayout.Children.Add(CreateQuestionLabel("Are you one of those whose condition is confirmed by a legal instrument?"));
            formLayout.Children.Add(IsHavingLegalStatusAsInsolvencyInstrument);
            formLayout.Children.Add(CreateReportSection("ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument", "ExemptModel.HavingLegalStatusAsInsolvencyInstrumentReportURL", nullableConverter));

            // Partial fee waiver
            IsRelatedTheFollowingcategories = CreateYesNoSelection("ExemptModel.IsRequestingExemption", nullableConverter);
            var waiverSection = new StackLayout
            {
                Children =
                {
                    CreateQuestionLabel("Would you like a partial fee waiver?"),
                    IsRelatedTheFollowingcategories
                }
            };
            waiverSection.SetBinding(IsVisibleProperty, "ShowExamption");
            formLayout.Children.Add(waiverSection);

            var requestLayout = new StackLayout
            {
                Spacing = 0d,
                Children = { StatusFrame, header, new ScrollView { Content = formLayout } }
            };
            requestLayout.SetBinding(IsEnabledProperty, "EnableUpdate");

            var cancelButton = new Button
            {
                Style = Resource<Style>("BlueBorderButtonStyle"),
                Text = Translate("Cancel exemption request")
            };
            cancelButton.SetBinding(IsVisibleProperty, "EnableCancel");
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");

            var card = new MaterialCard
            {
                Style = Resource<Style>("CardContainer"),
                Content = new StackLayout { Children = { requestLayout, cancelButton } }
            };

            // Footer with the save button
            var footer = new NewNextPreviousButton
            {
                Margin = ScaledThickness("5,5"),
                NextButtonText = Translate("Save")
            };
            footer.SetValue(NewNextPreviousButton.IsPreviousVisibleProperty, false);
            footer.SetBinding(NewNextPreviousButton.IsNextEnabledProperty, "EnableUpdate");
            footer.SetBinding(NewNextPreviousButton.NextCommandProperty, "SubmitExemptionCommand");

            var wizard = new WizardStepView
            {
                Title = Translate("Request for exemption"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            wizard.SetValue(WizardStepView.HasFrameProperty, false);
            wizard.SetValue(WizardStepView.BodyContentProperty, card);
            wizard.SetValue(WizardStepView.FooterViewProperty, footer);

            Content = new StackLayout
            {
                Children =
                {
                    new TitleBar { Title = Translate("Exemption request") },
                    wizard
                }
            };
        }

        private static Label CreateQuestionLabel(string text)
        {
            return new Label
            {
                Margin = ScaledThickness("0,12,0,0"),
                FontSize = ScaledSize(14d),
                Text = Translate(text)
            };
        }

        private static YesNoSelection CreateYesNoSelection(string path, IValueConverter converter)
        {
            var selection = new YesNoSelection();
            // The converter maps the model's nullable answer onto the control's yes state.
            selection.SetBinding(YesNoSelection.IsYesProperty, path, converter: converter);
            return selection;
        }

        private static StackLayout CreateReportSection(string visibilityPath, string reportPath, IValueConverter converter)
        {
            var picker = new FilePicker { ChangeValueText = Translate("Identification files") };
            picker.SetValue(FilePicker.DocumentLibraryProperty, "ExemptFeeRequestUserFiles");
            picker.SetValue(FilePicker.FileTypeProperty, FileType.Pdf);
            picker.SetValue(FilePicker.SiteCollectionProperty, "/TrainingCourses/");
            picker.SetBinding(FilePicker.UploadedImageUrlProperty, reportPath);

            var section = new StackLayout { Children = { picker, new FileHintView() } };
            // Binds to the same path and converter as the matching question, so uploads appear or
            // hide with that answer.
            section.SetBinding(IsVisibleProperty, visibilityPath, converter: converter);
            return section;
        }

        private static string Translate(string text)
        {
            // Markup extensions are called directly here, outside XAML, with no service provider.
            return new TranslateExtension { Value = text }.ProvideValue(null);
        }

        private static Thickness ScaledThickness(string value)
        {
            // The extension's result is cast, so it must return a Thickness.
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

        private static double ScaledSize(double value)
        {
            return (double)new SizeExtension { Value = value }.ProvideValue(null);
        }

        private static T Resource<T>(string key)
        {
            // The cast throws if the resource under this key is of another type.
            return (T)Application.Current.Resources[key];
        }
    }
}
