/*
 * Shows a list of items in a modal popup, lets the user pick one or cancel, and returns the choice
 * to an awaiting caller. The constructor builds the whole UI through Initialize, which sets the
 * animation, creates the list view and search entry, and wraps them in a framed layout. Picking a
 * row stores it in SelectedItem and closes the popup. GetSelectedItem pushes the page and
 * completes once it disappears, returning whatever SelectedItem then holds. Typing in the search
 * box swaps the list's items for whatever the supplied search function returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Common;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Collections.Generic;
using Xamarin.Forms;


namespace RenbeBex.UserControls
{
    /// <summary>
    /// Generic over the item type, so callers get a typed result back from GetSelectedItem without
    /// casting.
    /// </summary>
    public class SelectItemPopup<T> : PopupPage
    {
        /// <summary>
        /// Assigned after Initialize has run, which is harmless because the entry's handler only
        /// fires on later text changes.
        /// </summary>
        private readonly Func<string, IEnumerable<T>> _searchFunction;
        /// <summary>
        /// Stays null when the initial list is empty; the search handler and the layout both rely
        /// on this null to skip the list.
        /// </summary>
        private ListView _listView;

        public SelectItemPopup(string title, string cancelText, IEnumerable<T> list, string propToDisplay, Func<string, IEnumerable<T>> searchFunction, string messageToShow = null)
        {
            try
            {
                // Reuses an existing List<T> and copies anything else. A null list reaches ToList
                // and throws, which is logged and rethrown below.
                var list2 = list is List<T> ? list as List<T> : list.ToList();
                // The search box is shown only when a search function was given, so the hidden
                // entry never invokes a null function through user typing.
                Initialize(title, cancelText, list2, propToDisplay, searchFunction != null, messageToShow);
                _searchFunction = searchFunction;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        public T SelectedItem { get; set; }

        private void Initialize(string title, string cancelText, List<T> items, string propToDisplay, bool showSearchBox, string messageToShow)
        {
            FlowDirection = AppSettings.FlowDirection;

            SetAnimation();
            CreateListView(items, propToDisplay);
            // Uses the same test as CreateListView, so the layout picks _listView only when it was
            // actually created.
            var isAnyItem = items?.Any() == true;
            var searchEntry = CreateSearchEntry(showSearchBox);

            Content = new Frame
            {
                Margin = 10,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                CornerRadius = SizeFloatExtension.GetValue(15),
                Padding = ThicknessExtension.GetValue("20, 10"),
                Content = new StackLayout
                {
                    WidthRequest = SizePercentExtension.GetValue(WidthHeight.Width, .8),
                    Children =
                    {
                        new Label
                        {
                            Style = Application.Current.Resources["SectionHeaderStyle"] as Style,
                            Text = title
                        },

                        new Label
                        {
                            Text = messageToShow,
                            IsVisible = messageToShow!=null,
                            FontSize = SizeExtension.GetValue(12),
                            TextColor = Color.Gray
                        },

                        searchEntry,
                        isAnyItem
                            ? _listView as View
                            : new EmptyListLabel
                            {
                                Text = "There aren’t any items".Translate(),
                                Margin = 20,
                                IsVisible = true
                            },
                        new Button
                        {
                            Text= cancelText,
                            HeightRequest= SizeExtension.GetValue(46),
                            CornerRadius= SizeIntExtension.GetValue(23),
                            HorizontalOptions = LayoutOptions.End,
                            Padding= ThicknessExtension.GetValue("25, 0"),
                            Style = Application.Current.Resources["BlueBorderButtonStyle"] as Style,
                            Command =new Command(() =>
                        {
                            // Closes without touching SelectedItem, so an awaiting GetSelectedItem
                            // returns default(T) unless an item was picked earlier.
                            SharedStatuses.NavigationService.PopPopupAsync();
                        }),

                        }
                    }
                }
            };
        }

        private EnhancedEntry CreateSearchEntry(bool showSearchBox)
        {
            var searchEntry = new EnhancedEntry
            {
                HeightRequest = SizeExtension.GetValue(40),
                FlowDirection = AppSettings.FlowDirection,
                LeftIcon = "search",
                BorderWidth = 1,
                BorderColor = Color.Gray,
                FocusBorderColor = Color.FromHex("#39ab6f"),
                LeftPadding = SizeIntExtension.GetValue(10),
                RightPadding = SizeIntExtension.GetValue(10),
                CornerRadius = SizeExtension.GetValue(10),
                Placeholder = "Search".Translate(),
                IsVisible = showSearchBox

            };
            // The handler is attached even when the entry is hidden; it only matters once the user
            // can type.
            searchEntry.TextChanged += SearchEntry_TextChanged;
            return searchEntry;
        }


        /// <summary>
        /// Builds the list only for a non-empty list; otherwise nothing is created and no selection
        /// handler exists.
        /// </summary>
        void CreateListView(List<T> list, string propToDisplay)
        {
            if (list?.Any() == true)
            {
                _listView = new ListView
                {
                    HeightRequest = SizeExtension.GetValue(300),
                    SeparatorVisibility = SeparatorVisibility.None,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                    ItemsSource = list,
                    HasUnevenRows = true,
                    ItemTemplate = new DataTemplate(() =>
                    {
                        var label = new Label
                        {
                            VerticalOptions = LayoutOptions.Center,
                            TextColor = Color.DimGray,
                            FontSize = SizeExtension.GetValue(14),
                            Margin = ThicknessExtension.GetValue("2,10"),
                            LineBreakMode = LineBreakMode.WordWrap
                        };
                        // propToDisplay is a binding path on T, so a path such as "Name" shows
                        // each item's Name property as the row text.
                        label.SetBinding(Label.TextProperty, propToDisplay);
                        var grid = new Grid
                        {
                            Children =
                            {
                                label,
                                new BoxView
                                {
                                    HeightRequest= SizeExtension.GetValue(1),
                                    Color = Color.LightGray,
                                    VerticalOptions = LayoutOptions.End
                                }
                            }
                        };
                        // Each row is a grid that stacks the label over a one-unit light-gray line
                        // at the bottom, which stands in for the disabled separator.
                        return new ViewCell { View = grid };
                    })
                };

                _listView.ItemSelected += (o, e) =>
                {
                    // Stores the pick before popping, so the value is already set when the page's
                    // Disappearing handler reads it.
                    SelectedItem = (T)e.SelectedItem;
                    SharedStatuses.NavigationService.PopPopupAsync();
                };
            }
        }

        private void SetAnimation()
        {
            // Scales the popup in over 250 ms and out over 150 ms from the centre, animating the
            // background too.
            Animation = new ScaleAnimation()
            {
                DurationIn = 250,
                EasingIn = Easing.SinOut,

                DurationOut = 150,
                EasingOut = Easing.SinIn,

                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,

                ScaleIn = 1.2,
                ScaleOut = 0.8,

                HasBackgroundAnimation = true
            };
        }
        private void SearchEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // With an empty initial list the popup shows the empty label instead of a list, so
            // searching has nothing to update.
            if (_listView == null)
                return;
            // Each keystroke replaces the items with the function's result for the full text;
            // typing "ab" shows searchFunction("ab"), and clearing the text shows whatever the
            // function returns for an empty string.
            _listView.ItemsSource = _searchFunction.Invoke(e.NewTextValue);
        }
        public async Task<T> GetSelectedItem()
        {
            var completionSource = new TaskCompletionSource<T>();

            // The source is completed when the page leaves the screen, which covers both picking
            // an item and pressing cancel.
            Disappearing += (o, e) =>
            {
                completionSource.SetResult(SelectedItem);
            };

            // Awaiting the push only waits for the popup to open; the next line waits for it to
            // close.
            await SharedStatuses.NavigationService.PushPopupAsync(this);
            return await completionSource.Task;
        }
    }
}
