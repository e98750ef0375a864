/*
 * Draws a horizontal segmented picker with three layers: a white rounded background frame, a
 * selection frame one segment wide that slides sideways, and a grid of tappable labels with one
 * column per entry in Items. DrawControl clears and rebuilds all three layers when Items or the
 * size changes, then slides the selection to SelectedItem. Both a tap and a SelectedItem
 * assignment end in MoveToLabel. It animates the selection frame to the label's column, recolors
 * the old and new labels and records the column in PreviousLabelIndex. Labels, SelectionFrame and
 * MainFrame are built by DrawControl and read by the move and property-change handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public class SegmentedSwitch : RelativeLayout
    {
        /// <summary>
        /// Last selection color other than LightGray, restored when the control is enabled again;
        /// it starts equal to the SelectionColor default.
        /// </summary>
        private Color _latestActiveColor = Color.RoyalBlue;
        /// <summary>
        /// Width recorded after the last size-triggered redraw.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// One label per item, indexed by item position, which is also that label's grid column.
        /// </summary>
        protected Label[] Labels;
        protected Frame MainFrame;
        /// <summary>
        /// Column of the highlighted label; -1 means no label is highlighted, as after every
        /// redraw.
        /// </summary>
        protected int PreviousLabelIndex = -1;
        protected Frame SelectionFrame;
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius",
            typeof(double), typeof(SegmentedSwitch), 23.0, BindingMode.TwoWay, null, OnCornerRadiusChanged);

        public static readonly BindableProperty ItemsProperty = BindableProperty.Create("Items", typeof(List<LookupValue>),
            typeof(SegmentedSwitch),
            new List<LookupValue>
            {
                new LookupValue { Name = TranslateExtension.Translate("First Item") },
                new LookupValue { Name = TranslateExtension.Translate("Second Item") },
                new LookupValue { Name = TranslateExtension.Translate("Third Item") }
            },
            BindingMode.TwoWay, null, OnItemsChanged);

        /// <summary>
        /// Two-way, so an item chosen by a tap flows back to a bound source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem",
            typeof(LookupValue), typeof(SegmentedSwitch), null, BindingMode.TwoWay, null, OnSelectedItemChanged);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create("BorderColor", typeof(Color), typeof(SegmentedSwitch), Color.LightGray, BindingMode.TwoWay);

        public static readonly BindableProperty SelectionColorProperty = BindableProperty.Create("SelectionColor",
            typeof(Color), typeof(SegmentedSwitch), Color.RoyalBlue, BindingMode.TwoWay, null, OnSelectionColorChanged);

        public static readonly BindableProperty UnselectedTextColorProperty =
            BindableProperty.Create("UnselectedTextColor", typeof(Color), typeof(SegmentedSwitch), Color.Gray, BindingMode.TwoWay);

        public static readonly BindableProperty SelectionFrameMarginProperty =
            BindableProperty.Create("SelectionFrameMargin", typeof(double), typeof(SegmentedSwitch), 0.0, BindingMode.TwoWay);

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create("FontFamily", typeof(string), typeof(SegmentedSwitch), null, BindingMode.TwoWay);

        /// <summary>
        /// The last argument is a default-value creator, so the default comes from
        /// SizeExtension.GetValue(14.0) rather than the literal 14.0.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(double), typeof(SegmentedSwitch), 14.0, BindingMode.TwoWay, null,
                null, null, null, bindable => SizeExtension.GetValue(14.0));

        /// <summary>
        /// Public variant of MoveToItem that matches the argument itself; a value not found in
        /// Items leaves the selection unchanged.
        /// </summary>
        public async Task MoveToItem2(LookupValue value)
        {
            if (value == null)
                return;
            // Matches on Name or Id, so an entry with the same Name but a different Id still
            // counts as a match.
            var firstItem = Items.FirstOrDefault(x => x.Name == value.Name || x.Id == value.Id);
            if (firstItem == null)
                return;
            var index = Items.IndexOf(firstItem);
            var label = Labels[index];
            await MoveToLabel2(label);
        }

        private async Task MoveToLabel2(Label label)
        {
            var colIndex = Grid.GetColumn(label);
            // Assigning SelectedItem runs SelectedItemChanged, which may animate through
            // MoveToItem before this method continues. Unlike MoveToLabel, there is no early
            // return when the column is already selected.
            SelectedItem = Items[colIndex];
            // Offset is the column's left edge. For example, Width 300 with 3 items puts column 2
            // at 2 * 100 = 200, or -200 when FlowDirectionSign is -1. A Width of -1, before
            // layout, is replaced by 371.
            var x = AppSettings.FlowDirectionSign * colIndex *
                    ((Width == -1 ? 371 : Width)
                    / Items.Count);
            await SelectionFrame.TranslateTo(x, 0, 250);

            // Pins the final offset once the 250 ms animation completes.
            SelectionFrame.TranslationX = x;
            if (PreviousLabelIndex > -1)
                SetLabelUnselected(Labels[PreviousLabelIndex]);
            SetLabelSelected(label);
            PreviousLabelIndex = colIndex;
        }

        /// <summary>
        /// Sets size and alignment, uses the NormalFont resource as the font, and draws once with
        /// the current items. It then subscribes to size and property changes; any exception is
        /// written to the console and rethrown.
        /// </summary>
        public SegmentedSwitch()
        {
            try
            {
                HeightRequest = SizeExtension.GetValue(46.0);
                VerticalOptions = LayoutOptions.Start;
                HorizontalOptions = LayoutOptions.Center;
                var fontFamily = Application.Current.Resources["NormalFont"] as OnPlatform<string>;
                // OnPlatform<string> converts implicitly to the string for the running platform.
                FontFamily = fontFamily;
                DrawControl();
                SizeChanged += DrawOnWidthChanged;
                PropertyChanged += SegmentedSwitch_PropertyChanged;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            
        }

        public event Action<LookupValue> ItemSelected;

        /// <summary>
        /// Disabling replaces the selection color with LightGray; enabling restores
        /// _latestActiveColor.
        /// </summary>
        private void SegmentedSwitch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == IsEnabledProperty.PropertyName)
                SelectionColor = IsEnabled ? _latestActiveColor : Color.LightGray;
        }

        /// <summary>
        /// Redraws on size changes unless WidthRequest equals the width stored after the previous
        /// redraw.
        /// </summary>
        private void DrawOnWidthChanged(object o, EventArgs e)
        {
            if (WidthRequest == _lastWidth)
                return;
            DrawControl();
            _lastWidth = Width;
        }

        /// <summary>
        /// Adds children in draw order, so the label grid added last sits above both frames and
        /// receives the taps. Because this is async void, callers resume at its first await, before
        /// the selection animation has finished.
        /// </summary>
        private async void DrawControl()
        {
            Children.Clear();
            // Freshly built labels are all unselected, so the old index must not be used to
            // recolor one.
            PreviousLabelIndex = -1;
            if (Items == null)
                return;
            // With an empty list the background frame is skipped, but the selection frame and an
            // empty grid are still added.
            if (Items.Any())
                AddMainFrame();
            AddSelectionFrame();
            AddItemsGrid();

            await MoveToItem(SelectedItem);
        }

        /// <summary>
        /// The selected label's text turns white. A label whose text equals the literal below
        /// paints the selection frame UiHelper.Red, and every other label paints it UiHelper.Green,
        /// replacing any SelectionColor background.
        /// </summary>
        private void SetLabelSelected(Label label)
        {
            label.TextColor = Color.White;

            if (label.Text == "لا")
            {
                SelectionFrame.BackgroundColor = UiHelper.Red;
                return;
            }

            SelectionFrame.BackgroundColor = UiHelper.Green;
        }

        /// <summary>
        /// Reverts the text to UnselectedTextColor and clears any font attributes.
        /// </summary>
        private void SetLabelUnselected(Label label)
        {
            label.TextColor = UnselectedTextColor;
            label.FontAttributes = FontAttributes.None;
        }

        private void AddItemsGrid()
        {
            // Columns use the default star width, so each label gets an equal share of the width.
            // This matches the selection frame's width of Width / Items.Count.
            Labels = new Label[Items.Count];
            var itemsFrame = new Frame {BackgroundColor = Color.Transparent, Padding = 0};
            var itemsGrid = new Grid();
            for (var i = 0; i < Items.Count; i++)
            {
                itemsGrid.ColumnDefinitions.Add(new ColumnDefinition());
                AddLabel(i, itemsGrid);
            }

            itemsFrame.Content = itemsGrid;

            // Fills the whole control.
            Children.Add(itemsFrame, null, null, Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));
        }

        private void AddLabel(int index, Grid itemsGrid)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Items[index].Name,
                FontSize = FontSize,
                TextColor = UnselectedTextColor,
                FontFamily = FontFamily
            };
            // The column doubles as the item index that MoveToLabel reads back with
            // Grid.GetColumn.
            Grid.SetColumn(label, index);
            itemsGrid.Children.Add(label);
            Labels[index] = label;
            SetLabelMoveAction(label);
        }

        private void SetLabelMoveAction(Label label)
        {
            var labelTapRecognizer = new TapGestureRecognizer();
            // The handler captures this label, so each tap moves to its own column.
            labelTapRecognizer.Tapped += async (o, e) => { await MoveToLabel(label); };
            label.GestureRecognizers.Add(labelTapRecognizer);
        }

        /// <summary>
        /// Assigns SelectedItem before the early return, so tapping the highlighted label still
        /// writes the property. The frame is animated only when the column differs from
        /// PreviousLabelIndex.
        /// </summary>
        private async Task MoveToLabel(Label label)
        {
            try
            {
                var colIndex = Grid.GetColumn(label);
                SelectedItem = Items[colIndex];
                if (PreviousLabelIndex == colIndex || label == null)
                    return;

                // Same offset rule as MoveToLabel2, but using Width as it stands, with no fallback
                // for an unmeasured control.
                var x = AppSettings.FlowDirectionSign * colIndex * (Width / Items.Count);
                await SelectionFrame.TranslateTo(x, 0, 250);

                SelectionFrame.TranslationX = x;
                if (PreviousLabelIndex > -1)
                    SetLabelUnselected(Labels[PreviousLabelIndex]);
                SetLabelSelected(label);
                PreviousLabelIndex = colIndex;
            }
            catch (Exception)
            {
                
            }
           
        }

        /// <summary>
        /// Starts transparent, and SetLabelSelected colors it later. Its corner radius subtracts
        /// SelectionFrameMargin from CornerRadius, e.g. 23 - 3 = 20, so the frame inset by the
        /// margin uses a smaller radius.
        /// </summary>
        private void AddSelectionFrame()
        {
            SelectionFrame = new Frame
            {
                BorderColor = BorderColor,
                CornerRadius = SizeFloatExtension.GetValue(CornerRadius - SelectionFrameMargin),
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Margin = SelectionFrameMargin
            };

            // One segment wide and full height; its horizontal position comes only from
            // TranslationX.
            Children.Add(
                SelectionFrame,
                null, null,
                Constraint.RelativeToParent(p => p.Width / Items.Count),
                Constraint.RelativeToParent(p => p.Height));
        }

        private void AddMainFrame()
        {
            MainFrame = new Frame
            {
                BorderColor = BorderColor,
                CornerRadius = SizeFloatExtension.GetValue(CornerRadius),
                HasShadow = false,
                BackgroundColor = Color.White
            };

            Children.Add(
                MainFrame,
                null, null,
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            // Raises ItemSelected again for an item that is already selected when the control is
            // redrawn with a non-empty list.
            try
            {
                if (SelectedItem != null)
                    OnItemSelected(SelectedItem);
            }
            catch (Exception)
            {
                
            }
            
        }

        /// <summary>
        /// Subclasses can override this to intercept every ItemSelected raise.
        /// </summary>
        protected virtual void OnItemSelected(LookupValue obj)
        {
            ItemSelected?.Invoke(obj);
        }

        /// <summary>
        ///     Gets or sets Corner Radius
        /// </summary>
        public double CornerRadius
        {
            get => (double) GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        private static void OnCornerRadiusChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            if (!(bindable is SegmentedSwitch view)) return;
            view.CornerRadiusChanged((double) oldValue, (double) newValue);
        }

        /// <summary>
        /// Applies the new radius, scaled through the size helpers, to both existing frames.
        /// </summary>
        private void CornerRadiusChanged(double oldValue, double newValue)
        {
            SelectionFrame.CornerRadius = (float) SizeExtension.GetValue(newValue);
            MainFrame.CornerRadius = SizeFloatExtension.GetValue(newValue);
        }

        /// <summary>
        ///     Gets or sets Items
        /// </summary>
        public List<LookupValue> Items
        {
            get => (List<LookupValue>) GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        private static void OnItemsChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            if (!(bindable is SegmentedSwitch view)) return;
            view.ItemsChanged((List<LookupValue>) oldValue, (List<LookupValue>) newValue);
        }

        /// <summary>
        /// Redraws first so that Labels matches the new list. It then selects the first item
        /// flagged IsSelected, or null when no item is flagged or Items is null.
        /// </summary>
        private void ItemsChanged(List<LookupValue> oldValue, List<LookupValue> newValue)
        {
            DrawControl();
            SelectedItem = Items?.FirstOrDefault(x => x.IsSelected);
        }

        /// <summary>
        ///     Gets or sets SelectedItem
        /// </summary>
        public LookupValue SelectedItem
        {
            get => (LookupValue) GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        private static void OnSelectedItemChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            if (!(bindable is SegmentedSwitch view)) return;
            view.SelectedItemChanged((LookupValue) oldValue, (LookupValue) newValue);
        }

        /// <summary>
        /// A null new value, or one whose Id is not in Items, falls back to the first item when a
        /// previous value existed; that assignment re-enters this handler. A new value with no
        /// previous value, or with a different Id, moves the selection and raises ItemSelected.
        /// Anything else does nothing, such as a new instance with the same Id.
        /// </summary>
        private async void SelectedItemChanged(LookupValue oldValue, LookupValue newValue)
        {
            if ((newValue == null || Items?.FirstOrDefault(x => x.Id == newValue.Id) is null) && oldValue != null)
                SelectedItem = Items?.FirstOrDefault();
            else if (newValue != null
                && (oldValue == null || oldValue != null && newValue != null && oldValue.Id != newValue.Id))
            {
                await MoveToItem(newValue);
                OnItemSelected(newValue);
            }
        }

        /// <summary>
        /// Looks up the current SelectedItem by Name or Id, and value only serves as the null
        /// guard. An item not found in Items leaves the selection where it is.
        /// </summary>
        private async Task MoveToItem(LookupValue value)
        {
            if (value == null)
                return;

            var firstItem = Items.FirstOrDefault(x => x.Name == SelectedItem.Name || x.Id == SelectedItem.Id);
            if (firstItem == null)
                return;
            var index = Items.IndexOf(firstItem);
            var label = Labels[index];
            await MoveToLabel(label);
        }


        /// <summary>
        ///     Gets or sets BorderColor
        /// </summary>
        public Color BorderColor
        {
            get => (Color) GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>
        ///     Gets or sets SelectionColor
        /// </summary>
        public Color SelectionColor
        {
            get => (Color) GetValue(SelectionColorProperty);
            set => SetValue(SelectionColorProperty, value);
        }

        private static void OnSelectionColorChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            if (!(bindable is SegmentedSwitch view)) return;
            view.SelectionColorChanged((Color) oldValue, (Color) newValue);
        }

        /// <summary>
        /// LightGray is never stored as the active color, so disabling and then enabling returns to
        /// the earlier color. The frame may not exist yet when this runs during construction.
        /// </summary>
        private void SelectionColorChanged(Color oldValue, Color newValue)
        {
            if (newValue != Color.LightGray)
                _latestActiveColor = newValue;
            if (SelectionFrame != null)
                SelectionFrame.BackgroundColor = newValue;
        }

        /// <summary>
        ///     Gets or sets UnselectedTextColor
        /// </summary>
        public Color UnselectedTextColor
        {
            get => (Color) GetValue(UnselectedTextColorProperty);
            set => SetValue(UnselectedTextColorProperty, value);
        }

        /// <summary>
        ///     Gets or sets SelectionFrameMargin
        /// </summary>
        public double SelectionFrameMargin
        {
            get => (double) GetValue(SelectionFrameMarginProperty);
            set => SetValue(SelectionFrameMarginProperty, value);
        }

        /// <summary>
        ///     Gets or sets FontFamily
        /// </summary>
        public string FontFamily
        {
            get => (string) GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        /// <summary>
        ///     Gets or sets FontSize
        /// </summary>
        public double FontSize
        {
            get => (double) GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
    }
}
