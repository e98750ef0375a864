using System;
using System.Windows.Input;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// A round check box of the given Diameter: a tap flips IsChecked, raises CheckedChanged and
    /// runs Command with CommandParameter.
    /// </summary>
    public class CheckBox : ContentView
    {
        /// <summary>
        /// The binding is TwoWay so a tap writes back to the bound source. The callback runs only
        /// on a real change, so setting the same value raises no CheckedChanged.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);

        public static readonly BindableProperty DiameterProperty =
            BindableProperty.Create(nameof(Diameter), typeof(double), typeof(CheckBox), 30d,
                propertyChanged: (b, o, n) => ((CheckBox)b).SetDiameter((double)n));

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CheckBox), 16d,
                propertyChanged: (b, o, n) => ((CheckBox)b)._mark.FontSize = (double)n);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CheckBox));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CheckBox));

        private readonly Label _mark;
        private readonly Frame _circle;

        public CheckBox()
        {
            // FontSize is still the default 16 here, because values set in XAML or an initializer
            // arrive after the constructor, through FontSizeProperty's callback.
            _mark = new Label { FontSize = FontSize, TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            _circle = new Frame { Padding = 0, HasShadow = false, BorderColor = Color.Gray, BackgroundColor = Color.White, Content = _mark };
            // Diameter is applied here because its default of 30 never triggers the change
            // callback.
            SetDiameter(Diameter);
            Content = _circle;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public event EventHandler CheckedChanged;

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public double Diameter
        {
            get => (double)GetValue(DiameterProperty);
            set => SetValue(DiameterProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        private void SetDiameter(double diameter)
        {
            _circle.WidthRequest = _circle.HeightRequest = SizeExtension.GetValue(diameter);
            // The corner radius is half the diameter, which makes the frame round; a Diameter of
            // 30 takes its radius from GetValue(15).
            _circle.CornerRadius = (float)SizeExtension.GetValue(diameter / 2);
        }

        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var box = (CheckBox)bindable;
            box._mark.Text = (bool)newValue ? "✓" : string.Empty;
            box._circle.BackgroundColor = (bool)newValue ? Color.RoyalBlue : Color.White;
            // This is raised for every change, whether it came from a tap, a binding or code.
            box.CheckedChanged?.Invoke(box, EventArgs.Empty);
        }

        private void OnTapped()
        {
            // A disabled box ignores taps completely, so neither the value nor the command
            // changes.
            if (!IsEnabled) return;
            IsChecked = !IsChecked;
            // Command runs after IsChecked has flipped, so it sees the new state. If CanExecute is
            // false the flip still stays.
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }
}
