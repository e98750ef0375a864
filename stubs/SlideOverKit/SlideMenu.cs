// Stand-in for SlideOverKit: a page that holds a slide-out menu view, and the menu view with its placement values.
using Xamarin.Forms;

namespace SlideOverKit
{
    public enum MenuOrientation { LeftToRight, RightToLeft, TopToBottom, BottomToTop }

    public class MenuContainerPage : ContentPage
    {
        public SlideMenuView SlideMenu { get; set; }
    }

    public class SlideMenuView : ContentView
    {
        public bool IsFullScreen { get; set; }
        public Color BackgroundViewColor { get; set; }
        public MenuOrientation MenuOrientations { get; set; }
        public double DraggerButtonHeight { get; set; }
        public double DraggerButtonWidth { get; set; }
        public double LeftMargin { get; set; }
        public double TopMargin { get; set; }
    }
}
