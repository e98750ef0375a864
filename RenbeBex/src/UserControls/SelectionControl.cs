using System;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// Base of the pickers: a caption (ChangeValueText) over a box that shows the chosen value or,
    /// while nothing is chosen, SelectedValueHintText. Tapping the control opens the picker.
    /// </summary>
    public abstract class SelectionControl : ContentView
    {
        public static readonly BindableProperty ChangeValueTextProperty =
            BindableProperty.Create(nameof(ChangeValueText), typeof(string), typeof(SelectionControl), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SelectionControl)b).ChangeValueLabel.Text = (string)n);

        /// <summary>
        /// The default hint is translated once, when the type is first used, not per control.
        /// </summary>
        public static readonly BindableProperty SelectedValueHintTextProperty =
            BindableProperty.Create(nameof(SelectedValueHintText), typeof(string), typeof(SelectionControl), TranslateExtension.Translate("Select"), BindingMode.TwoWay,
                propertyChanged: OnSelectedValueHintTextChanged);

        public static readonly BindableProperty IsRequiredProperty =
            BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(SelectionControl), false);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SelectionControl), Color.FromHex("#dee2e6"),
                propertyChanged: (b, o, n) => ((SelectionControl)b).Box.BorderColor = (Color)n);

        protected readonly Label ChangeValueLabel;
        protected readonly Label SelectedValueLabel;
        protected readonly Frame Box;

        protected SelectionControl()
        {
            ChangeValueLabel = new Label { FontSize = SizeExtension.GetValue(12), TextColor = Color.RoyalBlue };
            // The hint is copied here because its default value raises no propertyChanged.
            // BorderColor below is copied for the same reason.
            SelectedValueLabel = new Label { FontSize = SizeExtension.GetValue(14), TextColor = Color.LightGray, Text = SelectedValueHintText };
            Box = new Frame { Padding = 10, HasShadow = false, CornerRadius = 5, BorderColor = BorderColor, Content = SelectedValueLabel };
            // A disabled control ignores taps, so subclasses' OpenSelectionPopup runs only while
            // IsEnabled.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { if (IsEnabled) OpenSelectionPopup(); }) });
            Content = new StackLayout { Spacing = 5, Children = { ChangeValueLabel, Box } };
        }

        public abstract bool IsItemSelected { get; }

        public abstract event Action SelectedItemChanged;

        /// <summary>
        /// Called from the tap handler only, and only while the control is enabled.
        /// </summary>
        protected abstract void OpenSelectionPopup();

        public string ChangeValueText
        {
            get => (string)GetValue(ChangeValueTextProperty);
            set => SetValue(ChangeValueTextProperty, value);
        }

        public string SelectedValueHintText
        {
            get => (string)GetValue(SelectedValueHintTextProperty);
            set => SetValue(SelectedValueHintTextProperty, value);
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        private static void OnSelectedValueHintTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SelectionControl)bindable;
            // While an item is selected, the label shows the chosen value, so a new hint is not
            // written over it.
            if (!control.IsItemSelected) control.SelectedValueLabel.Text = (string)newValue;
        }
    }
}
