// Stand-in for Plugin.InputKit's SelectionView: a list of items, one tappable label each, selected singly or severally; the namespaces the app imports.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    /// <summary>
    /// Only two selection types exist here; the library also has others, such as Button and
    /// RadioButton.
    /// </summary>
    public enum SelectionType { SingleCheckBox, CheckBox }

    public class SelectionView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(SelectionView), null,
            propertyChanged: (b, o, n) => ((SelectionView)b).Rebuild());

        public static readonly BindableProperty SelectionTypeProperty = BindableProperty.Create(nameof(SelectionType), typeof(SelectionType), typeof(SelectionView), SelectionType.SingleCheckBox,
            propertyChanged: (b, o, n) => ((SelectionView)b).Refresh());

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SelectionView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SelectionView)b).OnSelectedItemChanged(n));

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SelectionView), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SelectionView)b).Refresh());

        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(IList), typeof(SelectionView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SelectionView)b).OnSelectedItemsChanged((IList)n));

        public static readonly BindableProperty SelectedIndexesProperty = BindableProperty.Create(nameof(SelectedIndexes), typeof(IEnumerable<int>), typeof(SelectionView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SelectionView)b).OnSelectedIndexesChanged((IEnumerable<int>)n));

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public SelectionType SelectionType { get => (SelectionType)GetValue(SelectionTypeProperty); set => SetValue(SelectionTypeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public IList SelectedItems { get => (IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public IEnumerable<int> SelectedIndexes { get => (IEnumerable<int>)GetValue(SelectedIndexesProperty); set => SetValue(SelectedIndexesProperty, value); }

        BindingBase _itemDisplayBinding;
        /// <summary>What each item's label shows (the item itself when unset).</summary>
        public BindingBase ItemDisplayBinding { get => _itemDisplayBinding; set { _itemDisplayBinding = value; Rebuild(); } }

        // The indexes ticked in a several-choice view.
        readonly SortedSet<int> _checked = new SortedSet<int>();

        bool IsMultiple => SelectionType == SelectionType.CheckBox;

        void Rebuild()
        {
            Children.Clear();
            for (var i = 0; i < (ItemsSource?.Count ?? 0); i++)
            {
                var index = i;
                var label = new Label { BindingContext = ItemsSource[i] };
                label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Tap(index)) });
                Children.Add(label);
            }
            OnSelectedItemsChanged(SelectedItems);
        }

        /// <summary>A tap on the item at index: a several-choice view ticks or unticks it, a single-choice view selects it.</summary>
        void Tap(int index)
        {
            if (!IsEnabled) return;
            if (!IsMultiple)
            {
                SelectedIndex = index;
                SelectedItem = ItemsSource[index];
                return;
            }
            if (!_checked.Remove(index)) _checked.Add(index);
            // Written into the bound collections where they can take it, else as new ones.
            var items = SelectedItems ?? (ItemsSource.GetType().GetConstructor(System.Type.EmptyTypes) != null ? (IList)System.Activator.CreateInstance(ItemsSource.GetType()) : new List<object>());
            items.Clear();
            foreach (var i in _checked) items.Add(ItemsSource[i]);
            if (SelectedItems == null) SelectedItems = items;
            if (SelectedIndexes is ICollection<int> indexes && !indexes.IsReadOnly) { indexes.Clear(); foreach (var i in _checked) indexes.Add(i); }
            else SelectedIndexes = _checked.ToList();
            Refresh();
        }

        void OnSelectedItemChanged(object item)
        {
            var index = ItemsSource?.IndexOf(item) ?? -1;
            if (index >= 0) SelectedIndex = index;
        }

        void OnSelectedItemsChanged(IList items)
        {
            if (items != null && ItemsSource != null)
                foreach (var i in items.Cast<object>().Select(ItemsSource.IndexOf).Where(i => i >= 0)) _checked.Add(i);
            Refresh();
        }

        void OnSelectedIndexesChanged(IEnumerable<int> indexes)
        {
            if (indexes != null && !ReferenceEquals(indexes, _checked))
            {
                _checked.Clear();
                foreach (var i in indexes) _checked.Add(i);
            }
            Refresh();
        }

        /// <summary>Writes each item's text with a mark telling whether it is chosen (a box for several-choice, a dot for single-choice).</summary>
        void Refresh()
        {
            for (var i = 0; i < Children.Count; i++)
                if (Children[i] is Label label)
                {
                    var chosen = IsMultiple ? _checked.Contains(i) : i == SelectedIndex;
                    label.Text = (IsMultiple ? (chosen ? "[x] " : "[ ] ") : (chosen ? "(o) " : "( ) ")) + Display(label.BindingContext);
                }
        }

        /// <summary>The item's text through ItemDisplayBinding: its path read off the item, then its converter and format.</summary>
        string Display(object item)
        {
            var value = item;
            if (ItemDisplayBinding is Binding b)
            {
                if (!string.IsNullOrEmpty(b.Path) && b.Path != ".")
                    foreach (var part in b.Path.Split('.')) value = value?.GetType().GetProperty(part)?.GetValue(value);
                if (b.Converter != null) value = b.Converter.Convert(value, typeof(string), b.ConverterParameter, System.Globalization.CultureInfo.CurrentCulture);
                if (b.StringFormat != null) value = string.Format(b.StringFormat, value);
            }
            return value?.ToString();
        }
    }
}

namespace Plugin.InputKit.Shared.Validations
{
    internal static class NamespaceAnchor { }
}

namespace Plugin.InputKit.Shared.Platforms
{
    internal static class NamespaceAnchor { }
}
