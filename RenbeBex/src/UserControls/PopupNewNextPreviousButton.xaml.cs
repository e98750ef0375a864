/*
 * Provides a two-button navigation bar for popups, laid out in a Grid, with a previous and a next
 * button. Bindable properties forward their changes to the inner buttons: enabling, visibility,
 * column placement and text. Clicks go to an explicit NextCommand when one is set, or else to the
 * MoveToNext and MoveToPrevious commands of a NavigableVm binding context.
 */
using System.Windows.Input;
using RenbeBex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupNewNextPreviousButton : Xamarin.Forms.Grid
    {
        public static readonly BindableProperty IsNextEnabledProperty = BindableProperty.Create(
            "IsNextEnabled", typeof(bool), typeof(PreviousNextButtons), true, BindingMode.OneWay, 
            null, OnIsNextEnabledChanged);

        public static readonly BindableProperty IsPreviousVisibleProperty = BindableProperty.Create(
            nameof(IsPreviousVisible), typeof(bool), typeof(PopupNewNextPreviousButton), true, BindingMode.OneWay, 
            null, OnIsPreviousVisibleChanged);
        
        public static readonly BindableProperty NextButtonTextProperty = BindableProperty.Create(
            nameof(NextButtonText), typeof(string), typeof(PreviousNextButtons), null, BindingMode.OneWay, 
            null, OnNextButtonTextChanged);
        
        public static readonly BindableProperty NextCommandProperty = BindableProperty.Create(
            nameof(NextCommand), typeof(ICommand), typeof(PreviousNextButtons), null, BindingMode.OneWay);
        
        /// <summary>
        /// Each read of this property builds a new Command. A click does nothing while
        /// IsNextEnabled is false. A set NextCommand runs instead of the view model's MoveToNext.
        /// With neither a command nor a NavigableVm context, nothing happens.
        /// </summary>
        public ICommand _nextButton_Clicked => new Command((parameter) =>
        {
            if (!IsNextEnabled)
            {
                return;
            }

            if (NextCommand != null)
            {
                NextCommand.Execute(null);
                return;
            }

            (BindingContext as NavigableVm)?.MoveToNext.Execute(null);
        });

        /// <summary>
        /// Unlike next, this ignores any enabled flag and has no command override. It does nothing
        /// unless BindingContext is a NavigableVm.
        /// </summary>
        public ICommand _previousButton_Clicked => new Command((parameter) =>
        {
            (BindingContext as NavigableVm)?.MoveToPrevious.Execute(null);
        });

        public bool IsNextEnabled
        {
            get => (bool)GetValue(IsNextEnabledProperty);
            set => SetValue(IsNextEnabledProperty, value);
        }

        private static void OnIsNextEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupNewNextPreviousButton)?.IsNextEnabledChanged((bool)newValue);
        }

        /// <summary>
        /// IsEnabled and IsCustomEnabled are always set together to the same value, so the two
        /// flags on the inner button never disagree.
        /// </summary>
        private void IsNextEnabledChanged(bool newValue)
        {
            if (!newValue)
            {
                _nextButton.IsEnabled = false;
                _nextButton.IsCustomEnabled = false;
            }
            else
            {
                _nextButton.IsEnabled = true;
                _nextButton.IsCustomEnabled = true;
            }
        }

        public bool IsPreviousVisible
        {
            get => (bool)GetValue(IsPreviousVisibleProperty);
            set => SetValue(IsPreviousVisibleProperty, value);
        }

        private static void OnIsPreviousVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupNewNextPreviousButton)?.IsPreviousVisibleChanged((bool)newValue);
        }

        /// <summary>
        /// The hidden previous button's space goes to next. With previous hidden, next starts at
        /// column 0 and spans two columns. With previous shown, next goes back to column 1 with a
        /// span of 1.
        /// </summary>
        private void IsPreviousVisibleChanged(bool newValue)
        {
            if (!newValue)
            {
                _previousButton.IsVisible = false;
                _nextButton.SetValue(Grid.ColumnProperty, 0);
                _nextButton.SetValue(Grid.ColumnSpanProperty, 2);
            }
            else
            {
                _previousButton.IsVisible = true;
                _nextButton.SetValue(Grid.ColumnProperty, 1);
                _nextButton.SetValue(Grid.ColumnSpanProperty, 1);
            }
        }
        
        public string NextButtonText
        {
            get => (string)GetValue(NextButtonTextProperty);
            set => SetValue(NextButtonTextProperty, value);
        }

        private static void OnNextButtonTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupNewNextPreviousButton)?.NextButtonTextChanged((string)oldValue, (string)newValue);
        }
        
        /// <summary>
        /// Only the new text is used, and it replaces the inner button's label directly; a null
        /// value is passed through unchanged.
        /// </summary>
        private void NextButtonTextChanged(string oldValue, string newValue)
        {
            _nextButton.Text = newValue;
        }
        
        public ICommand NextCommand
        {
            get => (ICommand)GetValue(NextCommandProperty);
            set => SetValue(NextCommandProperty, value);
        }
        
        /// <summary>
        /// InitializeComponent creates the inner _nextButton and _previousButton that the change
        /// handlers above write to.
        /// </summary>
        public PopupNewNextPreviousButton()
        {
            InitializeComponent();
        }
    }
}
