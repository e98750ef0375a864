/*
 * A Grid-based title bar with bindable title text, text color, a back command and an optional
 * leading view, whose layout comes from XAML loaded by InitializeComponent. Setting
 * ViewBeforeTitle triggers a static callback that places the new view in column 0 and adds it to
 * ThisView.
 */
using RenbeBex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitleBar : Grid
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleBar), null, BindingMode.OneWay);

        public static readonly BindableProperty GoBackCommandProperty =
            BindableProperty.Create(nameof(GoBackCommand), typeof(Command), typeof(TitleBar), SharedCommands.GoBack, BindingMode.OneWay);

        public static readonly BindableProperty ViewBeforeTitleProperty = BindableProperty.Create(nameof(ViewBeforeTitle), typeof(View),
            typeof(TitleBar), null, BindingMode.OneWay, propertyChanged: OnViewBeforeTitleChanged);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TitleBar), Color.Black, BindingMode.OneWay);

        public TitleBar()
        {
            InitializeComponent();
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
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

        /// <summary>
        /// BindableProperty change callbacks must be static, so this one forwards to the instance
        /// when the bindable is a TitleBar.
        /// </summary>
        private static void OnViewBeforeTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as TitleBar)?.ViewBeforeTitleChanged((View)oldValue, (View)newValue);
        }

        private void ViewBeforeTitleChanged(View oldValue, View newValue)
        {
            // A null value adds nothing.
            if (newValue == null)
            {
                return;
            }

            // The column is set before the view is added, so it lands in the first column.
            SetColumn(newValue, 0);
            ThisView.Children.Add(newValue);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
    }
}
