/*
 * Draws a tab strip: a thin gray divider above a white grid that gives each TabbarItem its own
 * equal-width column. Assigning TabbarItems rebuilds the grid and numbers the items by position.
 * If ItemTappedAction is already set at that point, each item's tap is routed through
 * ItemSelected, which marks the tapped item selected and then calls the action with its index and
 * title.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;
using XamEffects;
using Lottie.Forms;

namespace RenbeBex.UserControls
{
    public class Tabbar : StackLayout
    {
        /// <summary>
        /// Holds the item columns; InitializeComponent creates it during construction, before any
        /// TabbarItems change callback can run.
        /// </summary>
        protected Grid TabbarItemsPanel;

        public Tabbar()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Spacing = 0;

            Children.Add(new BoxView
            {
                BackgroundColor = Color.Gray,
                HeightRequest = MarkupExtension.SizeExtension.GetValue(0.5)
            });

            TabbarItemsPanel = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0
            };

            Children.Add(TabbarItemsPanel);
        }

        /// <summary>
        /// Deselects every item and then selects the one at index, which must lie within
        /// TabbarItems; an index of 0 returns at once and leaves the current selection as it is.
        /// </summary>
        public void SetSelectTabItem(int index)
        {
            if (index == 0)
            {
                return;
            }

            foreach (TabbarItem TabbarItem in TabbarItems)
            {
                TabbarItem.IsSelected = false;
            }
            TabbarItems[index].IsSelected = true;
        }

        #region TabbarItems
        public static readonly BindableProperty TabbarItemsProperty = BindableProperty.Create("TabbarItems", typeof(List<TabbarItem>), typeof(Tabbar), null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTabbarItemsChanged);

        public List<TabbarItem> TabbarItems
        {
            get { return (List<TabbarItem>)GetValue(TabbarItemsProperty); }
            set { SetValue(TabbarItemsProperty, value); }
        }

        private static void OnTabbarItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as Tabbar)?.TabbarItemsChanged((List<TabbarItem>)oldValue, (List<TabbarItem>)newValue);
        }

        private void TabbarItemsChanged(List<TabbarItem> oldValue, List<TabbarItem> newValue)
        {
            TabbarItemsPanel.Children.Clear();
            TabbarItemsPanel.ColumnDefinitions.Clear();
            // newValue must be non-null. Each pass adds a star-width column, so three items each
            // get a third of the width.
            for (int i = 0; i < newValue.Count; i++)
            {
                TabbarItemsPanel.ColumnDefinitions.Add(new ColumnDefinition());

                TabbarItem tabbarItem = newValue[i];
                tabbarItem.HorizontalOptions = LayoutOptions.FillAndExpand;
                tabbarItem.Index = i;

                // Taps are wired only here, so ItemTappedAction must be assigned before
                // TabbarItems; the action property has no change callback, so assigning it later
                // never subscribes.
                if (ItemTappedAction != null)
                {
                    tabbarItem.TappedEvent += ItemSelected;
                }

                Grid.SetColumn(tabbarItem, i);
                TabbarItemsPanel.Children.Add(tabbarItem);
            }
        }

        private void ItemSelected(int index, string title)
        {
            // Selection is updated before the action runs, so the action already sees the new
            // IsSelected state.
            SetSelectTabItem(index);

            ItemTappedAction(index, title);
        }
        #endregion

        #region ItemTappedAction
        public static readonly BindableProperty ItemTappedActionProperty = BindableProperty.Create("ItemTappedAction", typeof(Action<int, string>), typeof(Tabbar), null, defaultBindingMode: BindingMode.TwoWay);

        public Action<int, string> ItemTappedAction
        {
            get { return (Action<int, string>)GetValue(ItemTappedActionProperty); }
            set { SetValue(ItemTappedActionProperty, value); }
        }
        #endregion
    }
}
