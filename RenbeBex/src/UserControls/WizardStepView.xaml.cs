/*
 * Lays out one wizard step as a Xamarin.Forms view with a header, a scrollable body, a footer and
 * a button row. Each bindable property's callback writes its new value straight into named
 * elements from the XAML. Header and body views are placed from coerce callbacks, and the footer
 * from a property-changed callback. A non-empty Title shows a plain text title in place of the
 * custom header. HasFrame and HasButtons act only when set to false, stripping the body frame's
 * styling or hiding the button row.
 */
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public partial class WizardStepView : ContentView
    {
        public WizardStepView()
        {
            // Creates the named XAML elements that every property callback below writes to, so it
            // must run before any of them fire.
            InitializeComponent();
        }

        #region Properties


        public View HeaderContent
        {
            get => (View)GetValue(HeaderContentProperty);
            set => SetValue(HeaderContentProperty, value);
        }

        public View BodyContent
        {
            get => (View)GetValue(BodyContentProperty);
            set => SetValue(BodyContentProperty, value);
        }

        public View FooterView
        {
            get => (View)GetValue(FooterViewProperty);
            set => SetValue(FooterViewProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool HasFrame
        {
            get => (bool)GetValue(HasFrameProperty);
            set => SetValue(HasFrameProperty, value);
        }

        public bool HasButtons
        {
            get => (bool)GetValue(HasButtonsProperty);
            set => SetValue(HasButtonsProperty, value);
        }

        #endregion Properties

        #region Bindable Properties

        /// <summary>
        /// Uses a coerce callback rather than property-changed, so the header is placed on every
        /// set, even when the same view is assigned again.
        /// </summary>
        public static readonly BindableProperty HeaderContentProperty =
            BindableProperty.Create(
                nameof(HeaderContent),
                typeof(View),
                typeof(WizardStepView),
                default,
                defaultBindingMode: BindingMode.OneWay,
                coerceValue: HeaderContentCoerceValue
                );

        public static readonly BindableProperty BodyContentProperty =
            BindableProperty.Create(
                nameof(BodyContent),
                typeof(View),
                typeof(WizardStepView),
                default,
                defaultBindingMode: BindingMode.OneWay,
                coerceValue: BodyContentCoerceValue);

        /// <summary>
        /// The footer is placed from a property-changed callback, so assigning the view already
        /// stored does nothing.
        /// </summary>
        public static readonly BindableProperty FooterViewProperty =
            BindableProperty.Create(
                nameof(FooterView),
                typeof(View),
                typeof(WizardStepView),
                default,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnFooterViewChanged);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(WizardStepView),
                default,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: TitlePropertyChanged);

        /// <summary>
        /// The default is true, and Xamarin.Forms raises no change callback for the default value,
        /// so the frame keeps its XAML styling until the property is set to false.
        /// </summary>
        public static readonly BindableProperty HasFrameProperty =
            BindableProperty.Create(
                nameof(HasFrame),
                typeof(bool),
                typeof(WizardStepView),
                true,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: HasFramePropertyChanged);

        public static readonly BindableProperty HasButtonsProperty =
            BindableProperty.Create(
                nameof(HasButtons),
                typeof(bool),
                typeof(WizardStepView),
                true,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: HasButtonsPropertyChanged);

        #endregion Bindable Properties

        #region Methods

        /// <summary>
        /// Returns the value unchanged, so the stored property always equals what was assigned;
        /// placing the header is a side effect.
        /// </summary>
        private static object HeaderContentCoerceValue(BindableObject bindableObject, object value)
        {
            // Null or non-View values skip the placement, leaving HeaderControl showing its
            // previous content while the property itself still stores the new value.
            if (bindableObject != null &&
                value != null &&
                value is View headerContentView)
            {
                ((WizardStepView)bindableObject).HeaderControl.Content = headerContentView;
            }
            return value;
        }

        /// <summary>
        /// Works like the header coerce callback, but targets the Body element.
        /// </summary>
        private static object BodyContentCoerceValue(BindableObject bindableObject, object value)
        {

            if (bindableObject != null &&
                value != null &&
                value is View bodyContentView)
            {
                var bindablePageView = ((WizardStepView)bindableObject);
                bindablePageView.Body.Content=bodyContentView;
                var bindingContext = bindablePageView.Body.Content.BindingContext;
            }
            return value;
        }

        private static void OnFooterViewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as WizardStepView)?.FooterViewChanged((View)oldValue, (View)newValue);
        }

        /// <summary>
        /// Unlike header and body, a null footer is passed through and clears the container.
        /// </summary>
        private void FooterViewChanged(View oldValue, View newValue)
        {

            this.FooterViewContainer.Content = newValue;
        }

        /// <summary>
        /// Turns null values into empty strings before forwarding them, and catches and discards
        /// any exception the update throws.
        /// </summary>
        private static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                (bindable as WizardStepView)?.TitleChanged(oldValue == null ? string.Empty : oldValue.ToString(),
                                                              newValue == null ? string.Empty : newValue.ToString());
            }
            catch (System.Exception ex)
            {
            }
        }

        private void TitleChanged(string oldValue, string newValue)
        {
            // For example, Title "Step 1" sets LblTitle to "Step 1", shows SimpleTitle and hides
            // HeaderControl; setting Title to null arrives here as "" and reverses all three.
            if (!string.IsNullOrEmpty(newValue))
            {
                this.LblTitle.Text = newValue;
                this.SimpleTitle.IsVisible = true;
                this.HeaderControl.IsVisible = false;
            }
            else
            {
                this.LblTitle.Text = string.Empty;
                this.SimpleTitle.IsVisible = false;
                this.HeaderControl.IsVisible = true;
            }
        }

        /// <summary>
        /// The casts rely on the property's bool type, and the first change arrives with oldValue
        /// equal to the default of true.
        /// </summary>
        private static void HasFramePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                (bindable as WizardStepView)?.HasFrameChanged((bool)oldValue, (bool)newValue);
            }
            catch (System.Exception ex)
            {
            }
        }

        private void HasFrameChanged(bool oldValue, bool newValue)
        {
            // Setting true changes nothing, so the frame's look after a false-then-true sequence
            // stays as false left it.
            if (!newValue)
            {
                this.FrmBody.BackgroundColor = Color.Transparent;
                this.FrmBody.BorderColor = Color.Transparent;
                this.FrmBody.HasShadow = false;
                this.FrmBody.Margin = new Thickness(0);
                this.FrmBody.Padding = new Thickness(0);
            }
        }

        private static void HasButtonsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                (bindable as WizardStepView)?.HasButtonsChanged((bool)oldValue, (bool)newValue);
            }
            catch (System.Exception ex)
            {
            }
        }

        private void HasButtonsChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                // Hides the button row and removes ScContainer's padding at the same time; the two
                // settings are applied together.
                this.LytButtons.IsVisible = false;
                this.ScContainer.Padding = new Thickness(0);
            }
        }

        /// <summary>
        /// The separator line appears once content has scrolled past 10 units: ScrollY 10 keeps it
        /// hidden, while 11 shows it.
        /// </summary>
        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            if (e.ScrollY > 10)
                this.LineSep.IsVisible = true;
            else
                this.LineSep.IsVisible = false;
        }

        #endregion Methods

        protected override void OnBindingContextChanged()
        {

            var bindingContext = BindingContext;
            base.OnBindingContextChanged();
        }
    }
}
