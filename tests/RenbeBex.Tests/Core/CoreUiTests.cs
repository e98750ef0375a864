// Core UI: the texts the pages translate, and the shared controls as the host shows and taps them.
using System.Collections.ObjectModel;
using Host;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Core
{
    public class CoreUiTests
    {
        [Fact]
        public void TranslateReadsTheAppTextsAndFallsBackToTheKey()
        {
            Assert.Equal("View your file", Localization.AppResources.Viewyourfile);
            // The leading line break is part of the text and comes back unchanged.
            Assert.Equal("\r\n you must choose the user type.", "\r\n you must choose the user type.".Translate());
            // A key with no translation falls back to the key itself.
            Assert.Equal("no such key", TranslateExtension.Translate("no such key"));
        }

        [Fact]
        public void OnlyAClickableCardRunsItsCommandWhenTapped()
        {
            object opened = null;
            var open = new Command(p => opened = p);
            var screen = Screen.Show(() => new ContentPage
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        new MaterialCard { IsClickable = true, ClickCommand = open, ClickCommandParameter = "first", Content = new Label { Text = "First card" } },
                        new MaterialCard { ClickCommand = open, ClickCommandParameter = "second", Content = new Label { Text = "Second card" } },
                    }
                }
            });

            screen.Tap("First card");
            Assert.Equal("first", opened);
            // The second card has no IsClickable, so the tap fails instead of running the command,
            // and opened stays "first".
            Assert.ThrowsAny<System.Exception>(() => screen.Tap("Second card"));
        }

        [Fact]
        public void EmptyListLabelShowsWhileTheListIsEmpty()
        {
            Platform.Init();
            var items = new ObservableCollection<string>();
            var list = new ListView { ItemsSource = items };
            // ViewToHide and ItemsSource are both set, so the label swaps visibility with the list
            // while the collection is empty.
            var label = new EmptyListLabel { Text = "There is no data", ViewToHide = list, ItemsSource = items };
            Assert.True(label.IsVisible);
            Assert.False(list.IsVisible);

            // The swap follows collection changes after construction, not only the starting count.
            items.Add("a");
            Assert.False(label.IsVisible);
            Assert.True(list.IsVisible);
        }
    }
}
