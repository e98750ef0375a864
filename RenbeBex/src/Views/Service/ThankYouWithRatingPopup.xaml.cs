/*
 * A popup that thanks the user and asks for a one-to-five star rating of the content service
 * passed in. Tapping a star paints the stars, records the value and at once posts a feedback
 * record through the app version client, keeping the returned record in feedbackModel. Ratings
 * below four flip the view to a panel for typed comments, which SendFeedbackCommand attaches to
 * that same record through an update call. Ratings of four or five flip to a satisfied panel and
 * then open the platform store. Each exit path in the handlers and commands marks the app as rated
 * and pops the top popup.
 */
using RenbeBex.Models;
using RenbeBex.Services.Client.ContentsService;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Windows.Input;
using EnumExtensions = BelneTro.Generic.BelneTroGenericExtensions;
using Xamarin.Forms;
using RenbeBex.Common;
using System.Threading.Tasks;
using Xamarin.Essentials;
using RenbeBex.Helpers;
using RenbeBex.Services.ContentsService.Contracts;
using static RenbeBex.Services.SharedStatuses.Ibda;
using RenbeBex.UserControls;
using RenbeBex.Services;

namespace RenbeBex.Views.Service
{
    public partial class ThankYouWithRatingPopup : PopupPage
    {
        private string _mainMessageText = string.Empty;
        private string _secondMessageText = string.Empty;
        private string _backText;
        public string MainMessageText
        {
            get { return _mainMessageText; }
            set { _mainMessageText = value; OnPropertyChanged(); }
        }
        public string SecondMessageText
        {
            get { return _secondMessageText; }
            set { _secondMessageText = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The client and feedbackModel are shared: the create call fills and replaces the model,
        /// and the later update sends that replaced instance back, so the update relies on the
        /// create having run first.
        /// </summary>
        AppVersionClient client = new AppVersionClient();
        UserFeedback feedbackModel = new UserFeedback();
        int count = 1;
        /// <summary>
        /// Duration in milliseconds of each half of the Flip animation.
        /// </summary>
        uint animationSpeed = 300;

        int selectedRate;

        ContentDBServicesEnum currentService;
        public ThankYouWithRatingPopup(string mainMessage, string backText, string secondMessage, ContentDBServicesEnum service)
        {
            try
            {
                // The message values are assigned before InitializeComponent builds the page's
                // XAML.
                MainMessageText = mainMessage;
                _backText = backText;
                SecondMessageText = secondMessage;
                currentService = service;
                InitializeComponent();
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Waits 300 ms, then fades the five star images in one after another at 250 ms each, so
        /// the last is fully shown about 1.55 s after the call.
        /// </summary>
        void ShowRating()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(300);
                await Img1.FadeTo(1, 250);
                await Img2.FadeTo(1, 250);
                await Img3.FadeTo(1, 250);
                await Img4.FadeTo(1, 250);
                await Img5.FadeTo(1, 250);
            });
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The gesture's command parameter is parsed as an integer and used as the selected
                // rating.
                var selectedIndex = int.Parse((((TappedEventArgs)e).Parameter).ToString());
                // Indexes below the selected value get star2 and the rest get star1; for a tap on
                // 3, indexes 0 to 2 become star2 and indexes 3 and 4 become star1.
                for (int i = 0; i < 5; i++)
                {
                    if (selectedIndex < i + 1)
                    {
                        ((Image)ListRate.Children[i]).Source = "star1.png";
                    }
                    else
                    {
                        ((Image)ListRate.Children[i]).Source = "star2.png";
                    }
                }
                selectedRate = selectedIndex;
                feedbackModel.RatingValue = selectedRate;

                // The record is posted as soon as a star is tapped, so the rating is sent even if
                // the user closes without writing comments.
                await CreateFeedbackAsync();
                await Task.Delay(200);
                // A rating below four leads to the comments panel; four or five leads to the
                // satisfied panel and the store.
                if (selectedRate < 4)
                {
                    await Flip(LytStep1, LytNotSatisfied);

                    await SvContainer.ScrollToAsync(BtnSendFeedback, ScrollToPosition.MakeVisible, true);
                    // On Android the scroll view moves to the container's full height; elsewhere a
                    // 10 ms pause comes before scrolling the not-satisfied panel into view.
                    if (Device.RuntimePlatform == "Android")
                    {
                        await SvContainer.ScrollToAsync(0, LytContainer.Height, false);
                    }
                    else
                    {
                        await Task.Delay(10);
                        await SvContainer.ScrollToAsync(LytNotSatisfied, ScrollToPosition.MakeVisible, false);
                    }
                }
                else
                {
                    await Flip(LytStep1, LytSatisfied);
                    // The satisfied panel stays visible for one second before the store command
                    // runs.
                    await Task.Delay(1000);
                   GoToRateCommand.Execute(null);
                }
            });
        }
        /// <summary>
        /// Turns the source edge-on, sets the target to the opposite edge-on angle before showing
        /// it so it never appears flat first, hides the source, then turns the target flat; the
        /// flip takes two animationSpeed periods, 600 ms by default.
        /// </summary>
        async Task Flip(VisualElement from, VisualElement to)
        {
            await from.RotateYTo(-90, animationSpeed, Easing.SpringIn);
            to.RotationY = 90;
            to.IsVisible = true;
            from.IsVisible = false;
            await to.RotateYTo(0, animationSpeed, Easing.SpringOut);

        }
        

