/*
 * Code-behind for a view that navigates elsewhere: a command builds a view from its type and shows
 * it in the shared profile tab container, and a click handler pushes a new education-entry page.
 */
using RenbeBex.Helpers;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.CompleteProfile.Logs;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lottie.Forms;

using Rg.Plugins.Popup.Contracts;

using Acr.UserDialogs;

using System;
using Plugin.InputKit.Shared.Controls;
using RenbeBex.Common;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FollowUpEducation : ContentView
    {
        public _FollowUpEducation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter builds a new command on every read. The type must be a View with a public
        /// parameterless constructor, or creating it or the cast throws.
        /// </summary>
        public IAsyncCommand<Type> OpenViewCommand => new AsyncCommand<Type>(async (viewType) =>
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView((View)Activator.CreateInstance(viewType));
        });

        private void AddEducation_OnClicked(object sender, EventArgs e)
        {
            AddEducationView addEducationView = new AddEducationView(true, new AddEducationVm());
            // The push is not awaited, so the handler returns before navigation completes.
            SharedStatuses.NavigationService.PushAsync(addEducationView);
        }
    }
}
