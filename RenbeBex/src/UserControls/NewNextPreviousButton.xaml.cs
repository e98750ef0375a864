/*
 * A grid control with a next and a back button. A click on next runs NextCommand if one is set;
 * otherwise it falls back to MoveToNext on the binding context when that context is a NavigableVm.
 * Back always goes through MoveToPrevious. Each bindable property copies its value onto the named
 * child buttons through a property-changed callback: enabling next, hiding back and widening next,
 * or setting next's text. Xamarin.Forms raises these callbacks only when a value actually changes,
 * so the true defaults leave the XAML layout untouched until a property is set.
 */
using System.Windows.Input;
using RenbeBex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewNextPreviousButton : Grid
    {
        public NewNextPreviousButton()
        {
            // InitializeComponent builds the XAML children, including _nextButton and
            // _previousButton, which the change callbacks below write to.
            InitializeComponent();
        }


        /// <summary>
        /// Returns without acting while IsNextEnabled is false, even if the button receives the
        /// tap. Otherwise NextCommand takes priority, and MoveToNext is used only when NextCommand
        /// is null; any context that is not a NavigableVm makes the click do nothing. The parameter
        /// is ignored and null is passed on.
        /// </summary>
        public ICommand _nextButton_Clicked => new Command((object parameter) =>
        {
            if (IsNextEnabled == false) { return; }

            if (NextCommand != null)
            {
                NextCommand.Execute(null);
            }
            else
            {
                (this.BindingContext as NavigableVm)?.MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// There is no enabled check here; the click works only when the binding context is a
        /// NavigableVm.
        /// </summary>
        public ICommand _previousButton_Clicked => new Command((object parameter) =>
        {
            (this.BindingContext as NavigableVm)?.MoveToPrevious.Execute(null);
        });

        public bool IsNextEnabled
        {

            get { return (bool)GetValue(IsNextEnabledProperty); }
            set { SetValue(IsNextEnabledProperty, value); }
        }

        /// <summary>
        /// Because the default is true and the callback fires only on a change, next keeps its XAML
        /// state until this is first set to false.
        /// </summary>
        public static readonly BindableProperty IsNextEnabledProperty =
           BindableProperty.Create(propertyName: "IsNextEnabled",
                                        returnType: typeof(bool),
                                          declaringType: typeof(PreviousNextButtons),
                                         defaultValue: true,
                                         propertyChanged: OnIsNextEnabledChanged);

        static void OnIsNextEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((bindable as NewNextPreviousButton))?.IsNextEnabledChanged((bool)newValue);
        }
        /// <summary>
        /// Keeps IsEnabled and IsCustomEnabled on _nextButton equal to the bound value, so both
        /// flags always agree.
        /// </summary>
        void IsNextEnabledChanged(bool newValue)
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
            get { return (bool)GetValue(IsPreviousVisibleProperty); }
            set { SetValue(IsPreviousVisibleProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so the column layout changes only after this is first set to false.
        /// </summary>
        public static readonly BindableProperty IsPreviousVisibleProperty =
            BindableProperty.Create(propertyName: "IsPreviousVisible",
                returnType: typeof(bool),
                declaringType: typeof(NewNextPreviousButton),
                defaultValue: true,
                propertyChanged: OnIsPreviousVisibleChanged);

        static void OnIsPreviousVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NewNextPreviousButton)?.IsPreviousVisibleChanged((bool)newValue);
        }
        /// <summary>
        /// False hides back and moves next to column 0, spanning both columns, so next fills the
        /// row; true puts them back side by side.
        /// </summary>
        void IsPreviousVisibleChanged(bool newValue)
        {
            if (!newValue)
            {
                _previousButton.IsVisible = false;
                Grid.SetColumn(_nextButton, 0);
                Grid.SetColumnSpan(_nextButton, 2);
            }
            else
            {
                _previousButton.IsVisible = true;
                Grid.SetColumn(_nextButton, 1);
                Grid.SetColumnSpan(_nextButton, 1);
            }
        }

        public string NextButtonText
        {
            get { return (string)GetValue(NextButtonTextProperty); }
            set { SetValue(NextButtonTextProperty, value); }
        }

        public static readonly BindableProperty NextButtonTextProperty =
            BindableProperty.Create(propertyName: "NextButtonText",
                returnType: typeof(string),
                declaringType: typeof(PreviousNextButtons),
                defaultValue: null,
                propertyChanged: OnNextButtonTextChanged);

        static void OnNextButtonTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NewNextPreviousButton)?.NextButtonTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Only the new value is used, and null is passed straight to the button.
        /// </summary>
        void NextButtonTextChanged(string oldValue, string newValue)
        {
            _nextButton.Text = newValue;
        }

        public ICommand NextCommand
        {
            get { return (ICommand)GetValue(NextCommandProperty); }
            set { SetValue(NextCommandProperty, value); }
        }
        /// <summary>
        /// This property has no change callback. The value is read only when next is clicked, so a
        /// new command takes effect from the next click onward.
        /// </summary>
        public static readonly BindableProperty NextCommandProperty =
            BindableProperty.Create(propertyName: "NextCommand",
                                             returnType: typeof(ICommand),
                                                 declaringType: typeof(PreviousNextButtons),
                                         defaultValue: null);

    }
}
