/*
 * Drives a three-step account recovery wizard: pick a recovery method, prove ownership, then set a
 * new password. The user's email or national ID is looked up through the access client, which
 * fills SendCodeRecovery with the user's id, email and mobile, and a private field with the stored
 * birthdate. Depending on the lookup result and the chosen method, a four-number code is sent by
 * email or SMS and checked locally, or the birthdate is compared, or an identity verification
 * request is filed. RecoveryMethodType is shared state set during lookup and method selection;
 * later steps read it to decide which reset call to make.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Globalization;
using Acr.UserDialogs;
using Xamarin.Forms;
using RenbeBex.Views.Login.RecoverAccount;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Login;
using RenbeBex.Helpers;
using RenbeBex.Common;
using RenbeBex.Services.UserProfileService.Client;
using UserProfileGenService;
using RenbeBex.Services;
using RenbeBex.Services.LookupService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Behaviors;

namespace RenbeBex.ViewModels.Login
{
    /// <summary>
    /// Each step advances only through its own command calling base.MoveToNext, so a step's checks
    /// must pass before the wizard moves on.
    /// </summary>
    public class AccountRecoveryVm : NavigableVm
    {
        public override string Title => TranslateExtension.Translate("Account recovery");
        /// <summary>
        /// Three titles, matching the three entries of WizardItems in the same order.
        /// </summary>
        public override string[] StepIndicatorTitles => new[]
        {
            TranslateExtension.Translate("Recovery Method"),
            TranslateExtension.Translate("Recovery"),
            TranslateExtension.Translate("Password Reset")
        };

        /// <summary>
        /// Page types for steps 0, 1 and 2; CurrentIndex refers to positions in this array.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof (_SelectRecoveryMethod)),
            new WizardViewNavigationStatus(typeof (_AccountRecoveryStep)),
            new WizardViewNavigationStatus(typeof (_ResetPassword)),
        };

        /// <summary>
        /// Heading text built by NoIdentityRequestRecoveryCommand and NoIdentityEmailVerify from
        /// the identity type name. It is set without change notification.
        /// </summary>
        public string TestLabel { get; set; }

        /// <summary>
        /// Overrides the generic next action so it forwards to the base navigation only on the last
        /// step (index 2). On steps 0 and 1 it does nothing, so the user cannot skip the lookup,
        /// code or birthdate checks.
        /// </summary>
        public override ICommand MoveToNext => new Command(async parameter =>
        {
            if (CurrentIndex == 2)
            {
                base.MoveToNext.Execute(null);
            }
        });

        #region Services


        /// <summary>
        /// Service clients are created once per view model and reused by every call below.
        /// </summary>
        private readonly CannotAccessClient _accessClient = new CannotAccessClient();
        private readonly IdentityVerificationRequestsClient _identityVerification = new IdentityVerificationRequestsClient();
        private readonly LookupClient _lookupClient = new LookupClient();
        private readonly RecoverUserClient _recoverUserClient = new RecoverUserClient();
        #endregion

        #region Fields
        /// <summary>
        /// Indexes of the three wizard steps, in the same order as WizardItems.
        /// </summary>
        const int SelectRecoveryMethod = 0;
        const int AccountRecoveryStep = 1;
        const int ResetPassword = 2;
        private RecoveryMethod _recoveryMethod = new RecoveryMethod();
        /// <summary>
        /// Code the user types in; compared against _recoveryCode.
        /// </summary>
        private string _recoverySixDigitsCode;
        /// <summary>
        /// Last code generated by NewRecoveryCode and sent to the user. Each resend replaces it, so
        /// only the most recent code matches.
        /// </summary>
        private string _recoveryCode;
        private SendCodeRecovery _sendCodeRecovery = new SendCodeRecovery();
        private string _newPassword;
        private string _newPasswordRepeat;
        private RenbeBex.Models.Login.IdentityRequestData _identityRequestData = new RenbeBex.Models.Login.IdentityRequestData();
        private DateTime _birthdate;
        /// <summary>
        /// Birthdate from the user lookup. It stays null until GetUserByIdentity succeeds, and a
        /// null value never equals Birthdate.
        /// </summary>
        private DateTime? _secretBirthDate;
        private bool _isTermsAccepted;
        private string _newEmail;
        private string _newMobile;
        #endregion

        #region Properties

        public RecoveryMethod RecoveryMethod
        {
            get => _recoveryMethod;
            set => SetProperty(ref _recoveryMethod, value);
        }

        /// <summary>
        /// Plain auto-property, so it raises no change notification. Lookup can set it to
        /// Birthdate, and later steps branch on it.
        /// </summary>
        public RecoveryMethodType RecoveryMethodType { get; set; }

        public SendCodeRecovery SendCodeRecovery
        {
            get => _sendCodeRecovery;
            set => SetProperty(ref _sendCodeRecovery, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Available only when the user has no identity number. After the user confirms in a
        /// dialog, it switches to the identity verification path, prepares nationality data, then
        /// advances. Declining leaves the state unchanged.
        /// </summary>
        public AsyncCommand NoIdentityRequestRecoveryCommand => new AsyncCommand(async () =>
        {
            if (RecoveryMethod.HasNoIdentity)
            {
                var canContinue = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Do you want to recover your account by submitting an identity verification request?"), TranslateExtension.Translate("Confirm"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No"));

                if (canContinue)
                {
                    TestLabel = string.Format(TranslateExtension.Translate("Restore {0} by identity verification"), RecoveryMethod.IdentityType.Name);
                    RecoveryMethodType = RecoveryMethodType.NoIdentity;
                    await SetIdentityInitials();
                    base.MoveToNext.Execute(null);
                }
            }
        });
        /// <summary>
        /// Step 0 entry point. Users without an identity number are looked up by email; everyone
        /// else is looked up by national ID.
        /// </summary>
        public AsyncCommand VerifyAccountIsExistCommand => new AsyncCommand(async () =>
        {
            if (RecoveryMethod.HasNoIdentity)
            {
                await NoIdentityEmailVerify();
            }
            else
            {
                await ValidateNid();
            }
        });
        /// <summary>
        /// Requires a chosen method first. SetRecoveryMethodType sends the code or prepares
        /// identity data, and the wizard advances only if it returns true.
        /// </summary>
        public AsyncCommand HasIdentityMoveNextCommand => new AsyncCommand(async () =>
        {
            if (RecoveryMethod.SelectedRecoveryMethod == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please select an account recovery method."), TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
            }
            else if (await SetRecoveryMethodType())
            {
                base.MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// Converts Arabic-Indic digits to Western digits before validating, so "١٢٣٤" becomes
        /// "1234". The code must be a valid SMS code and equal the last code sent.
        /// Expression-bodied, so every read of this property builds a new command instance, as do
        /// the other command properties.
        /// </summary>
        public ICommand VerifyCodeCommand => new AsyncCommand(async () =>
        {
            RecoverySixDigitsCode = RecoverySixDigitsCode.ConvertArabicNumbersToEnglish();
            var isNumeric = Validator.ValidSmsCode(RecoverySixDigitsCode);
            var isMatch = _recoveryCode == RecoverySixDigitsCode;

            if (isNumeric && isMatch)
            {
                // Move to the next step
                base.MoveToNext.Execute(null);
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please enter the four-digit code sent to you."));
            }
        });
        public string RecoverySixDigitsCode
        {
            get => _recoverySixDigitsCode;
            set => SetProperty(ref _recoverySixDigitsCode, value);
        }

        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }



        public string NewPasswordRepeat
        {
            get => _newPasswordRepeat;
            set => SetProperty(ref _newPasswordRepeat, value);
        }

        /// <summary>
        /// Runs ChangePassword on the final step.
        /// </summary>
        public ICommand ChangePasswordCommand => new AsyncCommand(ChangePassword);
        /// <summary>
        /// Re-sends a fresh code for the Email and Mobile types. For Birthdate, Identity or
        /// NoIdentity it does nothing. Success shows a short confirmation, and each send replaces
        /// the expected code.
        /// </summary>
        public ICommand ResendVerificationCodeCommand => new AsyncCommand(async () =>
        {
            switch (RecoveryMethodType)
            {
                case RecoveryMethodType.Email:
                    if (await SendCodeToEmail())
                    {
                        await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Sent."));
                    }
                    break;
                case RecoveryMethodType.Mobile:
                    if (await SendCodeToMobile())
                    {
                        await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Sent."));
                    }
                    break;
            }
        });
        public RenbeBex.Models.Login.IdentityRequestData IdentityRequestData
        {
            get => _identityRequestData;
            set => SetProperty(ref _identityRequestData, value);
        }

        public ICommand SendIdentityRequestCommand => new AsyncCommand(ConfirmIdentity);
        /// <summary>
        /// Birthdate entered by the user; VerifyBirthdateCommand compares it with the stored value.
        /// </summary>
        public DateTime Birthdate
        {
            get => _birthdate;
            set => SetProperty(ref _birthdate, value);
        }

        /// <summary>
        /// Advances only when the entered date equals the stored birthdate. Both are DateTime
        /// values, so the time part also has to match.
        /// </summary>
        public Command VerifyBirthdateCommand => new Command(async () =>
        {
            if (Birthdate == _secretBirthDate)
            {
                // Move to the next step
                base.MoveToNext.Execute(null);
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please enter the correct date of birth."));
            }
        });

        /// <summary>
        /// Derived from RecoveryMethodType, so bindings see a new value only when they read the
        /// property again.
        /// </summary>
        public bool IsBirthdate => RecoveryMethodType == RecoveryMethodType.Birthdate;

        /// <summary>
        /// New email, mobile and terms acceptance are collected only on the birthdate path and
        /// checked by ValidateBirthdateData.
        /// </summary>
        public string NewEmail
        {
            get => _newEmail;
            set => SetProperty(ref _newEmail, value);
        }
        public bool IsTermsAccepted
        {
            get => _isTermsAccepted;
            set => SetProperty(ref _isTermsAccepted, value);
        }
        public string NewMobile
        {
            get => _newMobile;
            set => SetProperty(ref _newMobile, value);
        }
        #endregion

        #region Action_Methodes

        /// <summary>
        /// Sends the identity verification request only when the form data is valid. On the "OPP00"
        /// result it shows the sent message and replaces the top page with the login page, passing
        /// a count of 2 on Android and 1 elsewhere. The lambda returns 0 only because
        /// CallServiceFunction expects a result.
        /// </summary>
        private async Task ConfirmIdentity()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (await IdentityRequestData.IsValid())
                {
                    var verificationRequest = GetVerificationRequest();
                    var saveRequest = await _identityVerification.SaveVerificationRequestAsync(verificationRequest);

                    if (await SharedCommands.CheckApiResponse(saveRequest, "OPP00", TranslateExtension.Translate("An identity verification request has been sent. Evvalix officials will contact you soon."), null, true, true, TranslateExtension.Translate("Identity Verification")))
                    {
                        // Navigate to login.
                        await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new Views.Login.LoginView.LoginPage(), Device.RuntimePlatform == Device.Android ? 2 : 1);
                    }
                }
                return 0;
            });
        }

        /// <summary>
        /// Maps the form onto the service contract. Both dates use the invariant "M/d/yyyy"
        /// pattern, so 5 March 1990 becomes "3/5/1990" in any UI culture. Each call creates a fresh
        /// RequestGuid. The verification type comes from the chosen identity type, and ModifiedBy
        /// uses whatever user id the lookup stored.
        /// </summary>
        private IdentityVerificationRequests GetVerificationRequest()
        {
            var verificationRequest = new IdentityVerificationRequests
            {
                FirstName = IdentityRequestData.FirstNameArabic,
                SecondName = IdentityRequestData.SecondNameArabic,
                ThirdName = IdentityRequestData.ThirdNameArabic,
                LastName = IdentityRequestData.FourthNameArabic,
                BirthDate = IdentityRequestData.BirthDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                IdentityNumber = IdentityRequestData.IdNumber,
                IdentityCopyUrl = IdentityRequestData.IdImageUrl,
                Nationality = IdentityRequestData.Nationality,
                IdentityExpireDate = IdentityRequestData.IdExpiryDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                QiyasIdentifier = IdentityRequestData.QiyasId,
                NewEmail = IdentityRequestData.Email,
                NewMobile = IdentityRequestData.Mobile,
                RequestGuid = Guid.NewGuid().ToString(),
                UserVerificationType = new LookupValue { Id = RecoveryMethod.IdentityType.Id },
                ModifiedBy = new User { ID = SendCodeRecovery.UserId }
            };
            return verificationRequest;
        }

        /// <summary>
        /// Email lookup for users without an identity number. The type is set to Email before the
        /// lookup because GetUserByIdentity may change it to Birthdate. In that case no email code
        /// is sent, and the wizard advances straight to the birthdate check.
        /// </summary>
        private async Task NoIdentityEmailVerify()
        {
            TestLabel = string.Format(TranslateExtension.Translate("Restore {0} by email"), RecoveryMethod.IdentityType.Name);

            if (Validator.ValidEmailAddress(RecoveryMethod.IdentityValue))
            {
                RecoveryMethodType = RecoveryMethodType.Email;
                SendCodeRecovery.Type = RecoveryMethodType.Email;
                if (await GetUserByIdentity(RecoveryMethod.IdentityValue, AccessWay.Email))
                {
                    if (RecoveryMethodType != RecoveryMethodType.Birthdate)
                        await SendCodeToEmail();

                    base.MoveToNext.Execute(null);
                }
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please enter your mail correctly."), TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
            }
        }

        /// <summary>
        /// National ID lookup. On success it clears any earlier method choice and marks the
        /// identity valid, so the same step can show the method options. It advances immediately
        /// only when the lookup switched to the Birthdate path; otherwise the user picks a method
        /// and continues through HasIdentityMoveNextCommand.
        /// </summary>
        private async Task ValidateNid()
        {
            if (Validator.NationalIdNumber(RecoveryMethod.IdentityValue))
            {
                if (await GetUserByIdentity(RecoveryMethod.IdentityValue, AccessWay.Identity))
                {
                    RecoveryMethod.SelectedRecoveryMethod = null;
                    RecoveryMethod.IsIdentityValid = true;

                    if (RecoveryMethodType == RecoveryMethodType.Birthdate)
                    {
                        base.MoveToNext.Execute(null);
                    }
                }
            }
            else
            {
                await ShowNidValidationError();
            }
        }

        /// <summary>
        /// Looks up the account with the given access way and the entered identity value, under a
        /// busy indicator. The result code "BERR7" sets the Birthdate path whether or not the
        /// response check passes. On a passing response it stores the user's id, email, mobile and
        /// birthdate, which every later send and reset call depends on. The method returns false
        /// when the check fails.
        /// </summary>
        private async Task<bool> GetUserByIdentity(string identityValue, AccessWay accessWay)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var userResponse = await _accessClient.TryAccessMyAccountAsync(accessWay, RecoveryMethod.IdentityValue);
                var response = await SharedCommands.CheckApiResponse(userResponse, "BERR5|BERR6|BERR7", null, TranslateExtension.Translate("User can't be found."), true, false, TranslateExtension.Translate("Find a User"));

                if (userResponse != null && userResponse.ResultCode == "BERR7")
                {
                    RecoveryMethodType = RecoveryMethodType.Birthdate;
                }

                if (response)
                {
                    SendCodeRecovery.UserId = userResponse.ResultObject.ID.GetValueOrDefault();
                    SendCodeRecovery.UserEmail = userResponse.ResultObject.Email;
                    SendCodeRecovery.UserMobile = userResponse.ResultObject.Mobile;
                    _secretBirthDate = userResponse.ResultObject.BirthDate;
                    return true;
                }
                return false;
            }, true, TranslateExtension.Translate("Checking whether the account exists..."));
        }

        /// <summary>
        /// Requires a non-blank password of at least 7 characters that matches its repeat; for
        /// example "abc1234" passes only if NewPasswordRepeat is also "abc1234". On the birthdate
        /// path the extra fields must validate too. If they fail, isBirthDate is false and the
        /// else-if is also false, so nothing is sent and only the validation dialog shows.
        /// </summary>
        private async Task ChangePassword()
        {
            if (!string.IsNullOrWhiteSpace(NewPassword) && NewPassword.Length >= 7 && NewPassword == NewPasswordRepeat)
            {
                var isBirthDate = RecoveryMethodType == RecoveryMethodType.Birthdate;
                if (isBirthDate)
                {
                    isBirthDate = await ValidateBirthdateData();
                }

                if (isBirthDate)
                {
                    await ResetPasswordBirthdate();
                }
                else if (RecoveryMethodType != RecoveryMethodType.Birthdate)
                {
                    await ResetPasswordDefault();
                }
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please make sure the password and the confirmation password match. Remember a password should have at least 7 characters.  "));
            }
        }

        /// <summary>
        /// Checks all three conditions before reporting, joining every failing message into one
        /// alert without separators. It returns true only when none failed.
        /// </summary>
        private async Task<bool> ValidateBirthdateData()
        {
            var validationMessage = "";
            
            if (!Validator.NotNullValidSaudiMobileNumber(NewMobile))
            {
                validationMessage += TranslateExtension.Translate("Please enter a valid mobile number.");
            }
            if (!Validator.ValidEmailAddress(NewEmail))
            {
                validationMessage += TranslateExtension.Translate("Please enter a valid email.");
            }
            if (!IsTermsAccepted)
            {
                validationMessage += TranslateExtension.Translate("Please accept Terms of Use and Privacy Policy.");
            }
            if (validationMessage != "")
            {
                await UserDialogs.Instance.NewAlertAsync(validationMessage, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Birthdate path: one call sets the new email, mobile and password on the account.
        /// UserName is set to the old email before the dialog and then overwritten with NewEmail,
        /// so the login page is prefilled with the new address.
        /// </summary>
        private async Task ResetPasswordBirthdate()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Update password, email and mobile number to user account.
                var upgrade = await _accessClient.UpgradeToAdvancedUserAsync(SendCodeRecovery.UserId, NewEmail, NewMobile, NewPassword);
                if (await SharedCommands.CheckApiResponse(upgrade, "OPP00", null, null, true, true, TranslateExtension.Translate("Change Password")))
                {
                    AppSettings.UserName = SendCodeRecovery.UserEmail;
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Password changed successfully. You can now login to your account with the new password."), TranslateExtension.Translate("Change Password"), TranslateExtension.Translate("OK"));

                    // Back to login.
                    AppSettings.UserName = NewEmail;

                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new Views.Login.LoginView.LoginPage(), Device.RuntimePlatform == Device.Android ? 2 : 1);
                }
                return 0;
            }, true, TranslateExtension.Translate("Change Password"));
        }

        /// <summary>
        /// Code-verified path: resets only the password for the looked-up user id, then prefills
        /// the login user name with the account's email and returns to the login page.
        /// </summary>
        private async Task ResetPasswordDefault()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var resetPassword = await _recoverUserClient.ResetPasswordAsync(SendCodeRecovery.UserId, NewPassword);
                if (await SharedCommands.CheckApiResponse(resetPassword, "OPP00", null, null, true, true, TranslateExtension.Translate("Change Password")))
                {
                    AppSettings.UserName = SendCodeRecovery.UserEmail;
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Password changed successfully. You can now login to your account with the new password."), TranslateExtension.Translate("Change Password"), TranslateExtension.Translate("OK"));
                    // Back to login.
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new Views.Login.LoginView.LoginPage(), Device.RuntimePlatform == Device.Android ? 2 : 1);
                }
                return 0;
            }, true, TranslateExtension.Translate("Change Password"));
        }

        /// <summary>
        /// Shows a type-specific message for an invalid number. Identity types other than Citizen
        /// and Muqeem show no alert.
        /// </summary>
        private async Task ShowNidValidationError()
        {
            switch ((IdentityType)RecoveryMethod.IdentityType.Id)
            {
                case IdentityType.Citizen:
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please make sure the ID number entered is correct."), TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                    break;

                case IdentityType.Muqeem:
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please make sure the entered residency permit number is correct."), TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                    break;
            }
        }

        /// <summary>
        /// Returns true right away on the Birthdate path, since no code is needed there. Id 1 sends
        /// an email code, id 2 an SMS code, and id 3 prepares identity data. The type is recorded
        /// only after a send succeeds, and a failed send returns false so the wizard stays on this
        /// step. Any other id returns true and leaves the type unchanged.
        /// </summary>
        private async Task<bool> SetRecoveryMethodType()
        {
            if (RecoveryMethodType == RecoveryMethodType.Birthdate)
            {
                return true;
            }

            switch (RecoveryMethod.SelectedRecoveryMethod.Id)
            {
                // Email
                case 1:
                    if (await SendCodeToEmail())
                    {
                        SendCodeRecovery.Type = RecoveryMethodType.Email;
                        RecoveryMethodType = RecoveryMethodType.Email;
                    }
                    else return false;
                    break;
                // Mobile
                case 2:
                    if (await SendCodeToMobile())
                    {
                        SendCodeRecovery.Type = RecoveryMethodType.Mobile;
                        RecoveryMethodType = RecoveryMethodType.Mobile;
                    }
                    else return false;
                    break;
                // Identity
                case 3:
                    await SetIdentityInitials();
                    RecoveryMethodType = RecoveryMethodType.Identity;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Prepares nationality data for the identity form according to the identity type. Citizen
        /// and Bedon get one fixed nationality, while Muqeem, GulfCitizen and Visitor get a list
        /// loaded from the lookup service; each case also sets its matching flag. Other types leave
        /// the data unchanged.
        /// </summary>
        private async Task SetIdentityInitials()
        {
            switch ((IdentityType)RecoveryMethod.IdentityType.Id)
            {
                //Citizen
                case IdentityType.Citizen:
                    IdentityRequestData.Nationality = new LookupValue { Id = 1, Name = TranslateExtension.Translate("Saudi Arabia") };
                    IdentityRequestData.IsSaudi = true;
                    break;
                //Muqeem
                case IdentityType.Muqeem:
                    IdentityRequestData.Nationalities = await LoadNationalities();
                    IdentityRequestData.IsMuqeem = true;
                    break;
                //.Bedon
                case IdentityType.Bedon:
                    IdentityRequestData.Nationality = new LookupValue { Id = 0, Name = TranslateExtension.Translate("Ghoneimia") };
                    IdentityRequestData.IsBedon = true;
                    break;
                //Gulf
                case IdentityType.GulfCitizen:
                    IdentityRequestData.Nationalities = await LoadGulfNationalities();
                    IdentityRequestData.IsGulf = true;
                    break;
                // Visitor
                case IdentityType.Visitor:
                    IdentityRequestData.Nationalities = await LoadNationalities();
                    IdentityRequestData.IsVisitor = true;
                    break;
            }
        }

        /// <summary>
        /// Returns the GCC nationality list, or null when the service returns no response.
        /// </summary>
        private async Task<List<LookupValue>> LoadGulfNationalities()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var gulfNationalities = await _lookupClient.GetNationalitiesGCCAsync();
                return gulfNationalities?.ResultObject;
            }, true, "Load lookups...");
        }

        /// <summary>
        /// Returns the full nationality list, or null when the service returns no response.
        /// </summary>
        private async Task<List<LookupValue>> LoadNationalities()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var countries = await _lookupClient.GetNationalitiesAsync();
                return countries?.ResultObject;
            }, true, "Load lookups...");
        }

        /// <summary>
        /// Generates and stores a new code, then asks the service to send it to the stored mobile.
        /// It returns true only on the "OPP00" result. The user id is passed in two argument
        /// positions.
        /// </summary>
        private async Task<bool> SendCodeToMobile()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var sendSms = await _accessClient.RequestPasswordResetByMobileAsync(SendCodeRecovery.UserId, SendCodeRecovery.UserMobile, SendCodeRecovery.UserId, NewRecoveryCode());
                if (await SharedCommands.CheckApiResponse(sendSms, "OPP00", null, null, true, true, TranslateExtension.Translate("Send Verification Code on Mobile.")))
                {
                    return true;
                }
                return false;
            }, true, TranslateExtension.Translate("Send Verification Code on Mobile."));
        }

        /// <summary>
        /// Same as SendCodeToMobile, but the code goes to the stored email address.
        /// </summary>
        private async Task<bool> SendCodeToEmail()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var response = await _accessClient.RequestPasswordResetByEmailAsync(SendCodeRecovery.UserId, SendCodeRecovery.UserEmail, SendCodeRecovery.UserId, NewRecoveryCode());
                if (await SharedCommands.CheckApiResponse(response, "OPP00", null, null, true, true, TranslateExtension.Translate("Send verification code to email address.")))
                {
                    return true;
                }
                return false;
            }, true, TranslateExtension.Translate("Send verification code to email address."));
        }

        /// <summary>
        /// Stores the code before it is sent, so VerifyCodeCommand compares against the latest one.
        /// </summary>
        private string NewRecoveryCode()
        {
            _recoveryCode = SharedCommands.RandomFourNumbers();
            return _recoveryCode;
        }

        #endregion

        /// <summary>
        /// Called by the base class at the end of the wizard; it only shows the shared
        /// end-of-wizard message.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }
    }
}
