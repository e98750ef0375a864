using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// A message shown only while ItemsSource is empty; ViewToHide (the list) is shown only while
    /// it is not.
    /// </summary>
    public class EmptyListLabel : Label
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(EmptyListLabel),
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ViewToHideProperty =
            BindableProperty.Create(nameof(ViewToHide), typeof(View), typeof(EmptyListLabel),
                propertyChanged: (b, o, n) => ((EmptyListLabel)b).Refresh());

        public EmptyListLabel()
        {
            HorizontalTextAlignment = TextAlignment.Center;
            TextColor = Color.OrangeRed;
            // With no ItemsSource yet, the list counts as empty, so the label starts visible.
            Refresh();
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public View ViewToHide
        {
            get => (View)GetValue(ViewToHideProperty);
            set => SetValue(ViewToHideProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (EmptyListLabel)bindable;
            // The old collection is unhooked so that a replaced list no longer drives this label.
            if (oldValue is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= label.OnCollectionChanged;
            // Only sources that raise CollectionChanged refresh on add or remove; any other source
            // is checked only when ItemsSource itself is replaced.
            if (newValue is INotifyCollectionChanged newItems) newItems.CollectionChanged += label.OnCollectionChanged;
            label.Refresh();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        private void Refresh()
        {
            // A null source counts as empty, and Any stops at the first item without walking the
            // rest.
            var isEmpty = ItemsSource == null || !ItemsSource.Cast<object>().Any();
            IsVisible = isEmpty;
            // If ViewToHide is set later, its own callback brings it in line.
            if (ViewToHide != null) ViewToHide.IsVisible = !isEmpty;
        }
    }
}
