/*
 * Confirms the signed-in user's mobile number or email address with a four-digit code made on the
 * device. A send creates a new random code in _secretCode and asks the users service to deliver
 * it. A confirm compares the typed VerificationCode with that stored code. Only on a match does it
 * call the service to mark the contact verified, set the user's activation flag and pop the page.
 * A confirm with no code sent only shows the prompt alert. An empty MobileNumber or Email is
 * filled from the cached user before use.
 */
using ServiceUser = RenbeBex.Services.UserProfileService.Client;
using ServiceGeneralContracts = RenbeBex.Services.General.Contracts;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Plugin.InputKit.Shared.Controls;
using System;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using System.Security.Cryptography;
using Plugin.InputKit.Shared.Validations;
using Acr.UserDialogs;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using RenbeBex.Common;
using RenbeBex.Helpers;

namespace RenbeBex.ViewModels.Account
{
    public class ConfirmDataVm : ViewModelBase
    {
        readonly ServiceUser.UsersClient _usersClient = new ServiceUser.UsersClient();
        /// <summary>
        /// Read once when the view model is built, so it keeps the user object that was current
        /// then.
        /// </summary>
        readonly ServiceGeneralContracts.User _currentUser = SharedStatuses.Ibda.IbdaUser;
        private string _email;
        private string _mobile;
        private string _verificationCode;
        /// <summary>
        /// The last code sent by SMS or email; each send overwrites it, so only the latest code
        /// confirms either channel.
        /// </summary>
        private string _secretCode;

        public string MobileNumber
        {
            get => _mobile;
            set => SetProperty(ref _mobile, value);
        }
        public string Email { get => _email; set => SetProperty(ref _email, value); }

        public string VerificationCode { get => _verificationCode; set => SetProperty(ref _verificationCode, value); }

        /// <summary>
        /// The argument reaches SendSmsCode, which does not use it.
        /// </summary>
        public ICommand ResendSmsCodeCommand => new AsyncCommand<bool>(async (arg) => await SendSmsCode(arg));
        public ICommand ConfirmSmsCommand => new AsyncCommand<bool>(async (arg) => await ConfirmSms(arg));

        public ICommand ResendEmailCodeCommand => new AsyncCommand<bool>(async (arg) => await SendEmailCode());
        public ICommand ConfirmEmailCommand => new AsyncCommand(ConfirmEmail);

        async Task ConfirmSms(object arg)
        {

            if (string.IsNullOrEmpty(MobileNumber))
                MobileNumber = _currentUser.Mobile;
            // ConfirmCode checks the typed code before this update lambda runs.
            await ConfirmCode<JToken>(async () => await _usersClient.UpdateConfirmMobileNumberAsync(_currentUser.ID, true, _currentUser.ID),
                TranslateExtension.Translate("Mobile number has been verified."), TranslateExtension.Translate("Verify your mobile number"),
                nameof(SharedStatuses.Ibda.IbdaUser.MobileActivation));
        }

        /// <summary>A code that matches the one sent is told to the portal (confirm); then the signed-in user's
        /// activation flag is set and the page closes.</summary>
        async Task ConfirmCode<T>(Func<Task<ApiResultG<T>>> confirm, string verifiedMessage, string serviceName, string activation)
        {
            await ServiceCaller.CallServiceFunction(async () =>
           {
               // Text that is not a number parses to 0. Both sides compare as integers, so "0042"
               // matches a stored "0042".
               int.TryParse(VerificationCode, out var code);
               if ((_secretCode != null) && (int.Parse(_secretCode) == code))
               {
                   // The pipe-separated list gives the result codes passed to CheckApiResponse for
                   // this call.
                   if (await SharedCommands.CheckApiResponse(await confirm(), "OPP00|RES00|RES-1|RES02",
                      verifiedMessage
                            , showSuccessMessage: true, serviceDisplayName: serviceName))
                   {
                       SharedStatuses.Ibda.IbdaUser.SetPropertye(activation, true);
                       await SharedStatuses.NavigationService.PopAsync();
                   }
               }
               else
               {
                   await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please enter the four-digit code sent to you."));
               }
               // The value only fits CallServiceFunction's generic signature; ConfirmSms and
               // ConfirmEmail ignore it.
               return 0;
           }, true, TranslateExtension.Translate("Verifying..."));
        }
        public async Task<bool> SendSmsCode(object arg)
        {
            if (string.IsNullOrEmpty(MobileNumber))
                MobileNumber = _currentUser.Mobile;
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                _secretCode = SharedCommands.RandomFourNumbers();
                // Sends the last nine characters with "966"; for example "0512345678" becomes
                // "512345678". The number needs at least nine characters.
                var number = MobileNumber.Substring(MobileNumber.Length - 9);
                if (await SharedCommands.CheckApiResponse(
                   _ = await _usersClient.RequestConfirmMobileNumberAsync(_currentUser.ID, "966",
                                                                             number,
                                                                             _secretCode)
                       , "OPP00|RES00|RES-1|RES02"
                       , showSuccessMessage: true, serviceDisplayName: TranslateExtension.Translate("Send the verification code to mobile")
                       , successMessage: TranslateExtension.Translate("Code sent.")
                       , errorMessage: TranslateExtension.Translate("Can’t send the code right now"), showErrorMessage: true
                   ))
                {
                    return true;
                }

                return false;



            }, true, TranslateExtension.Translate("Send verification code..."));
        }

        public async Task<bool> SendEmailCode()
        {
            if (string.IsNullOrEmpty(Email))
                Email = _currentUser.Email;
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                // Every send replaces the code, so an earlier email or SMS code stops matching.
                _secretCode = SharedCommands.RandomFourNumbers();

                if (await SharedCommands.CheckApiResponse(
                  _ = await _usersClient.RequestConfirmEmailAddressAsync(_currentUser.ID,
                                                                            Email,
                                                                            _secretCode)
                   , "OPP00|RES00|RES-1|RES02"
                   , showSuccessMessage: true, serviceDisplayName: TranslateExtension.Translate("Send verification code to email address.")
                   , successMessage: TranslateExtension.Translate("Code sent.")
                   , errorMessage: TranslateExtension.Translate("Can’t send the code right now"), showErrorMessage: true

                   ))
                {
                    return true;
                }

                return false;

            }, true, TranslateExtension.Translate("Send verification code..."));

        }
        async Task ConfirmEmail()
        {
            if (string.IsNullOrEmpty(Email))
                Email = _currentUser.Email;
            // Email confirmation goes through a new RegisterationClient with the Email value, not
            // through _usersClient.
            await ConfirmCode(() => new ViewModels.Registration.RegisterationClient().UpdateRegisterationEmailActivatedAsync(_currentUser.ID, Email),
                TranslateExtension.Translate("Email has been verified."), TranslateExtension.Translate("Email Verification"),
                nameof(SharedStatuses.Ibda.IbdaUser.EmailActivation));
        }
    }
}
