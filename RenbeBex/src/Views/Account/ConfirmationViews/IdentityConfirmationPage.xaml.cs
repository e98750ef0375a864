/*
 * Decides whether the signed-in user may go on by identity and runs the confirmation flow when
 * not. ConfirmIdentity checks the cached user flag, then the server's verification request status;
 * for a returned, pending, updated or rejected request it shows an alert, clears saved credentials
 * and puts the login page on top. Otherwise ConfirmIdentityPopupResult lets the user pick an
 * identity type, pushes a page built for that type, and awaits GetConfirmationResult. That result
 * comes from the view model's IdentityConfirmed event or from the back button. If the user
 * declines the follow-up prompt, they are also sent to login.
 */
using System;
using System.Threading.Tasks;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels.Registration;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Registration;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.Account.ConfirmationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentityConfirmationPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and set as BindingContext, so the sub-view that SetContent
        /// places in ContentView inherits it.
        /// </summary>
        private  readonly RegistrationVm _vm;
        /// <summary>
        /// Private: only ConfirmIdentityPopupResult creates the page, passing the type picked in
        /// the popup.
        /// </summary>
        private IdentityConfirmationPage(LookupValue identityType)
        {
            InitializeComponent();
            SharedStatuses.CurrentServiceType = Services.General.Contracts.ServiceType.Registration;
            _vm = new RegistrationVm();
            BindingContext = _vm;
            SetContent(identityType);
        }

        /// <summary>
        /// GetConfirmationResult replaces this with a fresh source, and TrySetResult is used on it,
        /// so a second completion from the back button or the event is ignored.
        /// </summary>
        TaskCompletionSource<bool> _completionSource = new TaskCompletionSource<bool>();
        
        void SetContent(LookupValue identityType)
        {
            try
            {
                // The lookup Id is cast straight to IdentityType; an Id that matches no case
                // leaves ContentView unset, though the shared data is still filled.
                var type = (IdentityType)identityType.Id;
                _vm.NoIdentityVerificationData.Category = identityType; 
                _vm.NoIdentityVerificationData.Nationality = SharedStatuses.Ibda.IbdaUser.Nationality;
                // A null or unparseable birth date string gives null instead of throwing.
                _vm.NoIdentityVerificationData.BirthDate = DateTime.TryParse(SharedStatuses.Ibda.IbdaUser.BirthDate, out var birthDate) ? birthDate : (DateTime?)null;
                // The category is fixed to the chosen type and cannot be changed on this page.
                _vm.NoIdentityVerificationData.IsCategoryEnabled = false;
                _vm.NoIdentityVerificationData.IsInConfirmationPage = true;
                _vm.VerificationData.IsInConfirmationPage = true;

                switch (type)
                {
                    // Citizen and Muqeem both use the has-identity form; only Citizen presets
                    // IsSaudi and nationality lookup Id 1.
                    case IdentityType.Citizen:
                        _vm.VerificationData.IsSaudi = true;
                        _vm.HasIdentity = true;
                        _vm.VerificationData.Nationality = new LookupValue { Id = 1 };
                        ContentView.Content = new _HasIdentityVerification();
                        break;
                    case IdentityType.Muqeem:
                        _vm.HasIdentity = true;
                        _vm.VerificationData.IsSaudi = false;
                        ContentView.Content = new _HasIdentityVerification();
                        break;
                    // Bedon, GulfCitizen and Visitor share the no-identity form, which was
                    // prefilled above.
                    case IdentityType.Bedon:
                        ContentView.Content = new _NoIdentityVerification();
                        break;
                    case IdentityType.GulfCitizen:
                        ContentView.Content = new _NoIdentityVerification();
                        break;
                    case IdentityType.Visitor:
                        ContentView.Content = new _NoIdentityVerification();
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Rethrown after logging, so a failure escapes the constructor and
                // ConfirmIdentityPopupResult never pushes the page.
                throw;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            var user = SharedStatuses.Ibda.IbdaUser;
            user.SetPropertye(nameof(user.IsIdentityConfirmed),user.IsIdentityConfirmed);
            // Completes with the current flag, so leaving by back yields false unless the user was
            // already confirmed.
            _completionSource.TrySetResult(user.IsIdentityConfirmed);
            return base.OnBackButtonPressed();
        }

        async Task<bool> GetConfirmationResult()
        {
            // The result reaches the caller after the view model has popped this page, so the home page it opens stays.
            _completionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // A handler is added on every call; each page instance calls this once, right after it
            // is pushed.
            _vm.IdentityConfirmed += async () =>
            {
                var user = SharedStatuses.Ibda.IbdaUser;
                user.SetPropertye(nameof(user.IsIdentityConfirmed), user.IsIdentityConfirmed);
              _completionSource.TrySetResult(user.IsIdentityConfirmed);
            };
            this.CancelWhenBack(_completionSource);
            return await _completionSource.Task;
        }

        /// <summary>
        /// Returns true when the user may continue and false after being sent to login. Choosing
        /// Verify Now calls this method again, repeating the server check, and each such retry adds
        /// a call level.
        /// </summary>
        public static async Task<bool> ConfirmIdentity()
        {
            var user = SharedStatuses.Ibda.IbdaUser;
            // The cached flag skips the server call.
            if (user.IsIdentityConfirmed) return true;
            var client = new RegistrationIdentityVerificationRequestsClient();
            var status = await client.GetDataByRegistrationIDAsync(user.ID);
            // A null response or ResultObject, or a status that matches no branch, falls through
            // to the popup flow.
            if (status != null && status.ResultObject != null)
            {
                // Returned, pending or updated, and rejected requests each end the same way: an
                // alert, cleared credentials, then the login page after a 100 ms delay.
                if (status.ResultObject.RegistrationIdentityVerificationRequestsStatus.Id ==
                    RegistrationIdentityVerificationRequestsStatus.Returned.ToInt())
                {
                    await UserDialogs.Instance.NewAlertAsync("تم إرجاع طلب التحقق من البيانات من قبل خدمة العملاء، برجاء زيارة موقع موهبة الإلكتروني لإستعراض تفاصيل الطلب ");
                    AppSettings.Password = null;
                    AppSettings.UserName = null;
                    await Task.Delay(100);
                    await  UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage());
                    return false;
                }
                else if (status.ResultObject.RegistrationIdentityVerificationRequestsStatus.Id ==
                         RegistrationIdentityVerificationRequestsStatus.Pending.ToInt() ||
                         status.ResultObject.RegistrationIdentityVerificationRequestsStatus.Id ==
                         RegistrationIdentityVerificationRequestsStatus.updated.ToInt())
                {
                    await UserDialogs.Instance.NewAlertAsync("يوجد طلب تحقق تحت الإجراء من قبل خدمة العملاء");
                    AppSettings.Password = null;
                    AppSettings.UserName = null;
                    await Task.Delay(100);
                    await  UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage());
                    return false;
                }
                else if (status.ResultObject.RegistrationIdentityVerificationRequestsStatus.Id ==
                         RegistrationIdentityVerificationRequestsStatus.Accepted.ToInt())
                {
                    // Accepted returns true without setting the cached flag, so the next call
                    // queries the server again.
                    return true;
                }
                else if (status.ResultObject.RegistrationIdentityVerificationRequestsStatus.Id ==
                         RegistrationIdentityVerificationRequestsStatus.Rejected.ToInt())
                {
                    await UserDialogs.Instance.NewAlertAsync("تم رفض طلب التحقق من البيانات من قبل خدمة العملاء، برجاء زيارة موقع موهبة الإلكتروني لإستعراض تفاصيل الطلب ");
                    AppSettings.Password = null;
                    AppSettings.UserName = null;
                    await Task.Delay(100);
                    await  UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage());
                    return false;
                }
            }

            // Reads the user again from SharedStatuses rather than the local copy taken at the
            // start.
            if (await ConfirmIdentityPopupResult(SharedStatuses.Ibda.IbdaUser)) return true;
            if (await UserDialogs.Instance.ConfirmAsync(
                "Please verify your identity to access the app services.".Translate(),
                "Identity Verification".Translate(), "Verify Now".Translate(),
                "Log in with another user".Translate()))
                return await ConfirmIdentity();
            // Declining the prompt ends the same way as a rejected request.
            AppSettings.Password = null;
            AppSettings.UserName = null;
            await Task.Delay(100);
            await  UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage());
            return false;
        }

        static async Task<bool> ConfirmIdentityPopupResult(User user)
        {
            var type = await SharedCommands.ShowSelectItemPopup(
                "Account identity is not verified. Please select verification method. ".Translate(),
                "Cancel".Translate(), DummyData.IdentityTypes);


            // A null selection returns false, which sends ConfirmIdentity to the Verify Now
            // prompt.
            if (type != null)
            {
                var page = new IdentityConfirmationPage(type);
                await SharedStatuses.NavigationService.PushAsync(page);
                // Awaited after the push, so the result is tied to this page instance's completion
                // source.
                return await page.GetConfirmationResult();
            }

            return false;
        }


    }
}
