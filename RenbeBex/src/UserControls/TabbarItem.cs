using System;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>One item of the Tabbar: an icon over a title; a tap raises TappedEvent(Index, Title).</summary>
    public class TabbarItem : StackLayout
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(TabbarItem),
                propertyChanged: (b, o, n) => ((TabbarItem)b)._title.Text = (string)n);

        /// <summary>
        /// SetLook runs only on changes. The icon appears once SvgIcon is set, since the IsSelected
        /// default raises no callback.
        /// </summary>
        public static readonly BindableProperty SvgIconProperty =
            BindableProperty.Create(nameof(SvgIcon), typeof(string), typeof(TabbarItem),
                propertyChanged: (b, o, n) => ((TabbarItem)b).SetLook());

        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabbarItem), false,
                propertyChanged: (b, o, n) => ((TabbarItem)b).SetLook());

        private readonly Image _icon;
        private readonly Label _title;

        public TabbarItem()
        {
            Spacing = 2;
            _icon = new Image { HeightRequest = SizeExtension.GetValue(25), HorizontalOptions = LayoutOptions.Center };
            // Starts gray to match the unselected look before SetLook first runs.
            _title = new Label { FontSize = SizeExtension.GetValue(10), HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.Gray };
            Children.Add(_icon);
            Children.Add(_title);
            // Index and Title are read at tap time. With no handler attached, the tap does
            // nothing.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => TappedEvent?.Invoke(Index, Title)) });
        }

        public event Action<int, string> TappedEvent;

        /// <summary>
        /// A plain property, not bindable. The owner must set it, or every item reports 0.
        /// </summary>
        public int Index { get; set; }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>Name of the icon; the selected item shows its "_active" form.</summary>
        public string SvgIcon
        {
            get => (string)GetValue(SvgIconProperty);
            set => SetValue(SvgIconProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        private void SetLook()
        {
            // The selected item loads the name with "_active" appended: "home" becomes
            // "home_active", so both resources must exist.
            _icon.Source = SvgResourceImageExtension.GetValue(IsSelected ? SvgIcon + "_active" : SvgIcon);
            _title.TextColor = IsSelected ? Color.RoyalBlue : Color.Gray;
        }
    }
}
