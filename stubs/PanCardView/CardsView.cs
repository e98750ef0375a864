// Stand-in for PanCardView's card views (CardsView, CarouselView, CoverFlowView): shows the selected item of ItemsSource through ItemTemplate; no swipe gestures.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using PanCardView.EventArgs;
using PanCardView.Processors;
using Xamarin.Forms;

namespace PanCardView
{
    public delegate void CardsViewItemSwipedHandler(CardsView view, ItemSwipedEventArgs args);
    public delegate void CardsViewItemAppearedHandler(CardsView view, ItemAppearedEventArgs args);

    public class CardsView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CardsView), null,
            propertyChanged: (b, o, n) => ((CardsView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView), null,
            propertyChanged: (b, o, n) => ((CardsView)b).ShowSelected());

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CardsView), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CardsView)b).OnSelectedIndexChanged());

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CardsView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CardsView)b).OnSelectedItemChanged(n));

        public static readonly BindableProperty ItemsCountProperty = BindableProperty.Create(nameof(ItemsCount), typeof(int), typeof(CardsView), 0);

        public static readonly BindableProperty IsCyclicalProperty = BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CardsView), false);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int ItemsCount { get => (int)GetValue(ItemsCountProperty); private set => SetValue(ItemsCountProperty, value); }
        public bool IsCyclical { get => (bool)GetValue(IsCyclicalProperty); set => SetValue(IsCyclicalProperty, value); }

        public event CardsViewItemSwipedHandler ItemSwiped;
        public event CardsViewItemAppearedHandler ItemAppeared;

        List<object> Items => ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnCollectionChanged;
            if (newItems != null) newItems.CollectionChanged += OnCollectionChanged;
            OnCollectionChanged(null, null);
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var count = Items.Count;
            ItemsCount = count;
            // A selection out of the new range moves to the first card (or none when empty).
            if (SelectedIndex < 0 || SelectedIndex >= count) SelectedIndex = count > 0 ? 0 : -1;
            else OnSelectedIndexChanged();
        }

        void OnSelectedIndexChanged()
        {
            var items = Items;
            var index = SelectedIndex;
            if (items.Count > 0 && (index < 0 || index >= items.Count))
            {
                // Past either end: wrap round when cyclical, else stop at the end.
                SelectedIndex = IsCyclical ? ((index % items.Count) + items.Count) % items.Count : System.Math.Max(0, System.Math.Min(index, items.Count - 1));
                return;
            }
            SelectedItem = index >= 0 && index < items.Count ? items[index] : null;
            ShowSelected();
            if (SelectedItem != null) ItemAppeared?.Invoke(this, new ItemAppearedEventArgs(index, SelectedItem));
        }

        void OnSelectedItemChanged(object item)
        {
            var index = Items.IndexOf(item);
            if (item != null && index >= 0 && index != SelectedIndex) SelectedIndex = index;
        }

        void ShowSelected()
        {
            var item = SelectedItem;
            if (item == null || ItemTemplate == null) { Content = null; return; }
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            var view = template.CreateContent() as View;
            if (view != null) view.BindingContext = item;
            Content = view;
        }

        /// <summary>Moves one card forward (or back), as a swipe would, and tells ItemSwiped.</summary>
        public void Swipe(bool forward = true)
        {
            var index = SelectedIndex;
            SelectedIndex = index + (forward ? 1 : -1);
            ItemSwiped?.Invoke(this, new ItemSwipedEventArgs(index, Items.ElementAtOrDefault(index)));
        }
    }

    public class CarouselView : CardsView
    {
        public static readonly BindableProperty IsRightToLeftFlowDirectionEnabledProperty =
            BindableProperty.Create(nameof(IsRightToLeftFlowDirectionEnabled), typeof(bool), typeof(CarouselView), false);

        public CarouselView() { }

        /// <summary>
        /// The processor is only stored here; in PanCardView the processors animate the cards,
        /// which nothing in this stub does.
        /// </summary>
        public CarouselView(CarouselProcessor processor) => Processor = processor;

        public CarouselProcessor Processor { get; }

        public bool IsRightToLeftFlowDirectionEnabled
        {
            get => (bool)GetValue(IsRightToLeftFlowDirectionEnabledProperty);
            set => SetValue(IsRightToLeftFlowDirectionEnabledProperty, value);
        }
    }

    public class CoverFlowView : CarouselView
    {
        public static readonly BindableProperty PositionShiftValueProperty =
            BindableProperty.Create(nameof(PositionShiftValue), typeof(double), typeof(CoverFlowView), 0d);

        public static readonly BindableProperty IsAutoInteractionRunningProperty =
            BindableProperty.Create(nameof(IsAutoInteractionRunning), typeof(bool), typeof(CoverFlowView), false);

        public static readonly BindableProperty IsUserInteractionRunningProperty =
            BindableProperty.Create(nameof(IsUserInteractionRunning), typeof(bool), typeof(CoverFlowView), true);

        public double PositionShiftValue { get => (double)GetValue(PositionShiftValueProperty); set => SetValue(PositionShiftValueProperty, value); }
        public bool IsAutoInteractionRunning { get => (bool)GetValue(IsAutoInteractionRunningProperty); set => SetValue(IsAutoInteractionRunningProperty, value); }
        public bool IsUserInteractionRunning { get => (bool)GetValue(IsUserInteractionRunningProperty); set => SetValue(IsUserInteractionRunningProperty, value); }
    }
}

namespace PanCardView.Processors
{
    /// <summary>How the carousel fades neighbouring cards (kept as a value).</summary>
    public class CarouselProcessor
    {
        public double OpacityFactor { get; set; }
    }
}

namespace PanCardView.EventArgs
{
    public class ItemAppearedEventArgs : System.EventArgs
    {
        public ItemAppearedEventArgs(int index, object item) { Index = index; Item = item; }
        public int Index { get; }
        public object Item { get; }
    }

    public class ItemSwipedEventArgs : System.EventArgs
    {
        public ItemSwipedEventArgs(int index, object item) { Index = index; Item = item; }
        public int Index { get; }
        public object Item { get; }
    }
}

namespace PanCardView.Utils
{
    internal static class NamespaceAnchor { }
}

namespace PanCardView.Behaviors
{
    internal static class NamespaceAnchor { }
}
