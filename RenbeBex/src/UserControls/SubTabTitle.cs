using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>The title of a tab's section, with an optional view (a button) beside it.</summary>
    public class SubTabTitle : Grid
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(SubTabTitle),
                propertyChanged: (b, o, n) => ((SubTabTitle)b)._title.Text = (string)n);

        /// <summary>
        /// The view goes into column 1, after the title, whatever the name says.
        /// </summary>
        public static readonly BindableProperty ViewBeforeTitleProperty =
            BindableProperty.Create(nameof(ViewBeforeTitle), typeof(View), typeof(SubTabTitle),
                propertyChanged: OnViewBeforeTitleChanged);

        private readonly Label _title = new Label { FontSize = 16, FontAttributes = FontAttributes.Bold, TextColor = Color.RoyalBlue, VerticalOptions = LayoutOptions.Center };

        public SubTabTitle()
        {
            Padding = new Thickness(20, 10);
            // The title takes the remaining width. Column 1 is only as wide as the view.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The title stays in column 0, the default.
            Children.Add(_title);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public View ViewBeforeTitle
        {
            get => (View)GetValue(ViewBeforeTitleProperty);
            set => SetValue(ViewBeforeTitleProperty, value);
        }

        private static void OnViewBeforeTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var title = (SubTabTitle)bindable;
            // The old view is removed first, so column 1 holds at most one view. Null only
            // removes.
            if (oldValue is View old) title.Children.Remove(old);
            if (newValue is View view)
            {
                SetColumn(view, 1);
                title.Children.Add(view);
            }
        }
    }
}
