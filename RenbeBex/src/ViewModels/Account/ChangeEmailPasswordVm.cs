/*
 * Lets the signed-in user change either their email address or their password; Type ("Email" or
 * "Password") picks which. Each edit of Input reruns the strength check, which sets the hint text,
 * its colour and the private flag that Validate reads. ChangeCommand validates first. It then
 * calls the matching UsersClient update through ServiceCaller. On result code "OPP00" it either
 * clears the saved password and shows the login page, or stores the new address as unactivated and
 * pops the page. Type must be set before the command runs, because OldInput, IsPassword and the
 * switch all read it.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.Services.UserProfileService.Contracts;
using RenbeBex.ViewModels.Account;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.Login.LoginView;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Account
{
    public partial class ChangeEmailPasswordVm: ViewModelBase
    {
        /// <summary>
        /// Holds the typed current password; OldInput returns it only when Type is not "Email".
        /// </summary>
        private string _existInput;
        private string _input;
        private string _inputRetype;
        private string _type;
        private string _passwordHint;
        private Color _passwordHintColor;
        /// <summary>
        /// Only CheckPasswordStrength sets this, and it starts false, so a password change with
        /// Input never edited fails validation.
        /// </summary>
        private bool _isPasswordValid = false;

        public string Input
        {
            get { return _input; }
            set
            {
                // onChanged reruns the strength check on every edit, also in email mode, so the
                // hint and the flag always follow the latest text.
                SetProperty(ref _input, value, onChanged: CheckPasswordStrength);
            }
        }

        public string OldInput
        {
            get
            {
                // In email mode the old value is the cached user's address, so the old-input check
                // in Validate passes without any typed text.
                return Type == "Email" ? SharedStatuses.Ibda.IbdaUser.Email : _existInput;
            } 
            set
            {
                SetProperty(ref _existInput, value);
            }
        }

        public string InputRetype 
        {
            get { return _inputRetype; }
            set
            {
                SetProperty(ref _inputRetype, value);
            }
        }

        public string Type
        {
            get { return _type; }
            set
            {
                SetProperty(ref _type, value);
            }
        }

        private readonly UsersClient _usersClient = new UsersClient();

        /// <summary>
        /// Each read of the property builds a new Command around the same handler.
        /// </summary>
        public Xamarin.Forms.Command ChangeCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    // Validate shows its own alert when it fails, so nothing else happens on that
                    // path.
                    if (await Validate())
                    {
                        ApiResult value = null;
                        // A Type other than "Email" or "Password" matches no case, leaves value
                        // null and ends in the generic error alert below.
                        switch (Type)
                        {
                            case "Email":
                                value =
                                    await ServiceCaller.CallServiceFunction(
                                        async () =>
                                        {
                                            return await _usersClient.UpdateEmailAddressAsync(SharedStatuses.Ibda.IbdaUser.ID, Input);
                                        }, true, TranslateExtension.Translate("Modifying Email..."), null, true);
                                break;

                            case "Password":
                                value =
                                    await ServiceCaller.CallServiceFunction(
                                        async () =>
                                        {
                                            // The current and the new password both go through
                                            // EncryptorHelper.EncryptString before they are sent.
                                            return await _usersClient.UpdatePasswordAsync(new UserLoginData()
                                            {
                                                UserName = SharedStatuses.Ibda.IbdaUser.Username,
                                                CurrentPassword = EncryptorHelper.EncryptString(OldInput),
                                                NewPassword = EncryptorHelper.EncryptString(Input),
                                                UserId = SharedStatuses.Ibda.IbdaUser.ID
                                            });
                                        }, true, TranslateExtension.Translate("Modifying Password ..."), null, true);
                                break;
                        }

                        // Only "OPP00" counts as success; any other code shows the server's
                        // ResultMessage instead.
                        if (value != null && value.ResultCode == "OPP00")
                        {
                            await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Change Successful"), TranslateExtension.Translate("Info"), TranslateExtension.Translate("OK"));
                            if (IsPassword)
                            {
                                // The stored password is cleared and the top pages are replaced
                                // with a new LoginPage, so the next sign-in uses the new password.
                                AppSettings.Password = null;
                                await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage(), 2);
                            }
                            else
                            {
                                // The cached user takes the new address with EmailActivation
                                // false, because the new address has not been confirmed.
                                SharedStatuses.Ibda.IbdaUser.SetPropertye(nameof(SharedStatuses.Ibda.IbdaUser.Email), Input);
                                SharedStatuses.Ibda.IbdaUser.SetPropertye(nameof(SharedStatuses.Ibda.IbdaUser.EmailActivation), false);
                                await SharedStatuses.NavigationService.PopAsync();
                            }

                        }
                        else
                        {
                            // A null result falls back to a generic translated message.
                            await UserDialogs.Instance.NewAlertAsync(value?.ResultMessage ?? TranslateExtension.Translate("Request cannot be sent right now."), TranslateExtension.Translate("Error"),
                                TranslateExtension.Translate("OK"));
                        }
                    }
                });
            }
        }

        public bool IsPassword
        {
            get { return Type == "Password"; }
        }

        /// <summary>
        /// Adds every failed rule to one message, so the user sees all problems in a single alert;
        /// returns true only while the message stays empty.
        /// </summary>
        private async Task<bool> Validate()
        {
            string message = "";
            if (string.IsNullOrWhiteSpace(OldInput))
            {
                message += TranslateExtension.Translate("* You must enter the old password \r\n");
            }
                      
                if (string.Compare(InputRetype, Input, IsPassword ? StringComparison.Ordinal : StringComparison.InvariantCultureIgnoreCase) != 0)
            {                
                 var typeEntry =   
                        IsPassword ? TranslateExtension.Translate("Password") : TranslateExtension.Translate("E-mail");
                    message += string.Format(TranslateExtension.Translate("* The same value must be entered for {0}\r\n and {1} confirm"), typeEntry,typeEntry);

            }

            // The email format rule applies only in email mode.
            if (!IsPassword && !RenbeBex.Behaviors.Validator.ValidEmailAddress.Invoke(Input))
            {
                message += TranslateExtension.Translate("* Make sure you enter the email correctly.");
            }

            // Uses the flag left by the last CheckPasswordStrength run, that is, by the last
            // change to Input.
            if (!_isPasswordValid && IsPassword)
            {
                message += TranslateExtension.Translate("* Correct password must be entered");
            }

            bool isValid = message == "";
            if (!isValid)
            {
                await UserDialogs.Instance.NewAlertAsync(message, TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("OK"));
            }

            return isValid;
        }

        /// <summary>
        /// Empty input or fewer than 7 characters gives a red hint and invalid. Otherwise one point
        /// each for length of at least 12, a digit, a letter, and a symbol-pattern match. For
        /// example, "abc12345" has 8 characters, a digit and letters, so it scores 2 and shows
        /// "Good Password".
        /// </summary>
        private void CheckPasswordStrength()
        {
            sbyte score = 0;

            if (string.IsNullOrEmpty(Input))
            {
                PasswordHint = TranslateExtension.Translate("Please enter password.");
                PasswordHintColor = Color.Red;
                _isPasswordValid = false;

                return;
            }

            if (Input.Length < 7)
            {
                PasswordHint = TranslateExtension.Translate("Password must have more than 7 characters.");
                PasswordHintColor = Color.Red;
                _isPasswordValid = false;

                return;
            }

            if (Input.Length >= 12)
            {
                score++;
            }

            if (Regex.IsMatch(Input, @"\d+"))
            {
                score++;
            }

            if (Regex.IsMatch(Input, @"[a-z]") || Regex.IsMatch(Input, @"[A-Z]"))
            {
                score++;
            }

            // The leading dot needs some character before the symbol, so in "!abcdefg" the opening
            // "!" adds no point.
            if (Regex.IsMatch(Input, @".[!,@,#,$,%,^,&,*,?,_,~,-,£,(,)]"))
            {
                score++;
            }

            // Every score from 0 to 4 marks the password valid; only the two early returns leave
            // it invalid.
            switch (score)
            {
                case 0:
                    PasswordHint = TranslateExtension.Translate("Weak Password");
                    PasswordHintColor = Color.GreenYellow;
                    _isPasswordValid = true;
                    break;
                case 1:
                    PasswordHint = TranslateExtension.Translate("Accepted Password");
                    PasswordHintColor = Color.LawnGreen;
                    _isPasswordValid = true;
                    break;
                case 2:
                    PasswordHint = TranslateExtension.Translate("Good Password");
                    PasswordHintColor = Color.ForestGreen;
                    _isPasswordValid = true;
                    break;
                case 3:
                    PasswordHint = TranslateExtension.Translate("Very Good Password");
                    PasswordHintColor = Color.Green;
                    _isPasswordValid = true;
                    break;
                case 4:
                    PasswordHint = TranslateExtension.Translate("Excellent Password");
                    PasswordHintColor = Color.DarkGreen;
                    _isPasswordValid = true;
                    break;
            }
        }

        public Color PasswordHintColor
        {
            get { return _passwordHintColor; }
            set { SetProperty(ref _passwordHintColor, value); }
        }
        public string PasswordHint
        {
            get { return _passwordHint; }
            set { SetProperty(ref _passwordHint, value); }
        }
    }
}
