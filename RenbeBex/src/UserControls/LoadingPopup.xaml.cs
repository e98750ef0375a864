/*
 * Shows at most one modal loading popup at a time, with an optional message. A static flag shared
 * by all instances tracks whether one is up: the constructors and OnAppearing set it, and
 * OnDisappearing clears it. Show pushes a new popup only while the flag is clear. Hide pops only
 * when the flag is set and the topmost popup is a LoadingPopup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public LoadingPopup() {
            this.InitializeComponent();
            // The flag is set at construction, before the push, so a second Show call made before
            // this popup appears is skipped.
            IsLoadingVisible = true;
            LblMsg.IsVisible = false;
        }
        
        public LoadingPopup(string message) {
            this.InitializeComponent();
            IsLoadingVisible = true;
            LblMsg.Text = message;
            LblMsg.IsVisible = true;
        }
        
        public static bool IsLoadingVisible { get; private set; }
        
        public static async System.Threading.Tasks.Task Show(string message)
        {
            if (!IsLoadingVisible)
            {
                // A null or empty message uses the parameterless constructor, which hides the
                // label.
                if (!string.IsNullOrEmpty(message))
                    await RenbeBex.Services.SharedStatuses.NavigationService.PushPopupAsync(new LoadingPopup(message));
                else
                    await RenbeBex.Services.SharedStatuses.NavigationService.PushPopupAsync(new LoadingPopup());
            }
        }
        
        public static async System.Threading.Tasks.Task Hide()
        {
            try
            {
                if (IsLoadingVisible)
                {
                    var popupsCount = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count;

                    // Skips the pop when another popup sits on top, so that popup is not closed
                    // instead of the loader.
                    if (popupsCount > 0 && Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack[popupsCount - 1] is LoadingPopup)
                        await RenbeBex.Services.SharedStatuses.NavigationService.PopPopupAsync();
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                // The flag is cleared after a failure so that later Show calls are not blocked.
                IsLoadingVisible = false;
            }
        }
        
        protected override void OnAppearing()
        {
            IsLoadingVisible = true;
            base.OnAppearing();
        }
        
        protected override void OnDisappearing()
        {
            IsLoadingVisible = false;
            base.OnDisappearing();
        }
    }
}
