/*
 * A title bar built on a Grid, exposing title, back command, text color and an optional leading
 * view as bindable properties so XAML can bind or style them. Setting the leading view places it
 * in column 0 of the ThisView grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitleBarWithIcons : Grid
    {
		public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleBarWithIcons), null);

		/// <summary>
		/// Without a binding, the bar falls back to the shared GoBack command.
		/// </summary>
		public static readonly BindableProperty GoBackCommandProperty =
BindableProperty.Create(nameof(GoBackCommand), typeof(Command), typeof(TitleBarWithIcons),
	RenbeBex.Helpers.SharedCommands.GoBack);

		public static readonly BindableProperty ViewBeforeTitleProperty = BindableProperty.Create(
			nameof(ViewBeforeTitle), typeof(View), typeof(TitleBarWithIcons),
			defaultValue: null,
			propertyChanged: OnViewBeforeTitleChanged
			);

		public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
			nameof(TextColor), typeof(Color), typeof(TitleBarWithIcons),
			defaultValue: Color.Black
			);

		public TitleBarWithIcons()
        {
            // Creates the XAML-defined children, including ThisView, which the leading-view
            // handler adds to.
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
		/// <summary>
		/// The static callback forwards to the instance; if the bindable is not a
		/// TitleBarWithIcons, the as-cast gives null and nothing runs.
		/// </summary>
		static void OnViewBeforeTitleChanged(BindableObject bindable, object oldValue, object newValue) =>
			(bindable as TitleBarWithIcons)?.ViewBeforeTitleChanged((View)oldValue, (View)newValue);
		void ViewBeforeTitleChanged(View oldValue, View newValue)
		{
			// A null value adds nothing.
			if(newValue == null) return;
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
