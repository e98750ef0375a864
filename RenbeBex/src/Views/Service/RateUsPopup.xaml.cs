/*
 * Shows a rating prompt with five tappable stars and buttons that either open a store page, switch
 * to a feedback panel or dismiss the prompt. A star tap stores the chosen rate in selectedRate,
 * recolors the star row and brings in the send button. ButtonTapped then branches on the tapped
 * button's CommandParameter and reads selectedRate to choose between the store and the feedback
 * panel. The paths that finish the prompt set AppSettings.RatedTheApp and then call ClosePage,
 * which pops the top popup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Common;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateUsPopup : PopupPage
    {
        /// <summary>
        /// Star count from the last tap; it stays 0 until a star is tapped, so "YesEnjoying" with
        /// no tap flips to the feedback panel.
        /// </summary>
        private int selectedRate;
        /// <summary>
        /// Duration in milliseconds shared by the send button and flip animations.
        /// </summary>
        private uint animationSpeed = 300;

        public RateUsPopup()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        private void ButtonTapped(object sender, EventArgs args)
        {
            try
            {
                Button button = sender as Button;
                // The button's CommandParameter picks the branch; a value that matches no case
                // does nothing.
                switch (button.CommandParameter.ToString())
                {
                    case "NotEnjoying":
                        FrameEnjoying.IsVisible = false;
                        FrameFeedback.IsVisible = true;
                        FrameFeedback.FadeTo(1, 500);
                        break;

                    case "YesEnjoying":
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Only a rate of 4 or 5 marks the app rated, closes the popup and then
                            // opens the store; a 3, for example, takes the else branch.
                            if (selectedRate >= 4)
                            {
                                AppSettings.RatedTheApp = true;
                                await ClosePage();
                                // iOS gets one store URI and every other platform the other.
                                await Launcher.OpenAsync(new Uri(Device.RuntimePlatform == "iOS" ? "https://apps.apple.com/us/app/evvalix/id1480216834?ls=1" : "https://play.google.com/store/apps/details?id=com.interactive.RenbeBex1", UriKind.Absolute));
                            }
                            else
                            {
                                // Lower rates turn the enjoying panel away and bring the feedback
                                // panel in its place.
                                await Flip(FrameEnjoying, FrameFeedback);
                            }
                        });
                        break;

                    case "NotRating":
                        // The flag is set on a worker thread, while the close is posted back to
                        // the main thread because popup navigation is UI work.
                        Task.Run(() =>
                        {
                            AppSettings.RatedTheApp = true;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await ClosePage();
                            });
                        });
                        break;

                    case "YesRating":
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            AppSettings.RatedTheApp = true;
                            await ClosePage();
                            await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=splansh_social.app", UriKind.Absolute));
                        });
                        break;

                    case "NotFeedback":
                        break;

                    case "YesFeedback":
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        public async Task ClosePage()
        {
            try
            {
                // Pops only when at least one popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch
            {
            }
        }

        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Each fade is awaited, so the five stars appear one after another, 250 ms apiece,
                // about 1.25 s in all, before the send button moves.
                await Img1.FadeTo(1, 250);
                await Img2.FadeTo(1, 250);
                await Img3.FadeTo(1, 250);
                await Img4.FadeTo(1, 250);
                await Img5.FadeTo(1, 250);

                // Swinging to -90, then 90, then back to 0 gives a wobble of 300, 300 and 500 ms.
                await BtnSend.RotateYTo(-90, animationSpeed, Easing.SpringIn);
                await BtnSend.RotateYTo(90, animationSpeed, Easing.SpringOut);
                await BtnSend.RotateYTo(0, 500, Easing.SpringIn);
            });
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The tapped star's Parameter carries its number as text.
                int rate = int.Parse((e as TappedEventArgs).Parameter.ToString());
                for (int i = 0; i < 5; i++)
                {
                    // Child i (0-based) gets star2.png when rate >= i + 1; for rate 3 the first
                    // three children get star2.png and the last two star1.png.
                    if (rate < i + 1)
                    {
                        (ListRate.Children[i] as Image
                                 ).Source = "star1.png";
                    }
                    else
                    {
                        (ListRate.Children[i] as Image).Source = "star2.png";
                    }
                }

                selectedRate = rate;

                // Not awaited, so the slide back to its layout position and the fade-in run at the
                // same time.
                BtnSend.TranslateTo(0, 0, animationSpeed, Easing.Linear);
                BtnSend.FadeTo(1, animationSpeed, Easing.CubicInOut);
            });
        }

        private async Task Flip(VisualElement from, VisualElement to)
        {
            // Turning `from` to -90 leaves it edge-on; `to` starts at 90, also edge-on, so the
            // swap is hidden before `to` turns to 0, giving a card flip.
            await from.RotateYTo(-90, animationSpeed, Easing.SpringIn);
            to.RotationY = 90;
            to.IsVisible = true;
            from.IsVisible = false;
            await to.RotateYTo(0, animationSpeed, Easing.SpringOut);
        }

        private void YesFeedback_Tapped(object sender, EventArgs e)
        {
            // Unlike CancelFeedback_Tapped, the flag is set on the calling thread before the close
            // is queued.
            AppSettings.RatedTheApp = true;
            Task.Run(async () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ClosePage();
                });
            });
        }

        private void CancelFeedback_Tapped(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                AppSettings.RatedTheApp = true;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ClosePage();
                });
            });
        }
    }
}
