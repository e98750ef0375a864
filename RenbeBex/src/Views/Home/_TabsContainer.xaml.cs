/*
 * Hosts a tab bar and a content area that slides one tab view out and the next one in, and also
 * slides and shrinks the main page to reveal a background menu. Taps arrive through ItemTapped,
 * which drops a repeat of the current index, sends index 0 to the menu toggle and builds a new
 * view for each other index before handing it to ChangeCurrentTabTo. During a tab change the
 * outgoing view stays at ContentArea position 0 until the incoming view has finished animating,
 * and then it is removed. The constructor registers the instance in SharedStatuses.TabsContainer.
 */
using System;
using System.Threading.Tasks;
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.UserControls;
using RenbeBex.Views.Account.AcountTab;
using RenbeBex.Views.CompleteProfile.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TabsContainer : ContentView
    {
        private const int MenuTabIndex = 0;
        private const int CompleteProfileTabIndex = 1;
        private const int MyAccountTabIndex = 2;
        private const int ServicesTabIndex = 3;
        private const int HomeTabIndex = 4;

        public bool IsMenuShown;
        private readonly uint animationPeriod = 300;
        /// <summary>
        /// Starts at 3, the services index, so the first tap on that tab is ignored. Later tab
        /// indexes are compared with it to choose the slide direction.
        /// </summary>
        private int _previousTabIndex = 3;

        public _TabsContainer()
        {
            InitializeComponent();
            AbsoluteLayout.SetLayoutBounds(TabBar, new Rectangle(0, 1, 1, SizeExtension.GetValue(45)));
            // Placeholder child, so the first ChangeCurrentTabTo finds a view at Children[0] to
            // animate out and remove.
            ContentArea.Children.Add(new StackLayout());
            SharedStatuses.TabsContainer = this;
        }

        public Action<int, string> ItemTapped
        {
            get
            {
                return async (i, s) =>
                {
                    // _previousTabIndex is only set by ChangeCurrentTabTo, never to MenuTabIndex,
                    // so menu taps always get past this check.
                    if(i == _previousTabIndex)
                    {
                        return;
                    }
                    switch (i)
                    {
                        case MenuTabIndex:
                            ShowOrHideMenu();
                            break;
                        case CompleteProfileTabIndex:
                            await ChangeCurrentTabTo(new _CompleteProfileTabs(), CompleteProfileTabIndex);
                            break;
                        case ServicesTabIndex:
                            await ChangeCurrentTabTo(new ServicesListTab(), ServicesTabIndex);
                            break;
                        case MyAccountTabIndex:
                            await ChangeCurrentTabTo(new _MyAccountTab(true), MyAccountTabIndex);
                            break;
                        case HomeTabIndex:
                             await ChangeCurrentTabTo(new HomeTab(), HomeTabIndex);
                            break;
                    }
                };
            }
        }

        public async Task ChangeCurrentTabTo(View newPageContent, int tabIndex)
        {
            // The shared complete-profile container is kept only when moving to the
            // account-details or complete-profile view. Any other view clears it.
            if (newPageContent.GetType() != typeof(_AccountDetailsTab) && newPageContent.GetType() != typeof(_CompleteProfileTabs))
            {
                SharedStatuses.CompleteProfileTabsContainer = null;
            }
            TabBar.SetSelectTabItem(tabIndex);
            int transitionDirection = 1;
            double entryViewDirection = -1;
            // Example: going from tab 1 to tab 4, the new view starts at +ScreenWidth and the old
            // one leaves toward -ScreenWidth. A lower index reverses both directions.
            if (tabIndex > _previousTabIndex)
            {
                transitionDirection = -1;
                entryViewDirection = 1;
            }
            // This check comes after the tab bar selection has changed, so the bar still
            // highlights the tab. _previousTabIndex stays unchanged in this case.
            if (ContentArea.Children[0].GetType() == newPageContent.GetType())
            {
                return;
            }
            newPageContent.IsVisible = false;
            newPageContent.TranslationX = AppSettings.ScreenWidth * entryViewDirection;
            ContentArea.Children.Add(newPageContent);
            // Not awaited, so it runs at the same time as the incoming animation. Both take 300
            // ms, so the old view has left the screen before RemoveAt(0).
            ContentArea.Children[0].TranslateTo(AppSettings.ScreenWidth * transitionDirection, 0, 300);
            newPageContent.IsVisible = true;
            await newPageContent.TranslateTo(0, 0, 300);
            ContentArea.Children.RemoveAt(0);
            _previousTabIndex = tabIndex;
        }

        /// <summary>
        /// Moves the page back to its origin at full scale. The menu layers are hidden only after
        /// the animation, so they stay visible while the page slides back.
        /// </summary>
        public async void HideMenuAction()
        {
            if (!IsMenuShown)
            {
                return;
            }
            MainPage.CornerRadius = 0f;
            var taskTranslate = MainPage.TranslateTo(0, 0, animationPeriod, Easing.Linear);
            var taskScale =  MainPage.ScaleTo(1, animationPeriod, Easing.Linear);
            await Task.WhenAll(taskTranslate, taskScale);
            MenuInBackground.IsVisible = false;
            MenuController.IsVisible = false;
            IsMenuShown = false;
        }
        private void ShowOrHideMenu()
        {
            if(IsMenuShown)
            {
                HideMenuAction();
            }
            else
            {
                ShowMenuAction();
            }
        }
        private async void ShowMenuAction()
        {
            if(IsMenuShown)
            {
                return;
            }
            // The menu view is created on the first show and reused after that.
            if (MenuInBackground.Content == null)
            {
                MenuInBackground.Content = new _MainMenu();
            }
            MainPage.CornerRadius = SizeFloatExtension.GetValue(10);
            MenuInBackground.IsVisible = true;
            MenuController.IsVisible = true;
            // FlowDirectionSign sets which side the page moves to. The page is shifted by
            // ScreenWidth minus 100 and scaled to 0.85, so part of it stays visible beside the
            // menu.
            var taskTranslate = MainPage.TranslateTo(AppSettings.FlowDirectionSign * (AppSettings.ScreenWidth - 100), 0, animationPeriod, Easing.Linear);
            var taskScale = MainPage.ScaleTo(0.85, animationPeriod, Easing.Linear);
            await Task.WhenAll(taskTranslate, taskScale);
            IsMenuShown = true;
        }

        void ShowMenu(object sender, EventArgs e)
        {
            ShowMenuAction();
        }
         void HideMenu(object sender, EventArgs e)
        {
            HideMenuAction();
        }
        void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            HideMenuAction();
        }
        /// <summary>
        /// Lets the home content's menu button use the same toggle as tab index 0.
        /// </summary>
        void HomeContent_OnMenuClicked()
        {
            ShowOrHideMenu();
        }
    }
}
