/*
 * Builds in code, rather than from XAML, the layout of an educational-info registration step. A
 * wizard step view wraps a card whose body holds a country selector, free-text fields and a group
 * of controls for each test: a yes/no selector, a score entry, an error label and an attachment
 * picker. It ends with an agreement checkbox and a send footer. Nearly every control binds to
 * paths on this view's BindingContext, which the wizard step copies through its own binding. After
 * the tree is built, the named controls are registered in a name scope and stored in fields.
 */
using System.Collections.Generic;

using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Sofraa.Registration
{
    public partial class _EducationalInfoStep2 : ContentView
    {
        // The named elements that a XAML file would declare; InitializeComponent below builds them in code.
        private _EducationalInfoStep2 ThisView;
        /// <summary>
        /// Hold the IELTS, SAT, TOEIC and TOEFL yes/no selectors in that order; they stay null
        /// until the end of InitializeComponent.
        /// </summary>
        private YesNoSelection YesNoControl1, YesNoControl2, YesNoControl3, YesNoControl4;
        private RenbeBex.UserControls.CheckBox AgreeCheckBox;

        private void InitializeComponent()
        {
            var errorLabelStyle = new Style(typeof(Label));
            errorLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Red });
            errorLabelStyle.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            Resources.Add("ErrorLabelStyle", errorLabelStyle);

            var boolConverter = (IValueConverter)FindStaticResource("NullableBooleanToBooleanConverter");

            var rootGrid = new Grid();
            rootGrid.Padding = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "0" });
            rootGrid.RowSpacing = 0d;

            var wizardStep = new WizardStepView();
            wizardStep.SetValue(WizardStepView.TitleProperty, "البيانات التعليمية");
            wizardStep.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: this));
            wizardStep.SetValue(WizardStepView.HasFrameProperty, false);
            wizardStep.VerticalOptions = LayoutOptions.FillAndExpand;

            var card = new MaterialCard();
            card.Style = (Style)FindStaticResource("CardContainer");

            var body = new StackLayout();
            body.Padding = new Thickness(20d);
            body.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEditEnabled"));
            body.Spacing = 10d;

            var countrySelection = new KeyValueSelection();
            countrySelection.SetValue(KeyValueSelection.ChangeValueTextProperty, "في حل تم ترشيحك للمشاركة ، أي بلاد تفضل ؟");
            countrySelection.SetValue(KeyValueSelection.IsRequiredProperty, true);
            countrySelection.SetBinding(KeyValueSelection.ItemsProperty, new Binding("EducationalCountriesList"));
            countrySelection.SetBinding(KeyValueSelection.SelectedItemProperty, new Binding("SelectedCountry"));
            body.Children.Add(countrySelection);

            var outsideTitle = CreateTitleLabel();
            outsideTitle.Text = (string)ProvideMarkupValue(new TranslateExtension { Value = "هل سبق وشاركت في برامج تقام خارج المملكة" });
            body.Children.Add(outsideTitle);

            var outsideSelection = new YesNoSelection();
            outsideSelection.SetBinding(YesNoSelection.IsYesProperty, new Binding("PersonalInfoModel.HasParticipatedOutsideSA", converter: boolConverter));
            body.Children.Add(outsideSelection);

            var describeYourself = new EditableKeyValueBigText();
            describeYourself.SetValue(EditableKeyValueBigText.IsRequiredProperty, false);
            describeYourself.LabelText = (string)ProvideMarkupValue(new TranslateExtension { Value = "اكتب فقرة تصف فيها نفسك" });
            describeYourself.SetBinding(EditableKeyValueBigText.ValueTextProperty, new Binding("PersonalInfoModel.DescribeYourself"));
            body.Children.Add(describeYourself);
            body.Children.Add(CreateErrorLabel("ValidationsList[DescribeYourself]"));

            var afterTenYears = new EditableKeyValueBigText();
            afterTenYears.SetValue(EditableKeyValueBigText.IsRequiredProperty, true);
            afterTenYears.LabelText = (string)ProvideMarkupValue(new TranslateExtension { Value = "أين ترى نفسك بعد 10 سنوات ؟" });
            afterTenYears.SetBinding(EditableKeyValueBigText.ValueTextProperty, new Binding("PersonalInfoModel.YourselfAfterTenYears"));
            body.Children.Add(afterTenYears);
            body.Children.Add(CreateErrorLabel("ValidationsList[YourselfAfterTenYears]"));

            var ieltsTitle = CreateTitleLabel();
            ieltsTitle.SetValue(Label.TextProperty, "هل سبق وقمت بأداء اختبار IELTS ؟");
            body.Children.Add(ieltsTitle);

            var ieltsSelection = new YesNoSelection();
            ieltsSelection.SetBinding(YesNoSelection.IsYesProperty, new Binding("PersonalInfoModel.HasIELTSBefore", converter: boolConverter));
            body.Children.Add(ieltsSelection);
            body.Children.Add(CreateScoreEntry("درجة IELTS", "PersonalInfoModel.HasIELTSBefore", "PersonalInfoModel.IELTSDetails", boolConverter));
            body.Children.Add(CreateErrorLabel("ValidationsList[IELTSDetails]"));
            body.Children.Add(CreateAttachmentSection("PersonalInfoModel.HasIELTSBefore", "PersonalInfoModel.IELTSAttachmentUrl"));

            var satTitle = CreateTitleLabel();
            satTitle.SetValue(Label.TextProperty, "هل سبق وقمت بأداء اختبار SAT  ؟");
            body.Children.Add(satTitle);

            var satSelection = new YesNoSelection();
            satSelection.SetBinding(YesNoSelection.IsYesProperty, new Binding("PersonalInfoModel.HasSATBefore", converter: boolConverter));
            body.Children.Add(satSelection);
            body.Children.Add(CreateScoreEntry("درجة SAT ", "PersonalInfoModel.HasSATBefore", "PersonalInfoModel.SATDetails", boolConverter));
            body.Children.Add(CreateErrorLabel("ValidationsList[SATDetails]"));
            body.Children.Add(CreateAttachmentSection("PersonalInfoModel.HasSATBefore", "PersonalInfoModel.SATAttachmentUrl"));

            var toeicSection = new StackLayout();
            toeicSection.IsVisible = false;

            var toeicTitle = CreateTitleLabel();
            toeicTitle.SetValue(Label.TextProperty, "هل سبق وقمت بأداء اختبار TOEIC ؟");
            toeicSection.Children.Add(toeicTitle);

            var toeicSelection = new YesNoSelection();
            toeicSelection.SetBinding(YesNoSelection.IsYesProperty, new Binding("PersonalInfoModel.HasTOEICBefore", converter: boolConverter));
            toeicSection.Children.Add(toeicSelection);
            toeicSection.Children.Add(CreateScoreEntry("درجة TOEIC ", "PersonalInfoModel.HasTOEICBefore", "PersonalInfoModel.HasTOEICBeforeDetail", boolConverter));
            toeicSection.Children.Add(CreateErrorLabel("ValidationsList[HasTOEICBeforeDetail]"));
            toeicSection.Children.Add(CreateAttachmentSection("PersonalInfoModel.HasTOEICBefore", "PersonalInfoModel.TOEICAttachmentUrl"));
            body.Children.Add(toeicSection);

            var toeflTitle = CreateTitleLabel();
            toeflTitle.SetValue(Label.TextProperty, "هل سبق وقمت بأداء اختبار TOEFL ؟");
            body.Children.Add(toeflTitle);

            var toeflSelection = new YesNoSelection();
            toeflSelection.SetBinding(YesNoSelection.IsYesProperty, new Binding("PersonalInfoModel.HasTOEFLBefore", converter: boolConverter));
            body.Children.Add(toeflSelection);
            body.Children.Add(CreateScoreEntry("درجة TOEFL ", "PersonalInfoModel.HasTOEFLBefore", "PersonalInfoModel.TOEFLDetails", boolConverter));
            body.Children.Add(CreateErrorLabel("ValidationsList[TOEFLDetails]"));
            body.Children.Add(CreateAttachmentSection("PersonalInfoModel.HasTOEFLBefore", "PersonalInfoModel.TOEFLAttachmentUrl"));

            var agreementRow = new StackLayout();
            agreementRow.Margin = (Thickness)ProvideMarkupValue(new ThicknessExtension { Value = "0,20,0,0" });
            agreementRow.Orientation = StackOrientation.Horizontal;

            var agreeCheckBox = new RenbeBex.UserControls.CheckBox();
            agreeCheckBox.SetValue(RenbeBex.UserControls.CheckBox.DiameterProperty, 30d);
            agreeCheckBox.FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 18d });
            agreeCheckBox.HeightRequest = 30d;
            agreeCheckBox.HorizontalOptions = LayoutOptions.Start;
            agreeCheckBox.SetBinding(RenbeBex.UserControls.CheckBox.IsCheckedProperty, new Binding("TermsApproved"));
            agreeCheckBox.VerticalOptions = LayoutOptions.Start;
            agreeCheckBox.WidthRequest = 30d;
            agreementRow.Children.Add(agreeCheckBox);

            var agreementTexts = new StackLayout();
            agreementTexts.Spacing = 0d;

            var pledgeLabel = new Label();
            pledgeLabel.FontAttributes = FontAttributes.Bold;
            pledgeLabel.FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 13d });
            pledgeLabel.Text = (string)ProvideMarkupValue(new TranslateExtension { Value = "I acknowledge and pledge that the information and data provided in the registration form are correct. In the event of final nomination and acceptance into the program, the ticket will be issued to the student according to the city of residence. If it changes, Ixvatro must be informed of this after acceptance into the program via the responsible coordinator by email." });
            pledgeLabel.VerticalOptions = LayoutOptions.Center;
            agreementTexts.Children.Add(pledgeLabel);

            var sharingLabel = new Label();
            sharingLabel.Margin = new Thickness(0d, 20d);
            sharingLabel.FontAttributes = FontAttributes.Bold;
            sharingLabel.FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 13d });
            sharingLabel.IsVisible = false;
            sharingLabel.Text = "سيتم مشاركة بيانات التسجيل مع وزارة التعليم لأغراض إحصائية";
            sharingLabel.VerticalOptions = LayoutOptions.Center;
            agreementTexts.Children.Add(sharingLabel);

            var paymentLabel = new Label();
            paymentLabel.SetBinding(XamEffects.Commands.TapProperty, new Binding("ShowTermsAndConditionsCommand"));
            paymentLabel.FontSize = (double)ProvideMarkupValue(new SizeExtension { Value = 13d });
            paymentLabel.HeightRequest = (double)ProvideMarkupValue(new SizeExtension { Value = 35d });
            paymentLabel.HorizontalOptions = LayoutOptions.Start;
            paymentLabel.IsVisible = false;
            paymentLabel.Text = "الاطلاع على تعليمات الدفع";
            paymentLabel.TextColor = Color.Blue;
            paymentLabel.TextDecorations = TextDecorations.Underline;
            paymentLabel.VerticalTextAlignment = TextAlignment.Center;
            agreementTexts.Children.Add(paymentLabel);

            agreementRow.Children.Add(agreementTexts);
            body.Children.Add(agreementRow);

            card.Content = body;
            wizardStep.SetValue(WizardStepView.BodyContentProperty, card);

            var footer = new NewNextPreviousButton();
            footer.SetBinding(NewNextPreviousButton.IsNextEnabledProperty, new Binding("IsSubmitEnabled"));
            footer.NextButtonText = (string)ProvideMarkupValue(new TranslateExtension { Value = "Send" });
            footer.SetBinding(NewNextPreviousButton.NextCommandProperty, new Binding("SendData"));
            wizardStep.SetValue(WizardStepView.FooterViewProperty, footer);

            rootGrid.Children.Add(wizardStep);
            Content = rootGrid;

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            RegisterElementName(nameScope, "ThisView", this);
            RegisterElementName(nameScope, "YesNoControl1", ieltsSelection);
            RegisterElementName(nameScope, "YesNoControl2", satSelection);
            RegisterElementName(nameScope, "YesNoControl3", toeicSelection);
            RegisterElementName(nameScope, "YesNoControl4", toeflSelection);
            RegisterElementName(nameScope, "AgreeCheckBox", agreeCheckBox);

            ThisView = this;
            YesNoControl1 = ieltsSelection;
            YesNoControl2 = satSelection;
            YesNoControl3 = toeicSelection;
            YesNoControl4 = toeflSelection;
            AgreeCheckBox = agreeCheckBox;
        }

        private CustomLabel CreateTitleLabel()
        {
            var label = new CustomLabel();
            label.Style = (Style)FindStaticResource("BoldLabelTitleStyle");
            return label;
        }

        /// <summary>
        /// The label's text follows a ValidationsList indexer entry, while its red colour and
        /// initial hidden state come from ErrorLabelStyle. That style must already be in Resources,
        /// as InitializeComponent adds it first.
        /// </summary>
        private Label CreateErrorLabel(string validationPath)
        {
            var label = new Label();
            label.Style = (Style)FindStaticResource("ErrorLabelStyle");
            label.SetBinding(Label.TextProperty, new Binding(validationPath));
            return label;
        }

        private static EditableKeyValue CreateScoreEntry(string labelText, string flagPath, string valuePath, IValueConverter converter)
        {
            var entry = new EditableKeyValue();
            // The entry shows only when the nullable answer converts to true.
            entry.SetBinding(VisualElement.IsVisibleProperty, new Binding(flagPath, converter: converter));
            entry.SetValue(EditableKeyValue.KeyboardProperty, Keyboard.Numeric);
            entry.SetValue(EditableKeyValue.LabelTextProperty, labelText);
            entry.SetBinding(EditableKeyValue.ValueTextProperty, new Binding(valuePath));
            return entry;
        }

        private static StackLayout CreateAttachmentSection(string flagPath, string attachmentPath)
        {
            var section = new StackLayout();
            // Unlike the score entry, this binding has no converter; an unanswered (null) flag
            // hides the section, as the score entry's converter does.
            section.SetBinding(VisualElement.IsVisibleProperty, new Binding(flagPath) { TargetNullValue = false });

            var picker = new FilePicker();
            picker.SetValue(SelectionControl.ChangeValueTextProperty, "الملفات الثبوتية");
            picker.SetValue(FilePicker.DocumentLibraryProperty, "StudentScores");
            picker.SetValue(FilePicker.FileTypeProperty, RenbeBex.Services.General.FileType.Pdf);
            picker.SetValue(FilePicker.SiteCollectionProperty, "/EvvalixPrograms/InternationalPrograms/2015/");
            picker.SetBinding(FilePicker.UploadedImageUrlProperty, new Binding(attachmentPath));
            section.Children.Add(picker);

            return section;
        }

        /// <summary>
        /// Local resources win over application resources, so a local key shadows an
        /// application-wide one; a key in neither throws and aborts construction.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }

        private static object ProvideMarkupValue(IMarkupExtension extension)
        {
            // A null service provider is passed, so only extensions that need no services work
            // here.
            return extension.ProvideValue(null);
        }

        private static void RegisterElementName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            // An existing StyleId is kept; only an unset one takes the registered name.
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }
    }
}
