/*
 * A popup wizard step with header, body and footer slots, an optional plain title, a removable
 * frame, and a separator line that appears on scrolling. The property callbacks copy each assigned
 * value into the matching named element of the view, so the bindable properties act as
 * pass-throughs. A non-empty Title shows the simple title label and hides the header slot. An
 * empty Title shows the header slot again.
 */
using System;
using RenbeBex.CustomRender;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public partial class PopupWizardStepView : ContentView
    {
        #region Properties
        public static readonly BindableProperty HeaderContentProperty =
            BindableProperty.Create(nameof(HeaderContent), typeof(View),
                typeof(PopupWizardStepView), null, BindingMode.OneWay, coerceValue: HeaderContentCoerceValue);

        public View HeaderContent
        {
            get { return (View)GetValue(HeaderContentProperty); }
            set { SetValue(HeaderContentProperty, value); }
        }

        public static readonly BindableProperty BodyContentProperty =
            BindableProperty.Create(nameof(BodyContent), typeof(View), typeof(PopupWizardStepView), null, BindingMode.OneWay,
                coerceValue: BodyContentCoerceValue);

        public View BodyContent
        {
            get { return (View)GetValue(BodyContentProperty); }
            set { SetValue(BodyContentProperty, value); }
        }

        /// <summary>
        /// Runs as the coerce callback, so the view is placed on each set and the value is returned
        /// unchanged. A null or non-View value is still stored, but HeaderControl keeps its
        /// previous content, so setting null does not clear the header.
        /// </summary>
        static object HeaderContentCoerceValue(BindableObject bindableObject, object value)
        {
            if (bindableObject != null && value != null && value is View)
            {
                PopupWizardStepView WizardStepView = (PopupWizardStepView)bindableObject;
                WizardStepView.HeaderControl.Content = (View)value;
            }
            return value;
        }

        /// <summary>
        /// Same pattern as the header: only a non-null View is copied into Body. Setting null
        /// leaves the old body on screen.
        /// </summary>
        static object BodyContentCoerceValue(BindableObject bindableObject, object value)
        {
            if (bindableObject != null && value != null)
            {
                if (value is View)
                {
                    PopupWizardStepView WizardStepView = (PopupWizardStepView)bindableObject;
                    WizardStepView.Body.Content = (View)value;
                    _ = WizardStepView.Body.Content.BindingContext;
                }
            }
            return value;
        }

        /// <summary>
        /// Unlike the header and body, the footer uses a changed callback that assigns the new
        /// value directly. Setting null therefore empties FooterViewContainer.
        /// </summary>
        public static readonly BindableProperty FooterViewProperty =
            BindableProperty.Create(nameof(FooterView), typeof(View), typeof(PopupWizardStepView), null, BindingMode.TwoWay, propertyChanged: OnFooterViewChanged);

        public View FooterView
        {
            get { return (View)GetValue(FooterViewProperty); }
            set { SetValue(FooterViewProperty, value); }
        }

        static void OnFooterViewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupWizardStepView)?.FooterViewChanged((View)oldValue, (View)newValue);
        }

        void FooterViewChanged(View oldValue, View newValue)
        {
            FooterViewContainer.Content = newValue;
        }

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(PopupWizardStepView), null, BindingMode.TwoWay, propertyChanged: TitlePropertyChanged);

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Null old or new values become empty strings before TitleChanged runs. Any exception
        /// raised while updating the labels is caught and ignored.
        /// </summary>
        static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                (bindable as PopupWizardStepView)?.TitleChanged(
                    oldValue == null ? string.Empty : oldValue.ToString(), newValue == null ? string.Empty : newValue.ToString());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Example: Title "Step 1" puts that text in LblTitle, shows SimpleTitle and hides
        /// HeaderControl. Title null or "" blanks the label and brings HeaderControl back.
        /// </summary>
        private void TitleChanged(string oldValue, string newValue)
        {
            if (!string.IsNullOrEmpty(newValue))
            {
                LblTitle.Text = newValue;
                SimpleTitle.IsVisible = true;
                HeaderControl.IsVisible = false;
            }
            else
            {
                LblTitle.Text = string.Empty;
                SimpleTitle.IsVisible = false;
                HeaderControl.IsVisible = true;
            }
        }

        /// <summary>
        /// Defaults to true, and the changed callback fires only when the value actually changes,
        /// so the frame keeps its styled look unless false is set.
        /// </summary>
        public static readonly BindableProperty HasFrameProperty =
            BindableProperty.Create(nameof(HasFrame), typeof(bool), typeof(PopupWizardStepView), true, BindingMode.TwoWay, propertyChanged: HasFramePropertyChanged);

        public bool HasFrame
        {
            get
            {
                return (bool)GetValue(HasFrameProperty);
            }
            set { SetValue(HasFrameProperty, value); }
        }

        static void HasFramePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                (bindable as PopupWizardStepView)?.HasFrameChanged((bool)oldValue, (bool)newValue);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the false case is handled: the frame becomes invisible with no spacing. Setting
        /// true again does not restore the earlier colors, shadow, margin or padding.
        /// </summary>
        private void HasFrameChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                FrmBody.BackgroundColor = Color.Transparent;
                FrmBody.BorderColor = Color.Transparent;
                FrmBody.HasShadow = false;
                FrmBody.Margin = new Thickness(0);
                FrmBody.Padding = new Thickness(0);
            }
        }
        #endregion

        /// <summary>
        /// InitializeComponent creates the named elements that the property callbacks write to.
        /// </summary>
        public PopupWizardStepView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The separator shows once the scroll offset passes 10. For example, ScrollY 10 keeps it
        /// hidden and 11 shows it; scrolling back to 10 or less hides it again.
        /// </summary>
        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            if (e.ScrollY > 10)
            {
                LineSep.IsVisible = true;
            }
            else
            {
                LineSep.IsVisible = false;
            }
        }
    }
}
