/*
 * Builds the exemption-request wizard step in code. It lays out a card with a notice shown when
 * editing is off, four yes/no questions, a partial-waiver question and Next/Previous buttons.
 * Every binding is resolved by path against the inherited BindingContext. IsEditEnabled enables
 * the body and, negated, shows both the notice and a half-opaque white overlay over the questions.
 */
namespace RenbeBex.Views.Training.NewExemptionRequest
{
    using RenbeBex.Common;
    using RenbeBex.CustomRender;
    using RenbeBex.MarkupExtension;
    using RenbeBex.Services.General;
    using RenbeBex.UserControls;
    using RenbeBex.Views.Sofraa;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class _ExemptionStep : ContentView
    {
        private _ExemptionStep ThisView;
        private YesNoSelection IsFamiliesRegisteredInSocialSecurity, IsRelatedToCharities, IsSonsOfMartyrs, IsHavingLegalStatusAsInsolvencyInstrument, IsRelatedTheFollowingcategories;

        /// <summary>
        /// The selection fields must be created here, before AddQuestion binds them and attaches
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ThisView = this;
            IsFamiliesRegisteredInSocialSecurity = new YesNoSelection();
            IsRelatedToCharities = new YesNoSelection();
            IsSonsOfMartyrs = new YesNoSelection();
            IsHavingLegalStatusAsInsolvencyInstrument = new YesNoSelection();
            IsRelatedTheFollowingcategories = new YesNoSelection();

            FlowDirection = AppSettings.FlowDirection;

            var wizardStep = new WizardStepView();
            wizardStep.Title = Translate("Request for exemption");
            wizardStep.SetValue(WizardStepView.HasFrameProperty, false);
            wizardStep.VerticalOptions = LayoutOptions.FillAndExpand;

            var bodyCard = new MaterialCard { Style = StaticResource<Style>("CardContainer") };

            var bodyLayout = new StackLayout { Spacing = 0 };
            bodyLayout.SetBinding(VisualElement.IsEnabledProperty, "IsEditEnabled");

            var warningCard = new MaterialCard { BackgroundColor = Color.FromRgb(247, 247, 247) };
            warningCard.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEditEnabled", converter: StaticResource<IValueConverter>("NegateBooleanConverter")));
            warningCard.Style = StaticResource<Style>("CardContainer");

            var warningLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                VerticalOptions = LayoutOptions.Center
            };

            var warningIcon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = StaticResource<string>("AwesomeIcon"),
                FontSize = ScaledSize(20),
                HorizontalOptions = LayoutOptions.Fill,
                Text = "\uF071",
                TextColor = Color.FromRgb(249, 199, 79),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(warningIcon, 0);
            warningLayout.Children.Add(warningIcon);

            var warningText = new Label
            {
                FontFamily = StaticResource<string>("BoldFont"),
                FontSize = ScaledSize(14),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = 1.6,
                Text = "لقد قمت بتقديم طلب إعفاء من قبل",
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            warningLayout.Children.Add(warningText);

            warningCard.Content = warningLayout;
            bodyLayout.Children.Add(warningCard);

            var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

            var headerLabel = new Label
            {
                Margin = ScaledThickness("20,10"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Style = StaticResource<Style>("SectionHeaderStyle"),
                Text = Translate("Academic data")
            };
            headerLayout.Children.Add(headerLabel);

            var updateButton = new SvgButtonWithText
            {
                Margin = ScaledThickness("10,10,0,0"),
                BackgroundColor = Color.RoyalBlue,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false
            };
            updateButton.SetValue(SvgButtonWithText.SvgImageNameProperty, "reload");
            updateButton.SetBinding(SvgButtonWithText.TappedCommandProperty, "UpdateFromYassir");
            updateButton.SetValue(SvgButtonWithText.TextProperty, "تحديث");
            updateButton.SetValue(SvgButtonWithText.TextColorProperty, Color.White);
            headerLayout.Children.Add(updateButton);

            bodyLayout.Children.Add(headerLayout);

            var scrollView = new ScrollView();
            var contentGrid = new Grid();

            var questionsLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 50),
                Spacing = 10
            };
            questionsLayout.SetBinding(VisualElement.IsEnabledProperty, "IsEditEnabled");

            AddQuestion(questionsLayout, IsFamiliesRegisteredInSocialSecurity,
                "Do you belong to one of the families registered in the Social Security?",
                "ExemptModel.IsFamiliesRegisteredInSocialSecurity",
                "ExemptModel.FamiliesRegisteredInSocialSecurityReportURL");

