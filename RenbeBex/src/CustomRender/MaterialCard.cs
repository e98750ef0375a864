using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.CustomRender
{
    /// <summary>
    /// A card (Frame) with an elevation; while IsClickable, a tap raises Clicked and runs
    /// ClickCommand with ClickCommandParameter.
    /// </summary>
    public class MaterialCard : Frame
    {
        public static readonly BindableProperty ElevationProperty =
            BindableProperty.Create(nameof(Elevation), typeof(float), typeof(MaterialCard), 4f);

        public static readonly BindableProperty IsClickableProperty =
            BindableProperty.Create(nameof(IsClickable), typeof(bool), typeof(MaterialCard), false, propertyChanged: OnIsClickableChanged);

        public static readonly BindableProperty ClickCommandProperty =
            BindableProperty.Create(nameof(ClickCommand), typeof(ICommand), typeof(MaterialCard));

        public static readonly BindableProperty ClickCommandParameterProperty =
            BindableProperty.Create(nameof(ClickCommandParameter), typeof(object), typeof(MaterialCard));

        /// <summary>
        /// A single recognizer is kept for the card's whole life, so IsClickable adds and removes
        /// the same instance.
        /// </summary>
        private readonly TapGestureRecognizer _tap;

        public MaterialCard()
        {
            HasShadow = true;
            // The tap carries no parameter of its own. ClickCommandParameter is read at the moment
            // of the tap.
            _tap = new TapGestureRecognizer { Command = new Command(OnTapped) };
        }

        public event EventHandler Clicked;

        public float Elevation
        {
            get => (float)GetValue(ElevationProperty);
            set => SetValue(ElevationProperty, value);
        }

        public bool IsClickable
        {
            get => (bool)GetValue(IsClickableProperty);
            set => SetValue(IsClickableProperty, value);
        }

        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);
            set => SetValue(ClickCommandProperty, value);
        }

        public object ClickCommandParameter
        {
            get => GetValue(ClickCommandParameterProperty);
            set => SetValue(ClickCommandParameterProperty, value);
        }

        private static void OnIsClickableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var card = (MaterialCard)bindable;
            // The default false does not run this callback, so a new card has no recognizer until
            // IsClickable becomes true. The callback runs only on a real change, so the recognizer
            // is never added twice.
            if ((bool)newValue) card.GestureRecognizers.Add(card._tap);
            else card.GestureRecognizers.Remove(card._tap);
        }

        private void OnTapped()
        {
            // A disabled card swallows the tap, so neither Clicked nor the command runs.
            if (!IsEnabled) return;
            // Clicked is raised before the command and whatever CanExecute returns.
            Clicked?.Invoke(this, EventArgs.Empty);
            if (ClickCommand?.CanExecute(ClickCommandParameter) == true)
                ClickCommand.Execute(ClickCommandParameter);
        }
    }
}
