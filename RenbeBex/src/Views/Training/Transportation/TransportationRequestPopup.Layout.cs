// ReSharper disable InconsistentNaming

namespace RenbeBex.Views.Training.Transportation
{
    #region

    using Common;
    using FFImageLoading.Svg.Forms;
    using RenbeBex.Behaviors;
    using RenbeBex.MarkupExtension;
    using RenbeBex.Services.Kangaroo.Contracts;
    using RenbeBex.UserControls;
    using Rg.Plugins.Popup.Animations;
    using Rg.Plugins.Popup.Enums;
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    #endregion

    public partial class TransportationRequestPopup : PopupPage
    {
        private TransportationRequestPopup ThisPopup;
        private StackLayout LytContent;
        /// <summary>
        /// DataPanel and _DataPanel are each placed twice in LytContent: once as a visible section
        /// body, and once as the panel that the matching header's ExpanderPanelBehavior animates.
        /// </summary>
        private StackLayout DataPanel;
        private StackLayout _DataPanel;

        public TransportationRequestPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole view tree in code. Setting BindingContext on the page lets every
        /// binding below inherit the view model, including Hint, ClosePopupCommand and the
        /// TransModel paths. The inner StackLayout takes 83% of the width from
        /// SizePercentExtension.
        /// </summary>
        private void InitializeComponent()
        {
            ThisPopup = this;
            FlowDirection = AppSettings.FlowDirection;
            BindingContext = new TransportationRequestViewModel();
            Animation = new ScaleAnimation
            {
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Bottom,
                PositionOut = MoveAnimationOptions.Bottom,
                ScaleIn = 1.2,
                ScaleOut = 0.8
            };

            var details = new StackLayout
            {
                Children =
                {
                    CreateKeyValue("Actual Date Of Program", "TransModel.FormattedActualDateOfProgram"),
                    CreateKeyValue("Reception Participating Students Date", "TransModel.FormattedReceptionParticipatingStudentsDate"),
                    CreateKeyValue("Reception Start Time", "TransModel.ReceptionFromTime"),
                    CreateKeyValue("Reception End Time", "TransModel.ReceptionToTime"),
                    CreateKeyValue("Program End Date", "TransModel.FormattedProgramEndDate"),
                    CreateKeyValue("Program Leaves Date", "TransModel.FormattedProgramLeavesDate"),
                    CreateKeyValue("Program Leaves Start Time", "TransModel.ProgramLeavesFromTime"),
                    CreateKeyValue("Program Leaves End Time", "TransModel.ProgramLeavesToTime"),
                    CreateKeyValue("Reception Program Headquarter", "TransModel.ReceptionProgramHeadquarter")
                }
            };

            DataPanel = new StackLayout
            {
                Children = { CreatePanelFrame(details) }
            };

            _DataPanel = new StackLayout
            {
                Children = { CreatePanelFrame(new StackLayout()) }
            };

            LytContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    CreateExpanderHeader("Course / Program Details", DataPanel),
                    DataPanel,
                    new BoxView { HeightRequest = ScaledSize(5d) },
                    CreateExpanderHeader("Required information", _DataPanel),
                    _DataPanel
                }
            };

            var titleBar = new TitleBar { Title = Translate("Transportation Request") };
            titleBar.SetBinding(TitleBar.GoBackCommandProperty, "ClosePopupCommand");

            var hintLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = ScaledSize(13d),
                Margin = ScaledThickness("20"),
                VerticalOptions = LayoutOptions.Start
            };
            hintLabel.SetBinding(Label.TextProperty, "Hint");

            var sizePercent = new SizePercentExtension
            {
                Percentage = 0.83,
                WidthOrHeight = WidthHeight.Width
            };

            Content = new Frame
            {
                Margin = ScaledThickness("0,20,0,0"),
                Padding = ScaledThickness("0,0,0,5"),
                CornerRadius = ScaledFloat(15f),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = (double)sizePercent.ProvideValue(null),
                    Children =
                    {
                        titleBar,
                        hintLabel,
                        new ScrollView { Content = LytContent }
                    }
                }
            };
        }

        /// <summary>
        /// The panel passed in is handed to the header's behavior, so the caller must also add that
        /// same panel instance to the layout.
        /// </summary>
        private static Frame CreateExpanderHeader(string title, StackLayout panel)
        {
            // Called from code with a null service provider; its result becomes the Source of the
            // arrow image below.
            var arrow = new SvgResourceImageExtension { ImageName = "back_arrow_gray" };

            var header = new Frame
            {
                Margin = ScaledThickness("20,0"),
                Padding = ScaledThickness("20,0"),
                CornerRadius = ScaledFloat(25f),
                HasShadow = true,
                HeightRequest = ScaledSize(50d)
            };
            header.Behaviors.Add(new ExpanderPanelBehavior { PanelToAnimate = panel });

            header.Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Label
                    {
                        // The title goes through Translate, so callers pass translation keys
                        // rather than display text.
                        FontAttributes = FontAttributes.Bold,
                        FontSize = ScaledSize(15d),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Text = Translate(title),
                        VerticalOptions = LayoutOptions.Center
                    },
                    new SvgCachedImage
                    {
                        HeightRequest = ScaledSize(15d),
                        HorizontalOptions = LayoutOptions.End,
                        Source = arrow.ProvideValue(null),
                        VerticalOptions = LayoutOptions.Center,
                        WidthRequest = ScaledSize(15d)
                    }
                }
            };

            return header;
        }

        /// <summary>
        /// Wraps content in a shadowed card; both sections use it, and the second section gets an
        /// empty StackLayout.
        /// </summary>
        private static Frame CreatePanelFrame(StackLayout content)
        {
            return new Frame
            {
                Margin = ScaledThickness("20,10"),
                Padding = ScaledThickness("10"),
                CornerRadius = ScaledFloat(5f),
                HasShadow = true,
                Content = content
            };
        }

        /// <summary>
        /// The label is translated once at build time, while the value is bound by path and read
        /// from the inherited view model.
        /// </summary>
        private static KeyValueControl CreateKeyValue(string label, string valuePath)
        {
            var control = new KeyValueControl { LabelText = Translate(label) };
            control.SetBinding(KeyValueControl.ValueTextProperty, valuePath);
            return control;
        }

        private static string Translate(string key)
        {
            return new TranslateExtension { Value = key }.ProvideValue(null);
        }

        /// <summary>
        /// These three helpers cast ProvideValue results, so an extension that returns another type
        /// throws InvalidCastException.
        /// </summary>
        private static Thickness ScaledThickness(string value)
        {
            return (Thickness)new ThicknessExtension { Value = value }.ProvideValue(null);
        }

        private static double ScaledSize(double value)
        {
            return (double)new SizeExtension { Value = value }.ProvideValue(null);
        }

        /// <summary>
        /// Float variant for properties typed float, such as CornerRadius.
        /// </summary>
        private static float ScaledFloat(float value)
        {
            return (float)new SizeFloatExtension { Value = value }.ProvideValue(null);
        }
    }
}
