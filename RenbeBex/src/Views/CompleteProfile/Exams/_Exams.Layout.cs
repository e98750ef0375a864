using System;
using System.Collections.Generic;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Exams
{
#if EXAMS_EDITOR_VARIANT // the ctor and handlers of another variant (ExamsViewModel, _ExamsEditor); _Exams.xaml.cs holds this class's own
    [XamlCompilation(XamlCompilationOptions.Compile)]
#endif
    public partial class _Exams : StackLayout
    {
        /// <summary>
        /// Replaces the binding context set in InitializeComponent, so the "ExamsList" bindings on
        /// the list and the empty notice resolve against ExamsViewModel.
        /// </summary>
#if EXAMS_EDITOR_VARIANT
        public _Exams()
        {
            InitializeComponent();

            BindingContext = new ExamsViewModel();
        }
#endif

        // The named elements that a _Exams.xaml would declare; InitializeComponent below builds them.
        _Exams ThisView; CustomLabel TxtStep; StackLayout LytStepExamValue; GradientButton BtnUpdateStep; MaterialCard LytStepDegree;

        private void InitializeComponent()
        {
            ThisView = this;
            BindingContext = ThisView;
            Spacing = 0;

            Children.Add(new SubTabTitle { Title = Translate("Exams") });

            var scrollView = new ScrollView { Padding = new Thickness(0, 0, 0, 50) };
            var content = new StackLayout();

            var stepTitle = new CustomLabel
            {
                FontFamily = FromResources<string>("BoldFont"),
                FontSize = ScaledSize(12),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "درجة إختبار ستيب",
                TextColor = Color.RoyalBlue
            };

            TxtStep = new CustomLabel
            {
                FontFamily = FromResources<string>("NormalFont"),
                FontSize = ScaledSize(18),
                HorizontalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                TextColor = Color.Gray
            };
            Grid.SetRow(TxtStep, 0);
            Grid.SetColumn(TxtStep, 1);

            LytStepExamValue = new StackLayout
            {
                Padding = ScaledThickness("20,5"),
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            LytStepExamValue.Children.Add(stepTitle);
            LytStepExamValue.Children.Add(TxtStep);
            content.Children.Add(LytStepExamValue);

            var stepGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(30) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var warningIcon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = FromResources<string>("AwesomeIcon"),
                FontSize = ScaledSize(20),
                Text = "\uF071",
                TextColor = Color.Default
            };
            stepGrid.Children.Add(warningIcon, 0, 0);

            var stepHint = new Label
            {
                FontFamily = FromResources<string>("NormalFont"),
                FontSize = ScaledSize(14),
                HorizontalOptions = LayoutOptions.Center,
                LineHeight = 1.2,
                Text = "إذا قمت بأداء إختبار اللغة الإنجليزية (ستيب) يمكنك إضافة أو تحديث الدرجة",
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.Center
            };
            stepGrid.Children.Add(stepHint, 1, 0);

            BtnUpdateStep = new GradientButton
            {
                CornerRadius = 10,
                FontAttributes = FontAttributes.Bold,
                FontFamily = FromResources<string>("NormalFont"),
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Fill,
                Text = "تحديث درجة ستيب",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.End
            };
            BtnUpdateStep.SetValue(GradientButton.StartColorProperty, Color.FromHex("#F8961E"));
            BtnUpdateStep.SetValue(GradientButton.EndColorProperty, Color.FromHex("#F9C74F"));
            BtnUpdateStep.Clicked += BtnUpdateStep_Clicked;
            stepGrid.Children.Add(BtnUpdateStep, 0, 1);
            Grid.SetColumnSpan(BtnUpdateStep, 2);

            LytStepDegree = new MaterialCard
            {
                Padding = ScaledThickness("20,0"),
                BackgroundColor = Color.Transparent,
                Style = FromResources<Style>("CardContainer"),
                Content = stepGrid
            };
            content.Children.Add(LytStepDegree);

            var examsList = new ListView
            {
                RowHeight = ScaledSizeInt(200),
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };
            examsList.SetBinding(ListView.ItemsSourceProperty, "ExamsList");
            var itemLoader = new ExamItemTemplate { root = this };
            examsList.ItemTemplate = new DataTemplate(itemLoader.LoadDataTemplate);
            itemLoader.parentValues = new object[] { examsList.ItemTemplate, examsList, content, scrollView, this };
            content.Children.Add(examsList);

            var emptyLabel = new Label
            {
                FontSize = ScaledSize(18),
                HorizontalOptions = LayoutOptions.Center,
                Text = Translate("There is no data"),
                TextColor = Color.OrangeRed,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            emptyLabel.SetBinding(IsVisibleProperty, new Binding("ExamsList", converter: FromResources<IValueConverter>("DataSourceEmptyConverter")));
            content.Children.Add(emptyLabel);

            content.Children.Add(new BoxView
            {
                BackgroundColor = Color.LightGray,
                HeightRequest = ScaledSize(1)
            });

            var addButton = new GradientButton
            {
                Margin = ScaledThickness("20,5"),
                IsVisible = false,
                Style = FromResources<Style>("GradientButtonStyle"),
                Text = Translate("Add Test")
            };
            addButton.Clicked += Button_OnClicked;
            content.Children.Add(addButton);

            scrollView.Content = content;
            Children.Add(scrollView);
        }

        private static T FromResources<T>(string key)
        {
            // Throws KeyNotFoundException if the key is missing from application resources, and
            // InvalidCastException if the stored value is neither T nor an OnPlatform<T> (NormalFont).
            var value = Application.Current.Resources[key];
            return value is OnPlatform<T> onPlatform ? (T)onPlatform : (T)value;
        }

        private static string Translate(string value)
        {
            // ProvideValue receives a null service provider, so these extensions must not depend
            // on one.
            return new TranslateExtension { Value = value }.ProvideValue(null);
        }

        private static double ScaledSize(double value)
        {
            return (double)new SizeExtension { Value = value }.ProvideValue(null);
        }

        private static int ScaledSizeInt(int value)
        {
            return Convert.ToInt32(new SizeIntExtension { Value = value }.ProvideValue(null));
        }

        private static Thickness ScaledThickness(string value)
        {
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

#if EXAMS_EDITOR_VARIANT
        private void BtnUpdateStep_Clicked(object sender, EventArgs e)
        {
            // A null ExamsList is treated as an empty list, so the search for a "step" exam yields
            // null instead of throwing.
            var editorPage = new _ExamsEditor
            {
                ExamModelInParams = new ExamModel()
                {
                    Id = (ExamsViewModel.Instance.ExamsList ?? new List<ExamModel>()).Find(a => a.ExamTypeName.ToLower().Trim().Equals("step")),
                    ActionType = "Step",
                    ExamTypeId = 1,
                    ExamTypeTranslate = { ArabicName = "إختبار ستيب", EnglishName = "STEP" }
                }
            };

            Navigation.PushAsync(editorPage);
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // Returns without navigating until the binding context is an ExamsViewModel.
            if (!(BindingContext is ExamsViewModel examsVm)) return;

            var editorPage = new _ExamsEditor
            {
                ExamModelInParams = examsVm.SelectedExam
            };

            Navigation.PushAsync(editorPage);
        }
#endif
    }
}
