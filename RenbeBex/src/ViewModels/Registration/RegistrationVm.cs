/*
 * Runs a five-step sign-up wizard: identity search, account data entry, email code, mobile code
 * and identity verification. MoveToNext branches on CurrentIndex. Some steps call registration
 * services and then move on through base.MoveToNext, and the other steps just advance. Several
 * methods share state: RegistrationUserId, the two secret codes the server returns when it sends a
 * code, and HasIdentity, which SearchByNid sets. The usual order is SearchByNid, then Register
 * followed by SendEmailCode, then ConfirmEmail (which sends the SMS), then ConfirmMobileNumber,
 * and last ConfirmIdentity, which raises IdentityConfirmed and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Registration;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.UserControls;
using RenbeBex.Views.Registration;
using Newtonsoft.Json.Linq;
using UserProfileGenService;
using Xamarin.Essentials;
using Xamarin.Forms;
using User = UserProfileGenService.User;
using AccountType = UserProfileGenService.AccountType;

namespace RenbeBex.ViewModels.Registration
{
    /// <summary>
    /// Wizard view model for new accounts. The index constants below must match the positions in
    /// WizardItems, because MoveToNext compares CurrentIndex against them.
    /// </summary>
    public class RegistrationVm : NavigableVm
    {
        /// <summary>
        /// Positions of the five wizard pages in WizardItems, from 0 to 4. MoveToNext switches on
        /// the search, data and mobile indexes. The email and identity indexes fall through to the
        /// default branch.
        /// </summary>
        public const int NidSearchValidationIndex = 0;
        public const int RegistrationDataIndex = 1;
        public const int EmailConfirmationIndex = 2;
        public const int MobileConfirmationIndex = 3;
        public const int IdentityVerificationIndex = 4;

        /// <summary>
        /// Service clients are created once per view model and reused by every step.
        /// </summary>
        private readonly IdentityVerificationClient _identityVerification = new IdentityVerificationClient();
        private readonly LookupsClient _lookupsClient = new LookupsClient();
        private readonly RegistrationIdentityVerificationRequestsClient _registrationIdentityVerificationRequestsClient =
            new RegistrationIdentityVerificationRequestsClient();
        private readonly RegisterationClient _registrationService = new RegisterationClient();
        /// <summary>
        /// Codes the user types into the email and mobile pages. They are compared with
        /// _secretEmailCode and _secretSmsCode.
        /// </summary>
        private string _emailVerificationCode;
        private string _mobileVerificationCode;
        private string _nidTextSearch;
        private NoIdentityVerificationData _noIdentityVerificationData = new NoIdentityVerificationData();
        private RegistrationData _registrationData = new RegistrationData();
        /// <summary>
        /// Codes returned by the send-email and send-SMS calls. Confirmation only succeeds when the
        /// stored code is non-empty and equals the typed code exactly.
        /// </summary>
        private string _secretEmailCode;
        private string _secretSmsCode;
        private LookupValue _service;
        private List<LookupValue> _services;
        private VerificationData _verificationData = new VerificationData();
        /// <summary>
        /// Server-side id of the account being registered. SendEmailCode sets it from the email
        /// lookup, ConfirmMobileNumber may overwrite it from the activation result, and
        /// GetMuqeemData or GetCitizenData replace it with the signed-in user's ID on the
        /// confirmation page. It is a field so that long.TryParse can write to it directly.
        /// </summary>
        public long RegistrationUserId;

        public RegistrationVm()
        {
            // Editing is switched on from construction.
            IsEditEnabled = true;
        }

        public override string Title => TranslateExtension.Translate("Registration");


        /// <summary>
        /// Three titles for the step indicator, while WizardItems lists five pages.
        /// </summary>
        public override string[] StepIndicatorTitles =>
            new[]
            {
                TranslateExtension.Translate("Enter identity"),
                TranslateExtension.Translate("Sign up"),
                TranslateExtension.Translate("Verification")
            };

        /// <summary>
        /// Builds a new array on every read. Its order fixes which page each index constant refers
        /// to.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_NidSearchValidation), true),
            new WizardViewNavigationStatus(typeof(_RegistrationData), true),
            new WizardViewNavigationStatus(typeof(_EmailConfirmation)),
            new WizardViewNavigationStatus(typeof(_MobileConfirmation)),
            new WizardViewNavigationStatus(typeof(_IdentityVerification), true)
        };

        public string NidTextSearch
        {
            get => _nidTextSearch;
            set => SetProperty(ref _nidTextSearch, value);
        }


        /// <summary>
        /// Every read returns a new Command. The parameter passed to Execute only matters at the
        /// search step, where SearchByNid reads it.
        /// </summary>
        public override ICommand MoveToNext
        {
            get
            {
                return new Command(async parameter =>
                {
                    switch (CurrentIndex)
                    {
                        case NidSearchValidationIndex:
                            // SearchByNid decides whether to advance, so no base call is made
                            // here.
                            await SearchByNid(parameter);
                            break;
                        case RegistrationDataIndex:
                            // Register advances the wizard itself when it succeeds. The email code
                            // is only requested after that advance and a 100 ms wait, and nothing
                            // is sent when registration fails.
                            if (await Register())
                            {
                                await Task.Delay(100);
                                await SendEmailCode();
                            }

                            break;
                        // Mobile confirmation advances only after the code matches and activation
                        // succeeds.
                        case MobileConfirmationIndex:
                            await ConfirmMobileNumber();
                            break;
                        // The email and identity pages land here and advance without checks. Email
                        // confirmation runs through ConfirmEmailCommand and identity confirmation
                        // through ConfirmIdentityCommand.
                        default:
                            base.MoveToNext.Execute(null);
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Hides the base class commands with `new`. Each read wraps SendSms or SendEmailCode in a
        /// fresh AsyncCommand.
        /// </summary>
        public new ICommand ResendSmsCodeCommand => new AsyncCommand(SendSms);
        public new ICommand ResendEmailCodeCommand => new AsyncCommand(SendEmailCode);

        public ICommand ConfirmIdentityCommand => new AsyncCommand(ConfirmIdentity);

        /// <summary>
        /// When true, ConfirmMobileNumber ends the flow with a sign-out notice and pops the page.
        /// It does not move on to the identity step.
        /// </summary>
        public bool MobileIsLastStep { get; set; }

        public NoIdentityVerificationData NoIdentityVerificationData
        {
            get => _noIdentityVerificationData;
            set => SetProperty(ref _noIdentityVerificationData, value);
        }

        public VerificationData VerificationData
        {
            get => _verificationData;
            set => SetProperty(ref _verificationData, value);
        }

        public RegistrationData RegistrationData
        {
            get => _registrationData;
            set => SetProperty(ref _registrationData, value);
        }

        public string EmailVerificationCode
        {
            get => _emailVerificationCode;
            set => SetProperty(ref _emailVerificationCode, value);
        }

        public string MobileVerificationCode
        {
            get => _mobileVerificationCode;
            set => SetProperty(ref _mobileVerificationCode, value);
        }

        /// <summary>
        /// True when the search step received a null parameter. It picks the branch in
        /// ConfirmIdentity and the RegistrationType sent by Register (1 when true, 2 when false).
        /// </summary>
        public bool HasIdentity { get; set; }

        /// <summary>
        /// Compares the typed SMS code with the stored one. On a match it starts the mobile update
        /// and the activation call together and waits for both, but only the activation response
        /// decides success or failure.
        /// </summary>
        private async Task ConfirmMobileNumber()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (!string.IsNullOrEmpty(_secretSmsCode) && _secretSmsCode == MobileVerificationCode)
                {
                    UsersClient changePasswordClient = new UsersClient();
                    Task<ApiResult> changeMobileNumberTask =
                        changePasswordClient.UpdateMobileForAPIAsync(RegistrationUserId, RegistrationData.MobileNumber, true,
                            RegistrationUserId);
                    Task<ApiResultG<string>> markActivatedTask = _registrationService.ActivateByMobileAsync(RegistrationUserId);
                    await Task.WhenAll(changeMobileNumberTask, markActivatedTask);
                    var changeMobileNumberResponse = changeMobileNumberTask.Result;
                    ApiResultG<string> markActivatedResponse = markActivatedTask.Result;

                    // "OPP00" is the only code accepted for activation.
                    if (await SharedCommands.CheckApiResponseShort(markActivatedResponse, "OPP00"))
                    {
                        if (markActivatedResponse != null)
                            long.TryParse(markActivatedResponse.ResultObject.Split(',')[0], out RegistrationUserId);
                        if (MobileIsLastStep)
                        {
                            await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate(
                                "You will be signed out now and you can log in to your account and then verify your identity to complete registration."),
                                TranslateExtension.Translate("Complete the registration"),
                                TranslateExtension.Translate("OK"));
                            await SharedStatuses.NavigationService.PopAsync();
                        }
                        else
                        {
                            // Copies nationality and birth date into both identity models before
                            // advancing, so the identity page starts with values already entered
                            // during registration.
                            VerificationData.Nationality = RegistrationData.Nationality;
                            VerificationData.BirthDate = RegistrationData.DateOfBirth;
                            NoIdentityVerificationData.Nationality = RegistrationData.Nationality;
                            NoIdentityVerificationData.BirthDate = RegistrationData.DateOfBirth;
                            base.MoveToNext.Execute(null);
                        }
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync(markActivatedResponse.ResultMessage,
                            TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                    }
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        TranslateExtension.Translate("The code you entered is incorrect."),
                        TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                }

                return 0;
            }, true, TranslateExtension.Translate("Verifying..."));
        }

        /// <summary>
        /// Only one model is validated, chosen by HasIdentity. If the chosen model fails IsValid,
        /// nothing is sent. With an identity, the first digit of the identity number picks the
        /// service: "1" goes to citizen verification and "2" to Muqeem verification. Any other
        /// first digit, or a null number, sends nothing.
        /// </summary>
        private async Task ConfirmIdentity()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (!HasIdentity && await NoIdentityVerificationData.IsValid())
                {
                    await SendGulfBedonVisitorVerification();
                }
                else if (HasIdentity && await VerificationData.IsValid())
                {
                    // On the confirmation page the identity number comes from VerificationData
                    // rather than from the search field.
                    if (VerificationData.IsInConfirmationPage) NidTextSearch = VerificationData.NationalId;
                    if (NidTextSearch != null && NidTextSearch.StartsWith("1"))
                        await ConfirmCitizenIdentity();
                    else if (NidTextSearch != null && NidTextSearch.StartsWith("2"))
                        await ConfirmMuqeemIdentity();
                }

                return 0;
            });
        }

        /// <summary>
        /// Sends the Muqeem data and treats "VER01" as success, showing the translated success
        /// message. On success it sets verification type 3 on the signed-in user when on the
        /// confirmation page, then raises the confirmed event and pops the page.
        /// </summary>
        private async Task ConfirmMuqeemIdentity()
        {
            var user = GetMuqeemData();
            if (await SharedCommands.CheckApiResponse(await _identityVerification.VerifyMuqeemAsync(user), "VER01",
                TranslateExtension.Translate("The identity has been verified and the account has been activated, you can now log in. Please save the account information, the password, the email and the mobile number registered in the talent portal in a safe place to avoid losing or forgetting.\u00A0As this data is necessary to log in in the future, participate in talent programs, and communicate with you"),
                showSuccessMessage: true,
                serviceDisplayName: TranslateExtension.Translate("Identity Verification")))
            {
                if (VerificationData.IsInConfirmationPage) SharedStatuses.Ibda.IbdaUser.VerificationType = 3;
                await OnIdentityConfirmed();
            }
        }

        /// <summary>
        /// Same flow as ConfirmMuqeemIdentity, but it calls the citizen verification service and
        /// sets verification type 2.
        /// </summary>
        private async Task ConfirmCitizenIdentity()
        {
            var user = GetCitizenData();
            if (await SharedCommands.CheckApiResponse(await _identityVerification.VerifyCitizenDataAsync(user), "VER01",
                TranslateExtension.Translate("The identity has been verified and the account has been activated, you can now log in. Please save the account information, the password, the email and the mobile number registered in the talent portal in a safe place to avoid losing or forgetting.\u00A0As this data is necessary to log in in the future, participate in talent programs, and communicate with you"),
                showSuccessMessage: true,
                serviceDisplayName: TranslateExtension.Translate("Identity Verification")))
            {
                if (VerificationData.IsInConfirmationPage) SharedStatuses.Ibda.IbdaUser.VerificationType = 2;
                await OnIdentityConfirmed();
            }
        }

        /// <summary>
        /// Files a manual verification request for users without an identity. Any of the four codes
        /// separated by '|' counts as success. On success the user's verification type is set to
        /// the chosen category id when on the confirmation page and the category is not null.
        /// </summary>
        private async Task SendGulfBedonVisitorVerification()
        {
            var dataModel = NoIdntityVerificationData();
            var response = await _registrationIdentityVerificationRequestsClient.InsertAsync(dataModel);
            if (await SharedCommands.CheckApiResponse(response,
                "OPP00|RES00|RES-1|RES02",
                "إن طلبك لفتح حساب في موقع البوابة معلق لدى خدمة العملاء لحين التحقق من بيانات وثائقك، وحال نجاح التحقق سيتم اعلامك بالبريد الالكتروني",
                showSuccessMessage: true))
            {
                if (VerificationData.IsInConfirmationPage)
                    if (NoIdentityVerificationData?.Category != null)
                        SharedStatuses.Ibda.IbdaUser.VerificationType = NoIdentityVerificationData.Category.Id;

                await OnIdentityConfirmed();
            }
        }

        /// <summary>
        /// Side effect: on the confirmation page this overwrites RegistrationUserId with the
        /// signed-in user's ID, so later calls also use that id.
        /// </summary>
        private User GetMuqeemData()
        {
            if (VerificationData.IsInConfirmationPage) RegistrationUserId = SharedStatuses.Ibda.IbdaUser.ID;
            return new User
            {
                FirstName = VerificationData.FirstNameArabic,
                SecondName = VerificationData.SecondNameArabic,
                ThirdName = VerificationData.ThirdNameArabic,
                FamilyName = VerificationData.FourthNameArabic,
                ResidenceCity = VerificationData.City,
                IqamaID = VerificationData.NationalId,
                Nationality = VerificationData.Nationality,
                BirthDate = VerificationData.BirthDate,
                BirthDateHijri = SharedCommands.HijriDate(VerificationData.BirthDate),
                ResidenceCountry = VerificationData.ResidenceCountry,
                ID = RegistrationUserId,
                UpdatedBy = new User {ID = RegistrationUserId}
            };
        }

        /// <summary>
        /// Builds a complete User. Name, city and birth data come from VerificationData, several
        /// fields from the signed-in user when there is one, and the rest from fixed defaults.
        /// baseUser may be null, which the ?. accesses allow for, but on the confirmation page its
        /// ID is read directly.
        /// </summary>
        private User GetCitizenData()
        {
            // Types falls back to a one-item list holding the registration user type id, or 0.
            // Gender parses as baseUser?.Gender ?? (Sex id == 1), because == binds tighter than
            // ??. YakeenID is the numeric identity, so "1023456789" gives 1023456789 and any text
            // that is not a number gives 0.
            var baseUser = SharedStatuses.Ibda.IbdaUser;
            if (VerificationData.IsInConfirmationPage) RegistrationUserId = baseUser.ID;
            return new User
            {
                UpdatedBy = new User {ID = RegistrationUserId},
                ID = RegistrationUserId,

                FirstName = VerificationData.FirstNameArabic,
                SecondName = VerificationData.SecondNameArabic,
                ThirdName = VerificationData.ThirdNameArabic,
                FamilyName = VerificationData.FourthNameArabic,
                ResidenceCity = VerificationData.City,
                BirthDate = VerificationData.BirthDate,
                BirthDateHijri = SharedCommands.HijriDate(VerificationData.BirthDate),
                ResidenceOtherCity = VerificationData.ResidenceOtherCity ?? "",
                ResidenceCountry = VerificationData.ResidenceCountry ?? new LookupValue {Id = 1},
                Nationality = new LookupValue {Id = 1},
                SubtribeName = "",
                FullName = "",
                BirthCountry = new LookupValue {Id = 1},
                Age = 0,
                IsAlive = true,
                ResidenceArea = new LookupValue {Id = 1},
                PostalCode = 0,
                MailBoxNumber = 0,
                HomePhone = "",
                Fax = "",
                IsYakeen = true,
                IsMuqeem = true,
                IqamaID = "",
                IqamaIssuePlace = "",
                IqamaIssueDate = "",
                IqamaExpirationDate = "",
                VerificationType = 0,
                VerificationDate = DateTime.Today,
                IsSaudiMother = true,
                MobileActivation = true,
                EmailActivation = true,
                AccountType = new AccountType(),
                AccountActivation = true,
                IsActiveDirectoryEnabled = true,
                ActiveDirectoryGuid = "",
                ActivationByID = 0,
                Activation = UserActivation._0,
                UserPassportNumber = "",
                UserPassportExpireDate = "",
                CreatedBy = null,
                Temp = "",
                PersonalImageUrl = "",
                LastLoginDate = DateTime.Today,
                LastUpdated = DateTime.Today,
                SchoolMinistryID = 0,
                ClassID = 0,
                Username = "",
                Password = "",
                Email = "",
                Mobile = "",
                EmailActivationCode = "",
                MobileActivationCode = "",
                Types = baseUser?.Types ?? new List<int> {RegistrationData?.UserType.Id ?? 0},
                OtherType = "",
                Updated = DateTime.Today,
                IsCollaborator = true,
                IsResidenceConFirm = true,
                IsEmailActivated = true,
                ServiceYouWishToRegister = 0,
                RegistrationType = 0,
                Created = DateTime.Today,

                // Yakeen part
                BirthPlace = baseUser?.BirthPlace ?? "",
                EnglishFullName = baseUser?.EnglishFullName ?? "",
                EnglishFamilyName = baseUser?.EnglishFamilyName ?? "",
                EnglishThirdName = baseUser?.EnglishThirdName ?? "",
                YakeenExpirationHijriDate = baseUser?.YakeenExpirationHijriDate ?? "",
                YakeenIssueHijriDate = baseUser?.YakeenIssueHijriDate ?? "",
                YakeenIssuePlace = baseUser?.YakeenIssuePlace ?? "",
                Gender = baseUser?.Gender ?? RegistrationData?.Sex?.Id == 1,
                EnglishSecondName = baseUser?.EnglishSecondName ?? "",
                EnglishFirstName = baseUser?.EnglishFirstName ?? "",
                YakeenID = long.TryParse(VerificationData.NationalId, out var parsedNationalId) ? parsedNationalId : 0
            };
        }

        /// <summary>
        /// Maps NoIdentityVerificationData into a verification request. Category must be set before
        /// this runs, because its Id is read without a null check. A missing image URL becomes "NO
        /// Data".
        /// </summary>
        private RegistrationIdentityVerificationRequests NoIdntityVerificationData()
        {
            var result = new RegistrationIdentityVerificationRequests
            {
                BirthDate = NoIdentityVerificationData?.BirthDate.ToString(),
                CreatedOn = DateTime.Today,
                FirstName = NoIdentityVerificationData.FirstNameArabic,
                SecondName = NoIdentityVerificationData.SecondNameArabic,
                ThirdName = NoIdentityVerificationData.ThirdNameArabic,
                LastName = NoIdentityVerificationData.FourthNameArabic,
                FirstNameEn = NoIdentityVerificationData.FirstNameEnglish,
                SecondNameEn = NoIdentityVerificationData.SecondNameEnglish,
                ThirdNameEn = NoIdentityVerificationData.ThirdNameEnglish,
                LastNameEn = NoIdentityVerificationData.FourthNameEnglish,
                IdentityCopyUrl = NoIdentityVerificationData.IdImageUrl ?? "NO Data",
                IdentityNumber = NoIdentityVerificationData.IdNumber,
                Nationality = NoIdentityVerificationData.Nationality ?? new LookupValue(),
                QiyasIdentifier = NoIdentityVerificationData.QiyasId,
                UserVerificationType = new LookupValue {Id = NoIdentityVerificationData.Category.Id},
                RegistrationID = RegistrationUserId,
                RegistrationIdentityVerificationRequestsStatus = new LookupValue {Id = 1},
                IdentityExpireDate = NoIdentityVerificationData.IdExpiryDate?.ToString()
            };
            // On the confirmation page the request is tied to the signed-in user instead of
            // RegistrationUserId.
            if (NoIdentityVerificationData.IsInConfirmationPage)
                result.RegistrationID = SharedStatuses.Ibda.IbdaUser.ID;
            return result;
        }

        /// <summary>
        /// Confirmation for the email page runs here, not through MoveToNext.
        /// </summary>
        public ICommand ConfirmEmailCommand => new AsyncCommand(ConfirmEmail);

        /// <summary>
        /// If the typed code matches, it marks the email as activated. It shows an error only for a
        /// non-null response whose code is not "OPP00". A null response or "OPP00" advances to the
        /// mobile page and sends the SMS code.
        /// </summary>
        private async Task ConfirmEmail()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (!string.IsNullOrEmpty(_secretEmailCode) && _secretEmailCode == EmailVerificationCode)
                {
                    var markActivatedResponse =
                        await _registrationService.UpdateRegisterationEmailActivatedAsync(RegistrationUserId,
                            RegistrationData.Email);
                    if (markActivatedResponse != null && markActivatedResponse.ResultCode != "OPP00")
                        await UserDialogs.Instance.NewAlertAsync(markActivatedResponse.ResultMessage,
                            TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                    else
                    {
                        base.MoveToNext.Execute(null);
                        await SendSms();
                    }
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        TranslateExtension.Translate("The code you entered is incorrect."),
                        TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                }

                return 0;
            }, true, TranslateExtension.Translate("Verifying..."));
        }

        /// <summary>
        /// Looks up the registration by email to get RegistrationUserId. It fills the mobile number
        /// from the server record when the user left it blank, and stores the emailed code as
        /// _secretEmailCode.
        /// </summary>
        private async Task SendEmailCode()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var userResponse = await _registrationService.GetByEmailAsync(RegistrationData.Email);
                if (await SharedCommands.CheckApiResponse(userResponse,
                    "OPP00|RES00|RES-1|RES02"))
                {
                    // A null server ID becomes 0.
                    RegistrationUserId = userResponse.ResultObject.ID ?? 0;
                    if (!Validator.IsFilled(RegistrationData.MobileNumber))
                        RegistrationData.MobileNumber = userResponse.ResultObject.Mobile;

                    // If the email is already activated, MoveToNext runs from the email page,
                    // whose default branch advances to the mobile page. The email send below still
                    // runs afterwards.
                    if (userResponse.ResultObject.IsEmailActivated != null)
                        if (userResponse.ResultObject.IsEmailActivated.Value)
                        {
#pragma warning disable 4014
                            MoveToNext.Execute(null);
#pragma warning restore 4014
                        }

                    var sendEmailResponse =
                        await _registrationService.SendEmailToActivateEmailAsync(RegistrationData.Email);
                    if (await SharedCommands.CheckApiResponse(sendEmailResponse,
                        "OPP00|RES00|RES-1|RES02"))
                        _secretEmailCode = sendEmailResponse.ResultObject;
                }

                return 0;
            }, true, TranslateExtension.Translate("Send activation code to e-mail ...."));
        }

        /// <summary>
        /// If there is no mobile number, the loading popup is hidden so the prompt can show.
        /// Whatever the user enters is stored before the SMS is requested.
        /// </summary>
        private async Task SendSms()
        {
            if (!Validator.IsFilled(RegistrationData.MobileNumber))
            {
                await LoadingPopup.Hide();
                var dialogResult = await UserDialogs.Instance.PromptAsync(TranslateExtension.Translate(
                    "Enter your mobile number"),
                    TranslateExtension.Translate("Mobile number"), TranslateExtension.Translate("OK"),
                    TranslateExtension.Translate("Cancel"), "", InputType.Number);
                RegistrationData.MobileNumber = dialogResult.Text;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var sendSmsResult =
                    await _registrationService.SendSMSToActivateMobileAsync(RegistrationData.MobileNumber);
                // A failed send shows "Cannot send phone code" and leaves _secretSmsCode
                // unchanged.
                if (await SharedCommands.CheckApiResponse(sendSmsResult,
                    "OPP00|RES00|RES-1|RES02",
                    errorMessage: TranslateExtension.Translate("Cannot send phone code"), showErrorMessage: true))
                    _secretSmsCode = sendSmsResult.ResultObject;

                return 0;
            }, true, TranslateExtension.Translate("Send activation code to mobile ..."));
        }

        /// <summary>
        /// Returns true only when validation passes and the server answers "OPP00". In that case it
        /// shows the success alert and advances the wizard itself. Failed validation returns false
        /// with no alert from here.
        /// </summary>
        private async Task<bool> Register()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = false;
                if (await RegistrationData.Validate())
                {
                    // The email doubles as the username. Gender is true when Sex id is 1, and a
                    // missing user type is sent as type 0.
                    var userModel = new Registeration
                    {
                        Username = RegistrationData.Email,
                        Password = RegistrationData.Password,
                        Email = RegistrationData.Email,
                        Gender = RegistrationData.Sex?.Id == 1,
                        BirthDate = RegistrationData.DateOfBirth,
                        BirthDateHijri = SharedCommands.HijriDate(RegistrationData.DateOfBirth),
                        Nationality = RegistrationData.Nationality,
                        Mobile = RegistrationData.MobileNumber,
                        Types = new List<int> {RegistrationData.UserType?.Id ?? 0},
                        OtherType = RegistrationData.UserTypeText,
                        RegistrationType = HasIdentity ? 1 : 2
                    };

                    var yakeenUserResponse = await _registrationService.SaveRegisterationAsync(userModel);
                    if (yakeenUserResponse != null && yakeenUserResponse.ResultCode == "OPP00")
                    {
                        await UserDialogs.Instance.NewAlertAsync(
                            TranslateExtension.Translate("successfully registered."),
                            TranslateExtension.Translate("the registration is done"),
                            TranslateExtension.Translate("OK"));
#pragma warning disable 4014
                        base.MoveToNext.Execute(null);
#pragma warning restore 4014
                        result = true;
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync(yakeenUserResponse.ResultMessage,
                            TranslateExtension.Translate("There was a problem registering"),
                            TranslateExtension.Translate("OK"));
                        result = false;
                    }
                }

                return result;
            }, true, TranslateExtension.Translate("Submission In Progress..."));
        }

        public LookupValue Service
        {
            get => _service;
            set => SetProperty(ref _service, value);
        }
        
        public List<LookupValue> Services
        {
            get => _services;
            set => SetProperty(ref _services, value);
        }

        /// <summary>
        /// A null parameter means the user has an identity number. Any non-null string skips the
        /// search and advances straight away.
        /// </summary>
        private async Task SearchByNid(object parameter)
        {
            HasIdentity = (string) parameter == null;
            RegistrationData.HasIdentity = HasIdentity;
            if (HasIdentity)
            {
                var isExist = await IsUserExist();
                // "CHK01" means an account already exists, so the user stays on this page. Only
                // "ERR01" copies the number into VerificationData and advances. Any other result,
                // including null when validation fails, leaves the page unchanged.
                if (await SharedCommands.CheckApiResponse(isExist, "CHK01", showSuccessMessage: false))
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate(
                        "There is already an account that uses the same ID / residence number.\u00A0To recover your account, exit the registration page and click the\u00A0'I cannot log in to my account'\u00A0button\u00A0on the login page.\u00A0"),
                        TranslateExtension.Translate("You already have an account"),
                        TranslateExtension.Translate("OK"));
                else if (isExist?.ResultCode != null && isExist.ResultCode == "ERR01")
                {
                    VerificationData.NationalId = NidTextSearch;
                    base.MoveToNext.Execute(null);
                }
            }
            else
            {
                base.MoveToNext.Execute(null);
            }
        }

        /// <summary>
        /// Returns null, after an alert, when the number fails validation. Otherwise it returns the
        /// server's existence check.
        /// </summary>
        private async Task<ApiResultG<bool>> IsUserExist()
        {
            // Arabic-Indic digits are converted before validating, so digits typed on an Arabic
            // keyboard are accepted.
            NidTextSearch = NidTextSearch.ConvertArabicNumbersToEnglish();
            if (!Validator.NationalIdNumber(NidTextSearch))
            {
                await UserDialogs.Instance.NewAlertAsync(
                    TranslateExtension.Translate("The ID number must be entered correctly."),
                    TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return null;
            }

            // A leading "1" marks the user as Saudi and sets nationality id 1 with the translated
            // "Saudi Arabia" name.
            if (NidTextSearch?.StartsWith("1") ?? false)
            {
                VerificationData.IsSaudi = true;
                RegistrationData.Nationality =
                    new LookupValue {Id = 1, Name = TranslateExtension.Translate("Saudi Arabia")};
            }

            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await _registrationService.CheckIfUserExistByIdentityorEmailAsync(NidTextSearch);
            }, true, TranslateExtension.Translate("search..."));
        }

        /// <summary>
        /// Loads the lookups and shares the nationality list with the verification model. The first
        /// entry is taken as the default residence country before it is removed from
        /// RegistrationData.Nationalities, so the order of these steps matters.
        /// </summary>
        public override async Task BeforeViewModelInitialized()
        {
            await RegistrationData.LoadLookups();
            VerificationData.Nationalities = RegistrationData.Nationalities;
            VerificationData.ResidenceCountries = RegistrationData.Nationalities;
            VerificationData.ResidenceCountry = RegistrationData.Nationalities?.FirstOrDefault();
            if (RegistrationData.Nationalities.Count > 0)
                RegistrationData.Nationalities.RemoveAt(0);
        }
        /// <summary>
        /// Exposes the lookup call as a delegate for the view to invoke.
        /// </summary>
        public System.Func<Task<LookupListResultG>> LoadServices => _lookupsClient.GetServicesRequireRegistrationAsync;

        /// <summary>
        /// Handlers run when identity confirmation succeeds. If several handlers are attached,
        /// Invoke returns only the last handler's task, so only that one is awaited.
        /// </summary>
        public event Func<Task> IdentityConfirmed;

        /// <summary>
        /// Awaits the handlers and then pops the page. Any exception from a handler or from popping
        /// is swallowed, and a throwing handler means the page is not popped.
        /// </summary>
        protected virtual async Task OnIdentityConfirmed()
        {
            try
            {
                if (IdentityConfirmed != null)
                    await IdentityConfirmed?.Invoke();
                await SharedStatuses.NavigationService.PopAsync();
            }
            catch (Exception e)
            {
                // ignored
            }
        }

        /// <summary>
        /// Opens the privacy-agreement page through LinkLauncher.
        /// </summary>
        public Command ShowTermsAndConditionsCommand => new Command(async () =>
        {
            await LinkLauncher.OpenAsync("https://portal.example/Ar/Pages/privacy-agreement.aspx", "");
        });
        /// <summary>
        /// Finishing the wizard only shows the shared end-of-wizard message.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }
    }
}
