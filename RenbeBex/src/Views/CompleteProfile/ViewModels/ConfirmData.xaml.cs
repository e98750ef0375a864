/*
 * Backs the mobile and email verification screen. A send method creates a code with
 * SharedCommands.RandomFourNumbers, keeps it in _secretCode and asks the users service to deliver
 * it. ConfirmSms then compares the typed VerificationCode with that kept value before telling the
 * service the mobile number is confirmed. SMS and email sending write the same _secretCode, so the
 * code sent last is the one checked. Each service call runs inside
 * ServiceCaller.CallServiceFunction with a loading indicator. Each API result goes through
 * SharedCommands.CheckApiResponse together with the texts to show.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.Views.CompleteProfile.ViewModels
{
    public class ConfirmDataVm : ViewModelBase
    {
        private readonly UsersClient _usersClient = new UsersClient();
        /// <summary>
        /// The user reference is read once, when the view model is built, so MobileNumber, Email
        /// and every service call use the user that was current at that moment.
        /// </summary>
        private readonly User _currentUser = SharedStatuses.Ibda.IbdaUser;

        public string MobileNumber
        {
            get { return _currentUser.Mobile; }
        }

        public string Email
        {
            get { return _currentUser.Email; }
        }

        private string _verificationCode;

        public string VerificationCode
        {
            get { return _verificationCode; }
            set { SetProperty(ref _verificationCode, value); }
        }

        /// <summary>
        /// Stays null until SendSmsCode or SendEmailCode runs, and each send overwrites it.
        /// </summary>
        private string _secretCode;
        /// <summary>
        /// A new command is created each time the getter runs; the bound argument is passed on to
        /// SendSmsCode, which ignores it.
        /// </summary>
        public ICommand ResendSmsCodeCommand => new AsyncCommand<bool>(async (arg) => { await SendSmsCode(arg); });

        public ICommand ConfirmSmsCommand =>
            new AsyncCommand<bool>(async (arg) => { await ConfirmSms(arg); });

        private async Task ConfirmSms(object arg)
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                // When the text is empty or not numeric, TryParse leaves the value at 0, and that
                // 0 is what gets compared.
                int.TryParse(VerificationCode, out int RecievdVerificationCode);
                // A null secret means no code was sent in this view model's lifetime, so the user
                // falls through to the alert below instead of to a parse of null.
                if (_secretCode != null && int.Parse(_secretCode) == RecievdVerificationCode)
                {
                    var res1 = await _usersClient.UpdateConfirmMobileNumberAsync(_currentUser.ID,
                        confirmMobileNumber: true, _currentUser.ID);
                    var CheckRes1 = await SharedCommands.CheckApiResponse(res1, "OPP00|RES00|RES-1|RES02",
                        "Mobile number has been verified.".Translate(), isShowGenericErorr: true,
                        isShowMessageOnSuccess: true, serviceDisplayName: "Verify your mobile number".Translate());
                    if (CheckRes1)
                    {
                        // The flag is set on the shared user object, so other screens reading
                        // SharedStatuses.Ibda.IbdaUser see the number as activated. The page is
                        // closed only after the service confirms.
                        SharedStatuses.Ibda.IbdaUser.SetPropertye<bool?>(nameof(SharedStatuses.Ibda.IbdaUser.MobileActivation),
                            true);

                        await SharedStatuses.NavigationService.PopAsync();
                    }
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync("Please enter the four-digit code sent to you.".Translate());
                }

                // The value is only there to satisfy the int-returning CallServiceFunction and is
                // not used.
                return 0;
            }, isShowLoading: true, loadingText: "Verifying...".Translate());
        }

        public async Task<bool> SendSmsCode(object arg)
        {
            return await ServiceCaller.CallServiceFunction(
                async () =>
                {
                    _secretCode = SharedCommands.RandomFourNumbers();
                    // Keeps the last nine characters, for example "0512345678" becomes
                    // "512345678". A number shorter than nine characters makes Substring throw.
                    var mobileWithoutZero = MobileNumber.Substring(MobileNumber.Length - 9);
                    var res = await _usersClient.RequestConfirmMobileNumberAsync(_currentUser.ID, "966",
                        mobileWithoutZero, _secretCode);
                    var checkRes = await SharedCommands.CheckApiResponse(res, "OPP00|RES00|RES-1|RES02",
                        "Code sent.".Translate(), "Can’t send the code right now".Translate(), true, true,
                        serviceDisplayName: "Send the verification code to mobile".Translate());

                    // The result of CheckApiResponse becomes the method's return value, so callers
                    // learn whether the send was accepted.
                    if (checkRes)
                        return true;

                    return false;
                }, isShowLoading: true, loadingText: "Send verification code...".Translate());
        }

        public async Task<bool> SendEmailCode()
        {
            return await ServiceCaller.CallServiceFunction(
                async () =>
                {
                    _secretCode = SharedCommands.RandomFourNumbers();
                    var res = await _usersClient.RequestConfirmEmailAddressAsync(_currentUser.ID, Email, _secretCode);
                    var checkRes = await SharedCommands.CheckApiResponse(res, "OPP00|RES00|RES-1|RES02",
                        "Code sent.".Translate(), "Can’t send the code right now".Translate(), true, true,
                        serviceDisplayName: "Send verification code to email address.".Translate());

                    if (checkRes)
                        return true;

                    return false;
                }, isShowLoading: true, loadingText: "Send verification code...".Translate());
        }
        public ICommand ResendEmailCodeCommand => new AsyncCommand<bool>(async (arg) => { await SendEmailCode(); });

        public ICommand ConfirmEmailCommand =>
            new AsyncCommand(ConfirmEmail);

        private async Task ConfirmEmail()
        {
        }
    }
}
