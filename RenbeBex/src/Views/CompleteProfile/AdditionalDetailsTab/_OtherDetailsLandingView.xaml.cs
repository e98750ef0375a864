/*
 * Builds the tappable menu of the additional-details tab and runs the chosen entry's action when
 * it is tapped. Each entry pairs a translated title and description and an embedded SVG icon with
 * an async action. Most actions move the shared complete-profile tabs container to a freshly
 * created view. The external-institutions entry first loads organization favorites into a view
 * model and then passes it to the view it opens.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.AdditionalDetailsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _OtherDetailsLandingView : ContentView
    {
        public _OtherDetailsLandingView()
        {
            // Must run before MenuList is used, because MenuList is created from the XAML here.
            InitializeComponent();

            // A plain List is assigned once, so the menu entries are fixed for the lifetime of
            // this view.
            MenuList.ItemsSource = new List<MenuItemModel>
            {
               new MenuItemModel
                {
                    Title = TranslateExtension.Translate("Orientation questionnaires"),
                    Description = TranslateExtension.Translate("Sub description"),
                    SvgImage = "resource://RenbeBex.Images.poll_icon_blue.svg",
                    Action = async () =>
                    {
                          // A new target view is created on every tap, so no state carries over
                          // between visits.
                          await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new Survey._Surveys());
                    }
                },
                new MenuItemModel
                {
                    Title = TranslateExtension.Translate("Add Language"),
                    Description = TranslateExtension.Translate("Sub description"),
                    SvgImage = "resource://RenbeBex.Images.language_icon_blue.svg",
                    Action = async () =>
                    {
                         await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(
                            new Languages._Languages());
                    }
                },
                new MenuItemModel
                {
                    Title = TranslateExtension.Translate("External Institutions"),
                    Description = TranslateExtension.Translate("Sub description"),
                    SvgImage = "resource://RenbeBex.Images.institution_icon_blue.svg",
                    Action =NavigateToThirdParty
                },
                new MenuItemModel
                {
                    Title = TranslateExtension.Translate("Details of personal data"),
                    Description = TranslateExtension.Translate("Sub description"),
                    SvgImage = "resource://RenbeBex.Images.details_icon_blue.svg",
                    Action = async () =>
                    {
                        await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _PersonalDetails());
                    }
                },
                   new MenuItemModel
                {
                    Title = TranslateExtension.Translate("Partnership data"),
                    Description = TranslateExtension.Translate("Sub description"),
                    SvgImage = "resource://RenbeBex.Images.edit_icon_blue.svg",
                    Action = async () =>
                    {
                        await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new UserSharakahParticipationsView());
                    }
                }
            };

        }

        /// <summary>
        /// Favorites are awaited before navigating, so the target view receives an already
        /// populated view model. If loading throws, no navigation happens.
        /// </summary>
        private async Task NavigateToThirdParty()
        {
            var vm = new OrganizationFavoriteVm();
            // The loaded favorites are wrapped in an ObservableCollection so that bindings see
            // later additions and removals.
            vm.OrganizationFavorites = new System.Collections.ObjectModel.ObservableCollection<ViewModels.CompleteProfile.OrganizationFavoriteVm>(await vm.LoadOrganizationFavorites());
            await SharedStatuses.CompleteProfileTabsContainer.
                NavigateToView(new _ShareWithThirdParties(vm));
        }
        private async void MenuList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The as-cast yields null for any item that is not a MenuItemModel, and the
            // null-conditional check below then skips it.
            var Menu = e.Item as MenuItemModel;
            // Entries without an Action do nothing when tapped.
            if (Menu?.Action != null)
                await Menu?.Action.Invoke();
        }

     
    }
}
