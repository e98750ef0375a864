/*
 * Provides a reusable title bar, a Grid with compiled XAML, whose title, text color, back command
 * and optional leading view are bindable properties. Only the leading view has a change handler:
 * when it is set, the handler puts the view into the layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradientTitleBar : Grid
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(GradientTitleBar), null,
                propertyChanged: null);
        
        /// <summary>
        /// Defaults to the shared GoBack command, so a bar that binds no command of its own still
        /// has one.
        /// </summary>
        public static readonly BindableProperty GoBackCommandProperty =
            BindableProperty.Create(nameof(GoBackCommand), typeof(Command), typeof(GradientTitleBar), Helpers.SharedCommands.GoBack,
                propertyChanged: null);
        
        public static readonly BindableProperty ViewBeforeTitleProperty =
            BindableProperty.Create(nameof(ViewBeforeTitle), typeof(View), typeof(GradientTitleBar), null,
                propertyChanged: OnViewBeforeTitleChanged);
        
        /// <summary>
        /// The text color is black unless a binding or setter changes it.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(GradientTitleBar), Color.Black,
                propertyChanged: null);
        
        
        public GradientTitleBar()
        {
            // Creates the elements declared in the XAML, including ThisView, which
            // ViewBeforeTitleChanged adds children to.
            InitializeComponent();
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
        
        public Command GoBackCommand
        {
            get => (Command) GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }
        
        public View ViewBeforeTitle
        {
            get => (View) GetValue(ViewBeforeTitleProperty);
            set => SetValue(ViewBeforeTitleProperty, value);
        }

        /// <summary>
        /// BindableProperty needs a static callback; this one passes the change to the instance
        /// handler and does nothing if the object is not a GradientTitleBar.
        /// </summary>
        private static void OnViewBeforeTitleChanged(BindableObject bindable, object oldValue, object newValue) =>
            (bindable as GradientTitleBar)?.ViewBeforeTitleChanged((View) oldValue, (View) newValue);
        
        private void ViewBeforeTitleChanged(View oldValue, View newValue)
        {
            // Setting the property to null adds nothing to the layout.
            if (newValue == null)
                return;

            // The column is set before the view is added, so it is placed in column 0 of ThisView.
            Grid.SetColumn(newValue, 0);
            ThisView.Children.Add(newValue);
        }
        
        public Color TextColor
        {
            get => (Color) GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

    }
}
