/*
 * Renders a list of items as tappable rows, each with a check box, a label and sometimes an info
 * button, and keeps a boolean flag on each item in step with taps. The property-name bindables
 * IsCheckedProp, DisplayProp and InfoProp are turned into getter and setter delegates by
 * GetterSetterHelper. Assigning Items rebuilds every row through AddSelectionItems, which picks
 * SelectedTemplate or UnselectedTemplate from each item's flag. A tap on a row runs
 * ChangeSelection with the row index, which restyles rows in place rather than rebuilding them
 * and, in single-select mode, clears the previously selected item. IsCheckedProp has to be set
 * before Items holds a list, because building the rows reads every item's flag through
 * _getIsChecked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public class SelectionGroup<T> : StackLayout
    {
        /// <summary>
        /// Only assigning a different list rebuilds the rows. Adding or removing entries in the
        /// same list instance raises no property change, so those changes stay hidden until a new
        /// list is assigned.
        /// </summary>
        public List<T> Items
        {
            get => (List<T>) GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(
                propertyName: nameof(Items),
                returnType: typeof(List<T>),
                declaringType: typeof(SelectionGroup<T>),
                defaultValue: null,
                propertyChanged: OnItemsChanged);

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SelectionGroup<T>)?.ItemsChanged((List<T>) oldValue, (List<T>) newValue);
        }


        /// <summary>
        /// Both arguments are ignored; the rows are rebuilt from the current Items value.
        /// </summary>
        private void ItemsChanged(List<T> oldValue, List<T> newValue)
        {
            AddSelectionItems();
        }


        /// <summary>
        /// Name given to GetterSetterHelper to build the bool getter and setter used for each
        /// item's checked flag.
        /// </summary>
        public string IsCheckedProp
        {
            get => (string) GetValue(IsCheckedPropProperty);
            set => SetValue(IsCheckedPropProperty, value);
        }

        public static readonly BindableProperty IsCheckedPropProperty =
            BindableProperty.Create(
                propertyName: nameof(IsCheckedProp),
                returnType: typeof(string),
                declaringType: typeof(SelectionGroup<T>),
                defaultValue: null,
                propertyChanged: OnIsCheckedPropChanged);

        private static void OnIsCheckedPropChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SelectionGroup<T>)?.IsCheckedPropChanged((string) oldValue, (string) newValue);
        }

        private void IsCheckedPropChanged(string oldValue, string newValue)
        {
            // Both delegates are replaced together. Existing rows are not rebuilt, so a change
            // after Items is set only affects later taps and rebuilds.
            _getIsChecked = GetterSetterHelper.GetPropGetter<T, bool>(newValue);
            _setIsChecked = GetterSetterHelper.GetPropSetter<T, bool>(newValue);
        }


        /// <summary>
        /// The default "Title" raises no propertyChanged, so for the default the getter is built
        /// lazily in AddSelectionItems instead of in DisplayPropChanged.
        /// </summary>
        public string DisplayProp
        {
            get => (string) GetValue(DisplayPropProperty);
            set => SetValue(DisplayPropProperty, value);
        }

        public static readonly BindableProperty DisplayPropProperty =
            BindableProperty.Create(
                propertyName: nameof(DisplayProp),
                returnType: typeof(string),
                declaringType: typeof(SelectionGroup<T>),
                defaultValue: "Title",
                propertyChanged: OnDisplayPropChanged);

        private static void OnDisplayPropChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SelectionGroup<T>)?.DisplayPropChanged((string) oldValue, (string) newValue);
        }

        private void DisplayPropChanged(string oldValue, string newValue)
        {
            // Rows already built keep their label text until they are restyled, because both
            // restyle methods re-read the text through this delegate.
            _getDisplayProp = GetterSetterHelper.GetPropGetter<T, string>(newValue);
        }


        /// <summary>
        /// Optional; while it is null no info buttons are built. It must be set before Items for
        /// buttons to appear, since only UnselectedTemplate reads it.
        /// </summary>
        public string InfoProp
        {
            get => (string) GetValue(InfoPropProperty);
            set => SetValue(InfoPropProperty, value);
        }

        public static readonly BindableProperty InfoPropProperty =
            BindableProperty.Create(
                propertyName: nameof(InfoProp),
                returnType: typeof(string),
                declaringType: typeof(SelectionGroup<T>),
                defaultValue: null,
                propertyChanged: OnInfoPropChanged);

        private static void OnInfoPropChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SelectionGroup<T>)?.InfoPropChanged((string) oldValue, (string) newValue);
        }

        private void InfoPropChanged(string oldValue, string newValue)
        {
            _getInfoProp = GetterSetterHelper.GetPropGetter<T, string>(newValue);
        }


        /// <summary>
        /// When true, checking a row first clears the row recorded in _lastSelected; when false,
        /// any number of items can be checked at once.
        /// </summary>
        public bool IsSingleSelect
        {
            get => (bool) GetValue(IsSingleSelectProperty);
            set => SetValue(IsSingleSelectProperty, value);
        }

        public static readonly BindableProperty IsSingleSelectProperty =
            BindableProperty.Create(
                propertyName: nameof(IsSingleSelect),
                returnType: typeof(bool),
                declaringType: typeof(SelectionGroup<T>),
                defaultValue: false);

        /// <summary>
        /// Executed on every tap with the tapped item, before that item's flag is flipped, so the
        /// handler reads the item's previous checked value.
        /// </summary>
        public Command OnSelectionChange
        {
            get => (Command) GetValue(OnSelectionChangeProperty);
            set => SetValue(OnSelectionChangeProperty, value);
        }

        public static readonly BindableProperty OnSelectionChangeProperty =
            BindableProperty.Create(
                propertyName: nameof(OnSelectionChange),
                returnType: typeof(Command),
                declaringType: typeof(SelectionGroup<T>),
                defaultValue: null);


        /// <summary>
        /// At construction Items still holds its null default, so this only clears Children and
        /// resets _lastSelected. Any exception is written to the console and rethrown unchanged.
        /// </summary>
        public SelectionGroup()
        {
            try
            {
                AddSelectionItems();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        private Func<T, string> _getDisplayProp;
        private Func<T, string> _getInfoProp;
        private Func<T, bool> _getIsChecked;
        private Action<T, bool> _setIsChecked;
        /// <summary>
        /// Index of the row last styled as selected, or -1 for none; single-select mode uses it to
        /// find the row to clear.
        /// </summary>
        private int _lastSelected = -1;


        /// <summary>
        /// Each read builds a new Command, so every row gets its own instance. Its parameter is the
        /// row index, which is also the position of that row's Grid in Children, because
        /// AddSelectionItems adds one Grid per item in list order.
        /// </summary>
        private Command ChangeSelection
        {
            get
            {
                return new Command((index) =>
                {
                    int vIndex = (int) index;
                    T item = Items[vIndex];
                    var IsChecked = _getIsChecked(item);
                    // Tapping a checked row unchecks it and leaves _lastSelected unchanged.
                    if (IsChecked)
                    {
                        ChangeToUnselectedStyle((Grid) Children[vIndex], item);
                    }
                    else
                    {
                        // Example: rows 0 to 2 with row 1 checked give _lastSelected 1. Tapping
                        // row 2 unstyles row 1 and sets its flag false, then styles row 2, and
                        // ChangeToSelectedStyle moves _lastSelected to 2.
                        if (IsSingleSelect && _lastSelected != -1)
                        {
                            T LastItem = Items[_lastSelected];
                            ChangeToUnselectedStyle((Grid) Children[_lastSelected], LastItem);
                            _setIsChecked(LastItem, false);
                        }

                        ChangeToSelectedStyle((Grid) Children[vIndex], item);
                    }

                    OnSelectionChange?.Execute(item);
                    // The flag flips after the restyling and after the callback, toggling the
                    // value read at the start of the tap.
                    _setIsChecked(item, !IsChecked);
                });
            }
        }

        private void AddSelectionItems()
        {
            // Clearing first drops the old rows and their tap commands. Resetting _lastSelected
            // lets SelectedTemplate record the checked row of the new list.
            Children.Clear();
            _lastSelected = -1;
            if (Items == null)
                return;
            // Built here only when DisplayPropChanged never ran, which happens while DisplayProp
            // keeps its default.
            if (_getDisplayProp == null)
                _getDisplayProp = GetterSetterHelper.GetPropGetter<T, string>(DisplayProp);
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];

                // Throws if _getIsChecked is still null, that is, when IsCheckedProp was not set
                // before Items.
                Children.Add(this._getIsChecked(item) ? SelectedTemplate(item, i) : UnselectedTemplate(item, i));
            }
        }

        /// <summary>
        /// Three columns hold the empty check box, the label in the star column taking the
        /// remaining width, and a slot for the info button.
        /// </summary>
        private Grid UnselectedTemplate(T item, int index)
        {
            var grid = new Grid()
            {
                Padding = new Thickness(5),
                MinimumHeightRequest = SizeExtension.GetValue(30),
                ColumnDefinitions = new ColumnDefinitionCollection()
                {
                    new ColumnDefinition() {Width = SizeExtension.GetGridLength(30)},
                    new ColumnDefinition() {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition() {Width = SizeExtension.GetGridLength(30)}
                }
            };
            var circle = new TimberLabel()
            {

                WidthRequest = SizeExtension.GetValue(30),
                HeightRequest = SizeExtension.GetValue(30),
                BorderWidth = SizeIntExtension.GetValue(2),
                BorderColour = Color.Gray,
                TextColor = Color.RoyalBlue,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = SizeExtension.GetValue(16),
                VerticalOptions = LayoutOptions.Center,
                Text = "",
                CornerRadius = SizeIntExtension.GetValue(5)
            };
            Grid.SetColumn(circle, 0);
            grid.Children.Add(circle);
            var label = new Label()
            {
                TextColor = Color.Gray,
                FontSize = SizeExtension.GetValue(14),
                VerticalOptions = LayoutOptions.Center,
                Text = _getDisplayProp(item)
            };
            Grid.SetColumn(label, 1);
            grid.Children.Add(label);
            grid.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = ChangeSelection,
                CommandParameter = index
            });
            // The info button is added only when the info text is not null, empty or whitespace.
            // That text is passed as the parameter to SharedCommands.ShowAlertCommand.
            if (_getInfoProp != null && !string.IsNullOrWhiteSpace(_getInfoProp(item)))
            {
                var svgButton = new SvgButton()
                {
                    WidthRequest = SizeExtension.GetValue(30),
                    HeightRequest = SizeExtension.GetValue(30),
                    VerticalOptions = LayoutOptions.Center,
                    SvgImageName = "info",
                    CommandParameter = _getInfoProp(item),
                    TappedCommand = SharedCommands.ShowAlertCommand
                };
                Grid.SetColumn(svgButton, 2);
                grid.Children.Add(svgButton);
            }

            return grid;
        }

        /// <summary>
        /// Building a checked row records its index, so after a rebuild _lastSelected holds the
        /// last checked item in list order. This layout has no info column, so rows that start
        /// checked never show an info button.
        /// </summary>
        private Grid SelectedTemplate(T item, int index)
        {
            _lastSelected = index;
            var grid = new Grid()
            {
                Padding = new Thickness(5),
                MinimumHeightRequest = SizeExtension.GetValue(30),
                ColumnDefinitions = new ColumnDefinitionCollection()
                {
                    new ColumnDefinition() {Width = SizeExtension.GetGridLength(30)},
                    new ColumnDefinition() {Width = new GridLength(0, GridUnitType.Auto)}
                }
            };
            var circle = new TimberLabel()
            {
                WidthRequest = SizeExtension.GetValue(30),
                HeightRequest = SizeExtension.GetValue(30),
                BorderWidth = SizeIntExtension.GetValue(2),
                BorderColour = Color.RoyalBlue,
                TextColor = Color.RoyalBlue,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = SizeExtension.GetValue(16),
                Text = "✓",
                CornerRadius = SizeIntExtension.GetValue(5),
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetColumn(circle, 0);
            grid.Children.Add(circle);
            var label = new Label()
            {
                TextColor = Color.RoyalBlue,
                FontSize = SizeExtension.GetValue(14),
                VerticalOptions = LayoutOptions.Center,
                Text = _getDisplayProp(item)
            };
            Grid.SetColumn(label, 1);
            grid.Children.Add(label);
            grid.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = this.ChangeSelection,
                CommandParameter = index
            });
            return grid;
        }


        /// <summary>
        /// Restyles an existing row in place. Children[0] and Children[1] are the check box and
        /// label because both templates add them in that order. Rows first built unselected keep
        /// their three columns and info button.
        /// </summary>
        private void ChangeToSelectedStyle(Grid itemStack, T item)
        {
            if (itemStack.Children[0] is TimberLabel circle)
            {
                circle.BorderColour = Color.RoyalBlue;
                circle.Text = "✓";
                circle.TextColor = Color.RoyalBlue;
                // IndexOf returns the first equal item, so with duplicates in Items this can
                // record an earlier row than the one tapped.
                _lastSelected = Items.IndexOf(item);
            }

            if (itemStack.Children[1] is Label label)
            {
                label.TextColor = Color.RoyalBlue;
                label.Text = _getDisplayProp(item);
            }
        }

        /// <summary>
        /// Changes neither _lastSelected nor the item's flag; callers set the flag themselves.
        /// </summary>
        private void ChangeToUnselectedStyle(Grid itemStack, T item)
        {
            if (itemStack.Children[0] is TimberLabel circle)
            {
                circle.Text = "";
                circle.BorderColour = Color.Gray;
            }

            if (itemStack.Children[1] is Label label)
            {
                label.TextColor = Color.Gray;
                label.Text = _getDisplayProp(item);
            }
        }
    }
}
