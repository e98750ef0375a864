/*
 * Runs the login screen: it holds the entered user name or email and password, checks them with
 * the user service and, when the result code is RES01, stores the returned user in SharedStatuses
 * and CurrentAppUser and saves the credentials in AppSettings. BeforeViewModelInitialized reads
 * those saved credentials to log in without input, and LoginCommand runs the same Login then
 * ShowHome path. A failed login with code ERR05 and an email-shaped entry reopens registration
 * partway through, prefilled from the registration service. Other commands navigate to account
 * recovery, registration, contact or a flipped-language login page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex;
using static RenbeBex.Behaviors.Validator;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels.Registration;
using RenbeBex.Views.Account.ConfirmationViews;
using RenbeBex.Views.Home;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.Registration;
using RenbeBex.Views.Service;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Login
{
    /// <summary>
    /// Each command property builds a new command object on every read, so bindings that read it
    /// twice get two different instances.
    /// </summary>
    public class LoginVm : ViewModelBase
    {
        private readonly RegisterationClient _registrationService = new RegisterationClient();
        private readonly UserService _userService = new UserService();
        private string _emailOrUserName;
        private bool _isPasswordValid;
        private bool _isUserNameValid;
        private string _password;

        public string EmailOrUserName
        {
            get => _emailOrUserName;
            set => SetProperty(ref _emailOrUserName, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public Command ForgotPasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    // The service type is set before the page is pushed.
                    SharedStatuses.CurrentServiceType = ServiceType.AccountRecovery;
                    SharedStatuses.NavigationService.PushAsync(new ServicePage());
                });
            }
        }

        public ICommand OpenRegistrationViewCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The selected service is recorded as Registration, while the page itself is
                    // opened with ServiceType.NoService.
                    SharedStatuses.AddStatus(SharedStatuses.Keys.SelectedServiceKey,
                        new ServiceSimpleInfo {ServiceType = ServiceType.Registration});
                    await SharedStatuses.NavigationService.PushAsync(new ServicePage(new RegistrationView(null),
                        ServiceType.NoService));
                });
            }
        }

        public ICommand LoginCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // ShowHome runs only when Login returns true, which also requires
                    // IdentityConfirmationPage.ConfirmIdentity to succeed.
                    if (await Login())
                    {
                        await ShowHome();
                    }
                });
            }
        }

        public bool IsUserNameValid
        {
            get => _isUserNameValid;
            set => SetProperty(ref _isUserNameValid, value);
        }

        public bool IsPasswordValid
        {
            get => _isPasswordValid;
            set => SetProperty(ref _isPasswordValid, value);
        }

        /// <summary>
        /// Fills the fields from saved settings and logs in automatically only when both a user
        /// name and a password were saved. If only one is saved, that field is filled and marked
        /// valid, and no login is attempted.
        /// </summary>
        public override async Task BeforeViewModelInitialized()
        {
            if (string.IsNullOrWhiteSpace(AppSettings.Password) && string.IsNullOrWhiteSpace(AppSettings.UserName))
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(AppSettings.Password))
            {
                Password = AppSettings.Password;
                IsPasswordValid = true;
            }
            if (!string.IsNullOrWhiteSpace(AppSettings.UserName))
            {
                EmailOrUserName = AppSettings.UserName;
                IsUserNameValid = true;
            }
            // The && short-circuits, so Login is never called unless both flags were set above.
            if (IsUserNameValid && IsPasswordValid && await Login())
            {
                await ShowHome();
            }
        }

        public ICommand OpenContactUsCommand => new AsyncCommand(async () =>
        {
            // The Ibda user is cleared before the contact view opens, so that view sees no
            // logged-in Ibda user.
            SharedStatuses.Ibda.IbdaUser = null;
            await SharedStatuses.NavigationService.PushAsync(new ContactUsView());
        });

        private static async Task ShowHome()
        {
            // The index passed to ReplaceTopPage is 2 on Android and 1 on every other platform.
            var index = Device.RuntimePlatform == Device.Android ? 2 : 1;
            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new HomePage(), index);
        }

        /// <summary>
        /// Returns true only on RES01 followed by a confirmed identity. A null response shows no
        /// alert and returns false. Any other code shows the server message, may start the ERR05
        /// registration recovery, and returns false.
        /// </summary>
        private async Task<bool> Login()
        {
            // Validation runs first, so the flags checked next reflect the current input.
            await FireValidation();
            var loginResult = false;
            if (IsUserNameValid && IsPasswordValid)
            {
                var loginResponse = await _userService.Login(EmailOrUserName, Password);
                if (loginResponse != null)
                {
                    if (loginResponse.ResultCode == "RES01")
                    {
                        // The same user object is shared as UserData, the Taarrof user and the
                        // Ibda user. The old Taarrof registration is reset for the new session.
                        SharedStatuses.AddStatus(SharedStatuses.Keys.UserData, loginResponse.ResultObject);
                        SharedStatuses.Taarrof.TaarrofUser = loginResponse.ResultObject;
                        SharedStatuses.Taarrof.OldTaarrofRegistration = null;
                        SharedStatuses.Ibda.IbdaUser = loginResponse.ResultObject;
                        CurrentAppUser.ID = loginResponse.ResultObject.ID;
                        CurrentAppUser.NationalID = loginResponse.ResultObject.IdNumber;
                        // IsSaudi is true only when VerificationType equals 2.
                        CurrentAppUser.IsSaudi = loginResponse.ResultObject.VerificationType == 2;

                        // These are the values BeforeViewModelInitialized reads on the next start.
                        AppSettings.Password = Password;
                        AppSettings.UserName = EmailOrUserName;

                        loginResult=await IdentityConfirmationPage.ConfirmIdentity();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"), loginResponse.ResultMessage, TranslateExtension.Translate("OK"));
                        await IdentityUnconfirmed(loginResponse);
                        loginResult = false;
                    }
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"), TranslateExtension.Translate("ID number, email and password must be entered"), TranslateExtension.Translate("OK"));
                return false;
            }

            return loginResult;
        }

        /// <summary>
        /// Acts only for code ERR05 when the entry is a valid email address. It rebuilds a
        /// RegistrationVm at step 2, or step 3 when the email is already activated, and then pushes
        /// it.
        /// </summary>
        private async Task IdentityUnconfirmed(ApiResultG<User> loginResponse)
        {
            if (loginResponse.ResultCode == "ERR05" && ValidEmailAddress.Invoke(EmailOrUserName))
            {
                SharedStatuses.AddStatus(SharedStatuses.Keys.SelectedServiceKey,
                    new ServiceSimpleInfo() {ServiceType = ServiceType.Registration});
                var vm = new RegistrationVm();
                var registrationView = new RegistrationView(vm);
                // This flag is set before the view model is advanced through steps 1 and 2.
                vm.MobileIsLastStep = true;
                await vm.MoveToNextViewAction(1);
                await vm.MoveToNextViewAction(2);
                vm.CurrentIndex = 2;
                var userResponse = await _registrationService.GetByEmailAsync(EmailOrUserName);
                // The listed codes are accepted as a usable response. On any other result the
                // method returns without pushing the registration page.
                if (await userResponse.CheckApiResponse("OPP00|RES00|RES-1|RES02", null, null, true, true,
                        TranslateExtension.Translate("Email registration data recovery"), null))
                {
                    // With a null ID, no data is copied and no code is resent, yet the page is
                    // still pushed at step 2.
                    if (userResponse.ResultObject.ID != null)
                    {
                        vm.RegistrationUserId = userResponse.ResultObject.ID.Value;
                        vm.RegistrationData.Email = EmailOrUserName;
                        try
                        {
                            vm.RegistrationData.MobileNumber = userResponse.ResultObject.Mobile;
                            vm.VerificationData.Nationality = userResponse.ResultObject.Nationality;
                            vm.NoIdentityVerificationData.Nationality = userResponse.ResultObject.Nationality;
                            // Only the date part of the birth date is copied, into both
                            // verification data objects.
                            if (userResponse.ResultObject.BirthDate != null)
                            {
                                vm.VerificationData.BirthDate = userResponse.ResultObject.BirthDate.Value.Date;
                                vm.NoIdentityVerificationData.BirthDate = userResponse.ResultObject.BirthDate.Value.Date;
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            throw;
                        }

                        // A null IsEmailActivated counts as not activated and takes the email-code
                        // branch.
                        if (userResponse.ResultObject.IsEmailActivated != null &&
                            userResponse.ResultObject.IsEmailActivated.Value)
                        {
                            // For an activated email, the flow moves past the email step to step 3
                            // and sends an SMS code.
                            await vm.MoveToNextViewAction(3);
                            vm.CurrentIndex = 3;
                            vm.ResendSmsCodeCommand.Execute(null);
                        }
                        else
                        {
                            vm.ResendEmailCodeCommand.Execute(null);
                        }
                    }
                }
                else
                {
                    return;
                }

                await SharedStatuses.NavigationService.PushAsync(new ServicePage(registrationView, ServiceType.NoService));
            }
        }

        public bool IsLoginByFingerAvailable
        {
            get => _isLoginByFingerAvailable;
            set => SetProperty(ref _isLoginByFingerAvailable, value);
        }

        public Command FingerprintLoginCommand
        {
            get
            {
                return new Command(async () =>
                {
                });
            }
        }

        public ICommand ChangeLanguageCommand => new AsyncCommand(async () =>
        {
            // Flips between right-to-left and left-to-right, then rebuilds the login page through
            // ReplaceTopPage with index 1.
            AppSettings.FlowDirection = AppSettings.IsRightToLeft ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;

            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage(), 1);
        });

        private bool _isLoginByFingerAvailable;
    }
}
