using ServiceUser = RenbeBex.Services.UserProfileService.Client;
using ServiceGeneralContracts = RenbeBex.Services.General.Contracts;
using RenbeBex.Services;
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
        readonly ServiceGeneralContracts.User _currentUser = SharedStatuses.Ibda.IbdaUser;
        private string _email;
        private string _mobile;
        private string _verificationCode;
        private string _secretCode;

        public string MobileNumber
        {
            get => _mobile;
            set => SetProperty(ref _mobile, value);
        }
        public string Email { get => _email; set => SetProperty(ref _email, value); }

        public string VerificationCode { get => _verificationCode; set => SetProperty(ref _verificationCode, value); }

        public ICommand ResendSmsCodeCommand => new AsyncCommand<bool>(async (arg) => await SendSmsCode(arg));
        public ICommand ConfirmSmsCommand => new AsyncCommand<bool>(async (arg) => await ConfirmSms(arg));

        public ICommand ResendEmailCodeCommand => new AsyncCommand<bool>(async (arg) => await SendEmailCode());
        public ICommand ConfirmEmailCommand => new AsyncCommand(ConfirmEmail);

        async Task ConfirmSms(object arg)
        {

            if (string.IsNullOrEmpty(MobileNumber))
                MobileNumber = _currentUser.Mobile;
            await ServiceCaller.CallServiceFunction(async () =>
           {
               int.TryParse(VerificationCode, out var code);
               if ((_secretCode != null) && (int.Parse(_secretCode) == code))
               {
                   if (await SharedCommands.CheckApiResponse(await _usersClient.UpdateConfirmMobileNumberAsync(_currentUser.ID, true, _currentUser.ID), "OPP00|RES00|RES-1|RES02",
                      TranslateExtension.Translate("Mobile number has been verified.")
                            , showSuccessMessage: true, serviceDisplayName: TranslateExtension.Translate("Verify your mobile number")))
                   {
                       SharedStatuses.Ibda.IbdaUser.SetPropertye(nameof(SharedStatuses.Ibda.IbdaUser.MobileActivation), true);
                       await SharedStatuses.NavigationService.PopAsync();
                   }
               }
               else
               {
                   await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please enter the four-digit code sent to you."));
               }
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

        }
    }
}
