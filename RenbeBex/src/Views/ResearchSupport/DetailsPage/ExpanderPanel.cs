using Xamarin.Forms;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    /// <summary>
    /// A titled section of a details page: tapping the title shows or hides ContentPanel.
    /// </summary>
    public class ExpanderPanel : StackLayout
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(ExpanderPanel), null);

        public static readonly BindableProperty ContentPanelProperty =
            BindableProperty.Create(nameof(ContentPanel), typeof(View), typeof(ExpanderPanel), null,
                propertyChanged: (bindable, oldValue, newValue) => ((ExpanderPanel)bindable).SetPanel((View)oldValue, (View)newValue));

        /// <summary>
        /// The header is the first child, so any panel added later shows below the title.
        /// </summary>
        private readonly Label _header = new Label { FontAttributes = FontAttributes.Bold, Margin = new Thickness(20, 10) };

        public ExpanderPanel()
        {
            // Bound with this panel as the source, so the title does not depend on the
            // BindingContext.
            _header.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            // A tap with no ContentPanel does nothing. Otherwise the panel's own IsVisible flips,
            // starting from whatever it was given.
            _header.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { if (ContentPanel != null) ContentPanel.IsVisible = !ContentPanel.IsVisible; })
            });
            Children.Add(_header);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public View ContentPanel
        {
            get => (View)GetValue(ContentPanelProperty);
            set => SetValue(ContentPanelProperty, value);
        }

        private void SetPanel(View oldPanel, View newPanel)
        {
            // A new panel is appended after the current children, so it lands below the header and
            // anything added before it.
            if (oldPanel != null) Children.Remove(oldPanel);
            if (newPanel != null) Children.Add(newPanel);
        }
    }
}
