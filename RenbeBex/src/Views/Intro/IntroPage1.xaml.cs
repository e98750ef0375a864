/*
 * Intro screen that plays an embedded video sized to the full screen and lets the user skip to
 * login, start registration or flip the layout direction. Playback starts each time the page
 * appears and pauses when it disappears. Appearing also sets the shared authentication header.
 * Every navigation goes through the shared navigation service.
 */
using System;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Registration;
using RenbeBex.Views.Service;
using Octane.Xamarin.Forms.VideoPlayer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SharedStatuses = RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Views.Intro
{
    public class ImageItem
    {
        public string Image { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

    }
    
    public partial class IntroPage1 : ContentPage
    {
        public IntroPage1()
        {
            try
            {
                InitializeComponent();
                
                // Scaled screen size keeps the video filling the page in device-independent units.
                videoPlayer.WidthRequest = Device.Info.ScaledScreenSize.Width;
                videoPlayer.HeightRequest = Device.Info.ScaledScreenSize.Height;
                
                
                videoPlayer.Source = VideoSource.FromResource("latest.mp4");
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // The exception is logged and then rethrown, so constructing the page still fails.
                throw;
            }
            
        }

        /// <summary>
        /// Each read of this property builds a new Command; the handler ignores its sender and
        /// arguments, so nulls are passed.
        /// </summary>
        public Command SkipCommand => new Command(() => { NavigateToLoginPage(null, null); });

        private async void NavigateToLoginPage(object sender, EventArgs e)
        {
            await SharedStatuses.NavigationService.PushAsync(new LoginPage());
        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            // The shared status records Registration as the selected service, while the pushed
            // ServicePage itself gets NoService.
            SharedStatuses.AddStatus(SharedStatuses.Keys.SelectedServiceKey, new ServiceSimpleInfo()
            {
                ServiceType = ServiceType.Registration
            });
            await SharedStatuses.NavigationService.PushAsync(new ServicePage(new RegistrationView(), ServiceType.NoService));
        }


        private void SegmentedSwitch_OnItemSelected(LookupValue obj)
        {
            
            // Toggles the direction: when it is right-to-left it becomes left-to-right, otherwise
            // right-to-left.
            AppSettings.FlowDirection = AppSettings.IsRightToLeft ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;
            
            // A fresh IntroPage1 replaces the current top page so the new direction is applied.
            UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new IntroPage1(), 1);
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();
            videoPlayer.Play();
            // The page does not wait for this call, because the method is async void.
            await SharedStatuses.SetAuthenticationHeader();
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // OnAppearing resumes playback when the page shows again.
            videoPlayer.Pause();
        }
        
        
    }
}
