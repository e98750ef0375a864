using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// The wizard's steps in a row: done and current steps in ActiveColor, the rest in
    /// InactiveColor, each with its title under its number.
    /// </summary>
    public class StepIndicator : Grid
    {
        /// <summary>
        /// Only a new Steps array rebuilds the row. The other properties just repaint the existing
        /// labels.
        /// </summary>
        public static readonly BindableProperty StepsProperty =
            BindableProperty.Create(nameof(Steps), typeof(string[]), typeof(StepIndicator), null,
                propertyChanged: (b, o, n) => ((StepIndicator)b).Draw());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(StepIndicator), 0,
                propertyChanged: (b, o, n) => ((StepIndicator)b).Paint());

        public static readonly BindableProperty ActiveColorProperty =
            BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(StepIndicator), Color.RoyalBlue,
                propertyChanged: (b, o, n) => ((StepIndicator)b).Paint());

        public static readonly BindableProperty InactiveColorProperty =
            BindableProperty.Create(nameof(InactiveColor), typeof(Color), typeof(StepIndicator), Color.LightGray,
                propertyChanged: (b, o, n) => ((StepIndicator)b).Paint());

        public static readonly BindableProperty InactiveTextColorProperty =
            BindableProperty.Create(nameof(InactiveTextColor), typeof(Color), typeof(StepIndicator), Color.Gray,
                propertyChanged: (b, o, n) => ((StepIndicator)b).Paint());

        /// <summary>
        /// One Number and Title pair per step, in Steps order; Paint indexes it by step.
        /// </summary>
        private readonly List<(Label Number, Label Title)> _steps = new List<(Label, Label)>();
        /// <summary>
        /// Indices of finished steps. It is not cleared by Draw, so marks survive a new Steps
        /// array.
        /// </summary>
        private readonly HashSet<int> _done = new HashSet<int>();
        /// <summary>
        /// Set by UnselectCurrent: the current step then paints as not reached but stays bold.
        /// Moving forward clears it.
        /// </summary>
        private bool _currentUnselected;

        public string[] Steps
        {
            get => (string[])GetValue(StepsProperty);
            set => SetValue(StepsProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public Color ActiveColor
        {
            get => (Color)GetValue(ActiveColorProperty);
            set => SetValue(ActiveColorProperty, value);
        }

        public Color InactiveColor
        {
            get => (Color)GetValue(InactiveColorProperty);
            set => SetValue(InactiveColorProperty, value);
        }

        public Color InactiveTextColor
        {
            get => (Color)GetValue(InactiveTextColorProperty);
            set => SetValue(InactiveTextColorProperty, value);
        }

        /// <summary>Marks every step before the index done and makes the index current.</summary>
        public void MoveForwardToIndex(int index)
        {
            // The set only grows here. With steps 0..2 done, MoveForwardToIndex(1) adds 0, and
            // step 2 stays done.
            for (var i = 0; i < index; i++) _done.Add(i);
            _currentUnselected = false;
            SelectedIndex = index;
            // The setter repaints only when the index changes. This call shows the cleared flag
            // and new marks when it does not.
            Paint();
        }

        public void SelectNext()
        {
            _currentUnselected = false;
            // On the last step, or with no Steps, the index stays, but the flag is still cleared
            // and the row repainted.
            if (Steps != null && SelectedIndex < Steps.Length - 1) SelectedIndex++;
            Paint();
        }

        public void SetCurrentDone()
        {
            // Marks the step done without moving to another step.
            _done.Add(SelectedIndex);
            Paint();
        }

        /// <summary>Shows the current step as not reached (going back from it).</summary>
        public void UnselectCurrent()
        {
            // Dropping the done mark makes the step lose ActiveColor along with the flag.
            _done.Remove(SelectedIndex);
            _currentUnselected = true;
            Paint();
        }

        private void Draw()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            _steps.Clear();
            // Null Steps draws an empty row.
            var steps = Steps ?? new string[0];
            for (var i = 0; i < steps.Length; i++)
            {
                // Default column definitions share the width equally among the steps.
                ColumnDefinitions.Add(new ColumnDefinition());
                var number = new Label { Text = (i + 1).ToString(), HorizontalTextAlignment = TextAlignment.Center };
                var title = new Label { Text = steps[i], FontSize = 10, HorizontalTextAlignment = TextAlignment.Center };
                var cell = new StackLayout { Spacing = 2, Children = { number, title } };
                Grid.SetColumn(cell, i);
                Children.Add(cell);
                _steps.Add((number, title));
            }
            Paint();
        }

        private void Paint()
        {
            for (var i = 0; i < _steps.Count; i++)
            {
                // A step is reached when it is done, or when it is current and not unselected.
                var reached = _done.Contains(i) || (i == SelectedIndex && !_currentUnselected);
                _steps[i].Number.TextColor = reached ? ActiveColor : InactiveColor;
                _steps[i].Title.TextColor = reached ? ActiveColor : InactiveTextColor;
                // Bold marks the current index even while it is unselected. An index outside the
                // range bolds nothing.
                _steps[i].Title.FontAttributes = i == SelectedIndex ? FontAttributes.Bold : FontAttributes.None;
            }
        }
    }

    /// <summary>The step indicator of the newer wizard pages.</summary>
    public class NewStepIndicator : StepIndicator
    {
    }
}