        async void CancelFeedback_Tapped(object sender, EventArgs e)
        {
            // Dismissing still sets RatedTheApp, so declining is recorded the same way as rating.
            AppSettings.RatedTheApp = true;
            await ClosePage();
        }
        /// <summary>
        /// The pop sits in finally after an empty try and runs only when the popup stack has an
        /// entry, so calling this with no open popup does nothing.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {

            }
            finally
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
        }
        async void CloseButton_Clicked(object sender, EventArgs e)
        {
           await ClosePage();
        }

        async Task CreateFeedbackAsync()
        {
            await ServiceCaller.CallServiceFunction<bool>(async () =>
            {
                feedbackModel.ServiceId = 0;
                // The record is tied to the constructor's service through the enum's integer
                // value, while ServiceId is set to 0.
                feedbackModel.ContentServiceId = (int)currentService;
                feedbackModel.CreatedOn = DateTime.Now;
                feedbackModel.UserId = IbdaUser.ID;
                FillDeviceInfo();
                // The posted model is replaced with the client's response, which
                // UpdateFeedbackAsync later sends back with the comments.
                feedbackModel = await client.PostUserFeedbackAsync(feedbackModel);
                return true;
            }, true);
        }

        async Task UpdateFeedbackAsync()
        {
            await ServiceCaller.CallServiceFunction<bool>(async () =>
            {
                feedbackModel.Feedback = feedbackEntry.ValueText;
                // Comments longer than 500 characters are cut to the first 500; a 620-character
                // text is sent as its first 500.
                if(!EnumExtensions.IsEmpty(feedbackModel.Feedback) && (feedbackModel.Feedback.Length) > 500)
                {
                    feedbackModel.Feedback = feedbackModel.Feedback.Substring(0, 500);
                }
                await client.UpdateUserFeedbackAsync(feedbackModel);
                return true;
            }, true);
        }



        public ICommand SendFeedbackCommand
        {
            get
            {
                // A new AsyncCommand is built on each read; it marks the app rated, sends the
                // update carrying the entered comments, then closes the popup.
                return new AsyncCommand(async () =>
               {
                   AppSettings.RatedTheApp = true;
                   await UpdateFeedbackAsync();
                   await ClosePage();
               });
            }
        }
        public ICommand GoToRateCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The popup is closed before the store opens; the iOS address comes from an
                    // app variable with a built-in fallback, and every other platform gets a fixed
                    // Play Store address.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        AppSettings.RatedTheApp = true;
                        await ClosePage();
                        var iOSStoreURL = AppSettings.GetAppVariableValue<string>(AppVariableEnum.IOSStoreURL, "https://apps.apple.com/us/app/example-app/id0000000000?ls=1");

                        await Launcher.OpenAsync(new Uri(Device.RuntimePlatform == Device.iOS
                            ? iOSStoreURL
                            : "https://play.google.com/store/apps/details?id=com.example.mobileapp", UriKind.Absolute));
                    });
                });
            }
        }

        void FillDeviceInfo()
        {
            try
            {
                // Any platform other than iOS is reported as android, with the Android app number
                // as its version.
                var os = Device.RuntimePlatform == Device.iOS ? "ios" : "android";
                var version = Device.RuntimePlatform == Device.iOS ? AppConstants.IOSAppNumber : AppConstants.AndroidAppNumber;
                feedbackModel.OSType = os;
                feedbackModel.AppVersion = version;
                feedbackModel.DeviceName = DeviceInfo.Manufacturer ?? " " + DeviceInfo.Name;
                feedbackModel.DeviceModel = DeviceInfo.Model ?? "";
            }
            catch (Exception ex)
            {
                // Errors while reading device info are reported to App Center Crashes and
                // swallowed, so the create call still posts the record with whatever fields were
                // set.
                Crashes.TrackError(ex);
            }
        }
    }
}
