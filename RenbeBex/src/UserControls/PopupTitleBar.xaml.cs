/*
 * Provides a Grid-based title bar for popups, with bindable properties for a title, a back
 * command, a text color and an optional view placed before the title. Assigning ViewBeforeTitle
 * runs a static change callback, which forwards to the instance so that the new view is placed in
 * column 0 of ThisView.
 */
using RenbeBex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupTitleBar : Grid
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PopupTitleBar));
        /// <summary>
        /// Defaults to SharedCommands.GoBack, so a bar with no binding for this property still gets
        /// that command.
        /// </summary>
        public static readonly BindableProperty GoBackCommandProperty = BindableProperty.Create(nameof(GoBackCommand), typeof(Command), typeof(PopupTitleBar), SharedCommands.GoBack);
        /// <summary>
        /// The propertyChanged callback is what puts the view into the layout; storing the value
        /// alone would not display it.
        /// </summary>
        public static readonly BindableProperty ViewBeforeTitleProperty = BindableProperty.Create(nameof(ViewBeforeTitle), typeof(View), typeof(PopupTitleBar), null, BindingMode.OneWay, propertyChanged: OnViewBeforeTitleChanged);
        /// <summary>
        /// Black unless a binding or setter supplies another color.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(PopupTitleBar), Color.Black);
        public PopupTitleBar()
        {
            InitializeComponent();
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public Command GoBackCommand
        {
            get => (Command)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public View ViewBeforeTitle
        {
            get => (View)GetValue(ViewBeforeTitleProperty);
            set => SetValue(ViewBeforeTitleProperty, value);
        }

        static void OnViewBeforeTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupTitleBar)?.ViewBeforeTitleChanged((View)oldValue, (View)newValue);
        }

        private void ViewBeforeTitleChanged(View oldValue, View newValue)
        {
            // A null new value, such as when the property is cleared, adds nothing and returns
            // early.
            if (newValue == null) { return; }

            // The column is set as a Grid attached property before the add, so the grid lays the
            // view out in column 0.
            Grid.SetColumn(newValue, 0);

            ThisView.Children.Add(newValue);
        }
        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
    }
}
