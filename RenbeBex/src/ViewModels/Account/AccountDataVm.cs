/*
 * Backs the account screen. Before initialization it loads the user's available services and sets
 * two visibility flags. It then exposes commands that push account pages or popups through the
 * shared navigation service. State comes from SharedStatuses, chiefly the signed-in user, which
 * both the service calls and CurrentUser read. The delete and rating commands run their async work
 * on the main thread, and the delete flow asks for two confirmations before calling the service
 * client and opening a result page.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.UserControls;
using RenbeBex.Views;
using RenbeBex.Views.Account.AcountTab;
using RenbeBex.Views.Account.BankData;
using RenbeBex.Views.Account.ChangeEmail;
using RenbeBex.Views.Account.ChangePassword;
using RenbeBex.Views.Account.EditUserData;
using RenbeBex.Views.Account.NotUsed;
using RenbeBex.Views.Service;
using Rg.Plugins.Popup.Extensions;
using Plugin.StoreReview;
using System;
using System.Threading.Tasks;
using UserProfileGenService;
using User = RenbeBex.Services.General.Contracts.User;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Account
{
    public class AccountDataVm : ViewModelBase
    {
        /// <summary>
        /// One client instance serves both the initial services load and the delete-account flow.
        /// </summary>
        readonly AvailableServicesClient _availableServicesClient = new AvailableServicesClient();

       

        private bool _isDeleteVisible;
        public bool IsDeleteAccountVisible  { 
            get=>_isDeleteVisible;
            set
            {
                SetProperty(ref _isDeleteVisible, value);
            }
        }


        private bool _isTestRatingVisible;
        public bool IsTestRatingVisible
        {
            get => _isTestRatingVisible;
            set
            {
                SetProperty(ref _isTestRatingVisible, value);
            }
        }
        public override async Task BeforeViewModelInitialized()
        {
            // The current service type is set before the call goes out through ServiceCaller,
            // which runs here without its loading indicator.
            SharedStatuses.CurrentServiceType = RenbeBex.Services.General.Contracts.ServiceType.UserProfile;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ApiResultG<ServiceName[]> servicesResponse = await _availableServicesClient.GetAvailableServicesAsync(SharedStatuses.Ibda.IbdaUser.ID);
                // Services is replaced only when the response check passes; otherwise it keeps its
                // previous value, which is null on the first load.
                if (await servicesResponse.CheckApiResponseShort<ServiceName[]>())
                {
                    Services = servicesResponse.ResultObject;
                }
                // The app variable falls back to 0, so the delete option stays hidden unless the
                // setting is exactly 1.
                var shouldBeVisible= AppSettings.GetAppVariableValue(AppVariableEnum.DeleteAccountVisable, 0);
                IsDeleteAccountVisible = (shouldBeVisible == 1);

                // The rating test option is shown for one fixed user ID only.
                IsTestRatingVisible = SharedStatuses.Ibda.IbdaUser.ID == 1354524;
                return 0;

            }, isShowLoading: false);
        }



        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;
        /// <summary>
        /// Each command property builds a new Command on every read. These pushes are not awaited,
        /// unlike the ones inside the AsyncCommand properties.
        /// </summary>
        public Command OpenChangePasswordCommand => new Command(() =>
        {
            SharedStatuses.NavigationService.PushAsync(new ChangePasswordView());
        });
        public Command OpenChangeEmailCommand => new Command(() =>
        {
            SharedStatuses.NavigationService.PushAsync(new ChangeEmailView());
        });
        public AsyncCommand ShowBankAccountCommand => new AsyncCommand(async () =>
        {
            await SharedStatuses.NavigationService.PushAsync(new AddBankDataView());
        });
        public Command OpenEditViewCommand => new Command(() =>
        {
            SharedStatuses.NavigationService.PushAsync(new EditUserDataView());
        });

        public Command ChangeAppLanguage => new Command(() =>
        {
            SharedStatuses.NavigationService.PushPopupAsync(new ChangeLanguage(), true);
        });

        public Command DeleteAccountCommand => new Command(() =>
        {

            // Dialogs and navigation are marshalled to the UI thread, so the Command itself
            // returns at once.
            Device.BeginInvokeOnMainThread(async () =>
            {

                if (await UserDialogs.Instance.ConfirmAsync("هل أنت متأكد من حذف حسابك في النظام؟", "تنبيه","Cancel registration".Translate(), "العودة"))
                {

                    // This is the second confirmation; declining either dialog ends the flow
                    // before any request is made.
                    if (await UserDialogs.Instance.ConfirmAsync("سيتم إنشاء طلب لحذف الحساب ، تتوقف مدة معالجة الطلب على الخدمات والمعاملات التي قمت بالإشتراك بها", "تنبيه","Cancel registration".Translate(), "العودة"))
                    {
                        await Task.Delay(100);
                        await LoadingPopup.Show("الرجاء الإنتظار");
                        // The loading popup stays up for a fixed four seconds before the request
                        // is sent.
                        await Task.Delay(4000);

                        ApiResultG<ServiceName[]> servicesResponse = await _availableServicesClient.GetAvailableServicesAsync(SharedStatuses.Ibda.IbdaUser.UserId);


                        // The popup is hidden before the response is checked, so it is gone
                        // whether the check passes or fails.
                        await LoadingPopup.Hide();


                        // Only a successful response opens the thank-you page over the account screen
                        // (back returns to it); otherwise the user stays on the account screen.
                        if (await servicesResponse.CheckApiResponseShort<ServiceName[]>())
                        {
                            ThankYouPage page = new ThankYouPage("سيتم موافاتكم بعد معالجة الطلب", "العودة", "تمت العملية بنجاح");
                            await SharedStatuses.NavigationService.PushAsync(page);
                        }
                    }
                }

            });

        });


        public Command RateAppCommand => new Command(() =>
        {

            Device.BeginInvokeOnMainThread(async () =>
            {

                // Any exception from the store review request is logged under the "Rating" tag and
                // swallowed, so the command never surfaces an error to the user.
                try
                {

                    await CrossStoreReview.Current.RequestReview(false);

                }
                catch (Exception ex)
                {
                    App.LogEvent("Rating", ex.ToString());
                    return;
                }

            });

        });


        public ServiceName[] Services
        {
            get => _services;
            set => SetProperty(ref _services, value);
        }

        public AsyncCommand ShowServicesViewCommand => new AsyncCommand(async () =>
        {
            // The services page receives this view model itself, not a copy of the Services array.
            await SharedStatuses.NavigationService.PushAsync(new ServicesView(this));
        });

        private UserProfileGenService.ServiceName[] _services;

        public Command ShowAccountDataCommand => new Command(() =>
        {

            Device.BeginInvokeOnMainThread(async () =>
            {

                try
                {

                    // The loading indicator is hidden after the modal push completes and also in
                    // the catch block, so a failed push does not leave it on screen; the exception
                    // itself is discarded.
                    UserDialogs.Instance.ShowLoading("جاري التحميل");

                    await SharedStatuses.NavigationService.PushModalAsync(new StudentDataEditStart());


                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                }

            });

        });
    }
}