            AddQuestion(questionsLayout, IsRelatedToCharities,
                "Do you belong to a charitable organization?",
                "ExemptModel.IsRelatedToCharities",
                "ExemptModel.RelatedToCharitiesReportURL");

            AddQuestion(questionsLayout, IsSonsOfMartyrs,
                "Are you one of the sons of the martyrs?",
                "ExemptModel.IsSonsOfMartyrs",
                "ExemptModel.SonsOfMartyrsReportURL");

            AddQuestion(questionsLayout, IsHavingLegalStatusAsInsolvencyInstrument,
                "Are you one of those whose condition is confirmed by a legal instrument?",
                "ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument",
                "ExemptModel.HavingLegalStatusAsInsolvencyInstrumentReportURL");

            var partialWaiverLayout = new StackLayout();
            partialWaiverLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowExamption");
            partialWaiverLayout.Children.Add(CreateQuestionLabel("Would you like a partial fee waiver?"));
            IsRelatedTheFollowingcategories.SetBinding(YesNoSelection.IsYesProperty, "NeedExamption");
            partialWaiverLayout.Children.Add(IsRelatedTheFollowingcategories);
            questionsLayout.Children.Add(partialWaiverLayout);

            contentGrid.Children.Add(questionsLayout);

            var disabledOverlay = new Grid { BackgroundColor = Color.White };
            disabledOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEditEnabled", converter: StaticResource<IValueConverter>("NegateBooleanConverter")));
            disabledOverlay.Opacity = 0.5;
            contentGrid.Children.Add(disabledOverlay);

            scrollView.Content = contentGrid;
            bodyLayout.Children.Add(scrollView);
            bodyCard.Content = bodyLayout;
            wizardStep.SetValue(WizardStepView.BodyContentProperty, bodyCard);

            var navigationButtons = new NewNextPreviousButton { Margin = ScaledThickness("5,5") };
            navigationButtons.SetValue(NewNextPreviousButton.IsPreviousVisibleProperty, true);
            navigationButtons.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsStepEditor", converter: StaticResource<IValueConverter>("NegateBooleanConverter")));
            navigationButtons.NextButtonText = Translate("Next");
            navigationButtons.SetBinding(NewNextPreviousButton.NextCommandProperty, "SubmitExemptionCommand");
            wizardStep.SetValue(WizardStepView.FooterViewProperty, navigationButtons);

            Content = wizardStep;
        }

        private void AddQuestion(StackLayout container, YesNoSelection selection, string question, string answerPath, string reportUrlPath)
        {
            container.Children.Add(CreateQuestionLabel(question));

            selection.SetBinding(YesNoSelection.IsYesProperty, new Binding(answerPath, converter: StaticResource<IValueConverter>("NullableBooleanToBooleanConverter")));
            // PropertyChanged fires for any property of the selection, not just IsYes, so the
            // handler receives every change.
            selection.PropertyChanged += IsYesPropertyChanged;
            container.Children.Add(selection);

            var filesLayout = new StackLayout();
            // Reuses the answer path and converter, so the PDF picker appears only when the answer
            // converts to true.
            filesLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(answerPath, converter: StaticResource<IValueConverter>("NullableBooleanToBooleanConverter")));

            var filePicker = new FilePicker { ChangeValueText = Translate("Identification files") };
            filePicker.SetValue(FilePicker.DocumentLibraryProperty, "ExemptFeeRequestUserFiles");
            filePicker.SetValue(FilePicker.FileTypeProperty, FileType.Pdf);
            filePicker.SetValue(FilePicker.SiteCollectionProperty, "/TrainingCourses/");
            filePicker.SetBinding(FilePicker.UploadedImageUrlProperty, reportUrlPath);
            filesLayout.Children.Add(filePicker);
            filesLayout.Children.Add(new FileHintView());

            container.Children.Add(filesLayout);
        }

        private static Label CreateQuestionLabel(string key)
        {
            return new Label
            {
                Margin = ScaledThickness("0,12,0,0"),
                FontSize = ScaledSize(14),
                Text = Translate(key)
            };
        }

        private static string Translate(string key)
        {
            // Markup extensions are invoked directly with no service provider.
            return new TranslateExtension { Value = key }.ProvideValue(null);
        }

        private static double ScaledSize(double value)
        {
            return (double)new SizeExtension { Value = value }.ProvideValue(null);
        }

        private static Thickness ScaledThickness(string value)
        {
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

        private static T StaticResource<T>(string key)
        {
            object value;
            // Falls back to default when there is no application, the key is missing or the type
            // differs: a missing converter then leaves the binding unconverted.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return default(T);
        }
    }
}
