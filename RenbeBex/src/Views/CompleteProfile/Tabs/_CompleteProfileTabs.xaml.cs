/*
 * Hosts a two-tab profile screen that swaps views inside ContentArea and keeps its own back stack
 * of view types. Once the view is built, a main-thread callback loads the user, wires the tab
 * headers, publishes this instance through SharedStatuses and checks whether the user agreement
 * still needs approval. A tab tap resets the stack to the chosen tab, NavigateToView pushes
 * further views on top, and GoBackCommand walks back down the stack before it pops the hosting
 * page.
 */
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.CompleteProfile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CompleteProfileTabs : ContentView
    {
        private readonly UnifiedRegisterationClient unifiedRegisterationClient = new UnifiedRegisterationClient();
        private AnnounceDegreeSectionsVisibilitySettingsDTO degreeVisiblity;
        /// <summary>
        /// Holds view types rather than instances, so going back builds a fresh view of the earlier
        /// type. The bottom entry is the current tab's root.
        /// </summary>
        private readonly Stack<Type> _navigationStack = new Stack<Type>();
        private int _selectedIndex;
        private User _userDataVm;

        public _CompleteProfileTabs()
        {
            InitializeComponent();
            // Until this callback runs, the tab headers have no command and SharedStatuses has no
            // container.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await LoadUserData();
                }
                catch (Exception)
                {
                    // Tabs are still set up when the user data cannot be loaded.
                }
                SetTabCommands();
                // Other handlers, such as the notification tap, reach this instance through this
                // shared reference.
                SharedStatuses.CompleteProfileTabsContainer = this;
                GetCheckUserApproveAgreement();
            });
        }

        public User UserDataVm
        {
            get => _userDataVm;
            set
            {
                // Assigning the same value again, for example after a repeated load, raises no
                // PropertyChanged.
                if (value == _userDataVm)
                    return;
                _userDataVm = value;
                OnPropertyChanged(nameof(UserDataVm));
            }
        }

        private Command ShowTabCommand
        {
            get
            {
                // A new Command is built on every read. The parameter must be an (int, Type) tuple
                // whose int is both the child position in TabsButtonGrid and the column of the
                // indicator.
                return new Command(async (parameter) =>
                {
                    var(index, t) = ((int, Type))parameter;
                    var currentlySelectedTabIcon = TabsButtonGrid.Children[_selectedIndex] as ToggleImageButton;
                    var newSelectedTabIcon = TabsButtonGrid.Children[index] as ToggleImageButton;
                    if (currentlySelectedTabIcon != null)
                    {
                        // With tab 0 selected and tab 1 tapped, the old icon is unchecked. The
                        // shown _MyProfileTab differs from _DashboardTab, so a new dashboard view
                        // replaces the content and the stack is reset to it. Tapping the tab that
                        // is already shown keeps its icon checked and loads nothing.
                        currentlySelectedTabIcon.IsChecked = index == _selectedIndex;
                        if (ContentArea.Children[0].GetType() != t && newSelectedTabIcon != null)
                        {
                            newSelectedTabIcon.IsChecked = true;
                            var newView = (View) Activator.CreateInstance(t);
                            await NavigateToView(newView, index, _selectedIndex, true);
                        }
                    }

                    _selectedIndex = index;
                    Grid.SetColumn(SelectedHeaderIndicator, index);
                });
            }
        }

        public int StackUiViewsCount => _navigationStack.Count;
        public Command GoBackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // When only the tab root is left, back leaves this page if the app's
                    // navigation has a page below it. Otherwise the top entry is dropped and the
                    // entry beneath it is rebuilt. With one entry and a single app page, nothing
                    // happens.
                    if (_navigationStack.Count == 1 && SharedStatuses.NavigationService.NavigationStack.Count > 1)
                        await SharedStatuses.NavigationService.PopAsync();
                    else if (_navigationStack.Count > 1)
                    {
                        _navigationStack.Pop();
                        View view = (View) Activator.CreateInstance(_navigationStack.Peek());
                        await UiHelper.ChangeView(ContentArea, view);
                    }
                });
            }
        }
        #region Functions

        private void SetTabCommands()
        {
            ProfileTabHeader.TapCommand = ShowTabCommand;
            DashboardTabHeader.TapCommand = ShowTabCommand;

            // Indices 0 and 1 must match the header positions in TabsButtonGrid and the
            // indicator's columns.
            ProfileTabHeader.CommandParameter = (0, typeof(_MyProfileTab));
            DashboardTabHeader.CommandParameter = (1, typeof(_DashboardTab));

            // The profile tab is the first content, and seeding the stack with it gives
            // GoBackCommand a root entry.
            ContentArea.Children.Add(new _MyProfileTab());
            _navigationStack.Push(typeof(_MyProfileTab));
        }

        public async Task NavigateToView(View view, int index = 0, int selectedIndex = 0, bool clearNavigationStack = false)
        {
            // Tab switches pass true, so the new tab becomes the only entry. Other callers keep
            // the stack and can return with GoBackCommand.
            if (clearNavigationStack)
                _navigationStack.Clear();
            _navigationStack.Push(view.GetType());
            await UiHelper.ChangeView(ContentArea, view, index, selectedIndex);
        }

        private async Task GetCheckUserApproveAgreement()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await CheckUserApproveAgreement();
                // The 0 only gives the delegate a result; nothing here reads it.
                return 0;
            }, true);
        }

        private async Task CheckUserApproveAgreement()
        {
            var client = new CommonClient();
            var checkResponse = await
                client.CheckUserAgreementAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
            // The popup opens only when the call passes the listed result codes, the array is
            // non-empty and its first entry is not approved.
            if (await checkResponse.CheckApiResponse("OPP00|RES00|RES-1|RES02") && checkResponse.ResultObject != null && checkResponse.ResultObject.Length != 0 && !checkResponse.ResultObject[0].IsAgreementApproved)
                await SharedStatuses.NavigationService.PushPopupAsync(new UserAgreementApprovalPopup());
        }

        private async Task LoadUserData()
        {
            var client = new UsersClient();
            var response = await client.GetByUserIdAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
            // If the check fails, UserDataVm keeps its earlier value, which is null on the first
            // load.
            if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                UserDataVm = UserDataVm = response.ResultObject;
        }

        #endregion
        #region event handlers
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // Goes through the shared container rather than this instance, and does nothing if no
            // container is registered yet. The default arguments keep the stack, so back returns
            // to the tab.
            var container = SharedStatuses.CompleteProfileTabsContainer;
            if (container == null)
                return;
            await container.NavigateToView(new Notifications.Notifications());
        }

        #endregion
    }
}
