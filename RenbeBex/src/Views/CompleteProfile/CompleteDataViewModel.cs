/*
 * Runs a three-step wizard in which the user reviews personal data, edits mobile and social links,
 * and then confirms the mobile with an SMS code. On construction, and again whenever the
 * change-email page closes, LoadData rebuilds a Registeration from the shared user. It also
 * fetches exceptional categories and the user's registration information, and copies the contact
 * fields into SocialData. UpdatePersonalDataCommand validates and posts SocialData, then advances
 * the wizard. ResendSmsCodeCommand posts SocialData again to get a new code, and
 * VerifyMobileBySmsCodeCommand (also run at the end of the wizard) submits the code and resets
 * navigation to a degree-check page.
 */
using RegisterationClient = RenbeBex.Services.TamayuzService.Client.Client.RegisterationClient;
using static RenbeBex.Common.AppSettings;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContentsService;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.LookupService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels;
using RenbeBex.Views.Account.ChangeEmail;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

using static RenbeBex.MarkupExtension.ExtensionMethods;
using static Acr.UserDialogs.UserDialogs;
using static RenbeBex.MarkupExtension.TranslateExtension;
using static RenbeBex.Services.SharedStatuses.Ibda;
using static RenbeBex.Helpers.SharedCommands;

namespace RenbeBex.Views.CompleteProfile
{
    public class CompleteDataViewModel : NavigableVm
    {
        private readonly LookupService _lookupService = new LookupService();
        private readonly RegisterationClient _registrationClient = new RegisterationClient();
        private readonly LookupClient _lookupClient = new LookupClient();
        private readonly UnifiedRegisterationClient unifiedRegisterationClient = new UnifiedRegisterationClient();
        /// <summary>
        /// Captured once, when the view model is built, so IDs and contact defaults come from the
        /// user who was current at that moment. CurrentUser below instead reads the shared user
        /// again on each access.
        /// </summary>
        private readonly RenbeBex.Services.General.Contracts.User currentUser = SharedStatuses.Ibda.IbdaUser;
        private readonly UsersClient _usersClient = new UsersClient();
        /// <summary>
        /// Assigned inside LoadData before its first await, so every validation call made after
        /// loading has started gets this instance.
        /// </summary>
        private CompleteDataValidator _CompleteDataValidator;
        private Registeration _registration;
        private AnnounceDegreeUpdateSocialDTO _socialData;
        private AnnounceDegreeVM _personalData;
        private string _confirmationsmsCode;

        /// <summary>
        /// Each read builds a new Command. Subscribing to Disappearing before the push means that
        /// leaving the change-email page reloads the registration and contact data.
        /// </summary>
        public Command OpenChangeEmailCommand
        {
            get
            {
                return new Command(() =>
                {
                    var page = new ChangeEmailView();
                    page.Disappearing += View_Disappearing;
                    NavigationService.PushAsync(page);
                });
            }
        }
        private void View_Disappearing(object sender, EventArgs e)
        {
            LoadData();
        }
        public CompleteDataViewModel()
        {
            LoadData();
        }
        /// <summary>
        /// BeginInvokeOnMainThread queues the work, so the constructor returns before any data is
        /// present. An exception at any step is caught and ends loading there, leaving the fields
        /// as they were set up to that point.
        /// </summary>
        void LoadData()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    _registration = new Registeration
                    {
                        User = new SystemUser
                        {
                            ID = currentUser.ID,
                            UserID = currentUser.ID,
                            EnglishFullName = currentUser.EnglishFullName,
                            EnglishFamilyName = currentUser.EnglishFamilyName,
                            EnglishFirstName = currentUser.EnglishFirstName,
                            EnglishSecondName = currentUser.EnglishSecondName,
                            EnglishThirdName = currentUser.EnglishThirdName,
                            Nationality = currentUser.Nationality,
                            Mobile = currentUser.Mobile
                        },
                        EmailAddress = currentUser.Email,
                        Mobile = currentUser.Mobile
                    };
                    // These are first seeded from the shared user and then replaced with the
                    // server's values when the registration lookup is found.
                    originalMobile = currentUser.Mobile;
                    originalEmail = currentUser.Email;
                    // Uses the Secondary level (Id 3) and the matching class (Id 11) when the new
                    // Registeration carries no value. The names are translated at load time.
                    _registration.SchoolEducationalLevel = _registration.SchoolEducationalLevel ?? new Services.CommonContracts.LookupValue() { Id = 3, Name = "Secondary".Translate() };
                    _registration.SchoolClass = _registration.SchoolClass ?? new Services.CommonContracts.LookupValue() { Id = 11, Name = "The second secondary".Translate() };

                    _registration.Mobile = currentUser.Mobile;
                    _CompleteDataValidator = new CompleteDataValidator();
                    var ExceptionalCategoriesList = await _lookupClient.GetExceptionalCategoriesAsync();
                    _registration.ExceptionalCategories = ExceptionalCategoriesList.ResultObject.ToList();
                    // Seeded with the user's mobile and empty links, so the edit step has data
                    // even when the lookup below does not return Founded.
                    SocialData = new AnnounceDegreeUpdateSocialDTO
                    {
                        UserId = currentUser.ID,
                        Mobile = currentUser.Mobile,
                        LinkedInProfile = "",
                        Tweeter = "",
                        Website = ""
                    };
                    var resultapi2 = await unifiedRegisterationClient.GetRegisterationInformationAsync(currentUser.ID);

                    // Any code other than Founded stops here. SocialData then keeps its seeded
                    // values, and CurrentPersonalData keeps its previous value, which is null on
                    // the first load.
                    if (resultapi2.ResultCode != GenericAPIResultEnum.Founded.ResultCode) return;
                    CurrentPersonalData = resultapi2.ResultObject;
                    SocialData.Mobile = CurrentPersonalData.Mobile;
                    SocialData.LinkedInProfile = CurrentPersonalData.LinkedinProfileUrl;
                    SocialData.Tweeter = CurrentPersonalData.TweeterUrl;
                    SocialData.Website = CurrentPersonalData.PersonalWebsite;
                    SocialData.Email = CurrentPersonalData.Email;
                    originalMobile = CurrentPersonalData.Mobile;
                    originalEmail = CurrentPersonalData.Email;
                }
                catch (Exception)
                {

                }
            });
        }
        public Services.General.Contracts.User CurrentUser => SharedStatuses.Ibda.IbdaUser;


        // The registration statuses the steps save with (as the Taarrof registration statuses: saved 1, registered 2).
        private static class AppSettings { internal enum RegisterationStatus { Incomplete = 1, Approved = 2 } }
        // The last step's own button confirms the code; reaching the end of the wizard does the same.
        protected override Task EndOfWizard() { VerifyMobileBySmsCodeCommand.Execute(null); return Task.CompletedTask; }
        public override string Title => "تحديث سجل طالب نجوم ";
        /// <summary>
        /// The three titles line up, by position, with the three entries in WizardItems.
        /// </summary>
        public override string[] StepIndicatorTitles => new[] { "Personal Information".Translate(), "تعديل بيانات التواصل", "تأكيد رقم الجوال" };
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_PersonalDataReadOnly)),
            new WizardViewNavigationStatus(typeof(_PersonalDataEdit)),
            new WizardViewNavigationStatus(typeof(_MobileVerification))
        };
        /// <summary>
        /// Holds the code the user types in; verification rejects it only when it is null or empty.
        /// </summary>
        public string ConfirmationSmsCode { get => _confirmationsmsCode; set => SetProperty(ref _confirmationsmsCode, value); }
        public Registeration Registration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }
        public AnnounceDegreeVM CurrentPersonalData
        {
            get => _personalData;
            set => SetProperty(ref _personalData, value);
        }

        public AnnounceDegreeUpdateSocialDTO SocialData
        {
            get => _socialData;
            set => SetProperty(ref _socialData, value);
        }


        /// <summary>
        /// The action depends on CurrentIndex. Index 2 first validates SocialData with group "1"
        /// and then falls into the shared save. Indices 1 and 3 go straight to the confirmation
        /// prompt. Any other index does nothing.
        /// </summary>
        public IAsyncCommand StepSaveCommand => new AsyncCommand(async () =>
        {
            switch (CurrentIndex)
            {
                case 2:
                    {
                        if (!ExtensionMethods.IsDataStepValid(_CompleteDataValidator, SocialData, "1")) return;
                        goto case 1;
                    }
                case 1:
                case 3:
                    {
                        if (!(await UserDialogs.Instance.ConfirmAsync("Do you want to save and complete later?".Translate(), null, "Yeah".Translate(), "No".Translate())))
                            return;
                        await ServiceCaller.CallServiceFunction(async () =>
                        {
                            // Saving part-way marks the status as Incomplete (1);
                            // SendRegistrationCommand uses Approved (2) instead.
                            Registration.RegisterationStatus = new Services.CommonContracts.LookupValue { Id = (int)AppSettings.RegisterationStatus.Incomplete };
                            if (CurrentIndex == 3)
                                Registration.AddAllAttachments();
                            // An ID of 0 means the registration has not been stored yet, so it is
                            // inserted; otherwise it is updated. In both cases CurrentIndex is
                            // passed as the step.
                            var apiresult = Registration.ID == 0
                            ? await _registrationClient.InsertStepAsync(Registration, CurrentIndex)
                            : await _registrationClient.UpdateStepAsync(Registration, CurrentIndex);
                            // The listed statuses are ignored by CheckApiResponse. Only a true
                            // result shows the saved alert and pops the page.
                            if (await SharedCommands.CheckApiResponse<JToken>(apiresult,
                                ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
                            {
                                await ExtensionMethods.NewAlertAsync(UserDialogs.Instance, "The registration data has been saved and you can edit later.".Translate(), okText: "OK".Translate());
                                await NavigationService.PopAsync();
                            }
                            // The 0 is returned only because CallServiceFunction expects a result;
                            // nothing reads it.
                            return 0;
                        });
                        break;
                    }
                default:
                    break;
            }
        });
        /// <summary>
        /// Works like the save branch above, but with no confirmation prompt. It sets the Approved
        /// status and always adds the attachments before inserting or updating.
        /// </summary>
        public ICommand SendRegistrationCommand => new AsyncCommand(async () =>
         {
             await ServiceCaller.CallServiceFunction(async () =>
             {
                 Registration.RegisterationStatus = new Services.CommonContracts.LookupValue { Id = (int)AppSettings.RegisterationStatus.Approved };
                     Registration.AddAllAttachments();
                     var apiresult = Registration.ID == 0
                      ? await _registrationClient.InsertStepAsync(Registration, CurrentIndex)
                      : await _registrationClient.UpdateStepAsync(Registration, CurrentIndex);
                     if (await SharedCommands.CheckApiResponse<JToken>(apiresult, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
                     {
                         await ExtensionMethods.NewAlertAsync(UserDialogs.Instance, "Sent.".Translate(), okText: "OK".Translate());
                         await NavigationService.PopAsync();
                     }
                     return 0;
             });
         });
        /// <summary>
        /// Validation runs inside the service call. Invalid data or a failed API result returns
        /// false, and the server's message is shown only for the API failure. The wizard advances
        /// only when the update succeeds.
        /// </summary>
        public ICommand UpdatePersonalDataCommand => new Command(async () =>
        {
            var updateResponse = await ServiceCaller.CallServiceFunction(async () =>
            {
                if (!ExtensionMethods.IsDataStepValid(_CompleteDataValidator, SocialData, "1")) return false;
                var result = await unifiedRegisterationClient.UpdateMobileAndSocialReferencesAsync(SocialData);
                
                
                if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    return true;
                }
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("خطأ", result.ResultMessage, "إغلاق");
                return false;
            }, loadingMessage: "جاري تحديث البيانات ...");
            if (updateResponse)
            {
                MoveToNext.Execute(null);
            }

        });

        string originalMobile;
        string originalEmail;
        /// <summary>
        /// An empty code shows an alert and returns without calling the service. The DTO carries
        /// the user ID that was captured at construction.
        /// </summary>
        public ICommand VerifyMobileBySmsCodeCommand => new Command(async () =>
        {
            var updateResponse = await ServiceCaller.CallServiceFunction(async () =>
            {
                if (string.IsNullOrEmpty(ConfirmationSmsCode))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("خطأ", "برجاء إدخال كود التحقق أولاً", "إغلاق");
                    return false;
                }
                var dto = new AnnounceDegreeSMSConfirmDTO() { UserId = currentUser.ID, SmsConfirm = ConfirmationSmsCode };
                var result = await unifiedRegisterationClient.UpdateAnnouncementConfirmAsync(dto);
                if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    return true;
                }
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("خطأ", result.ResultMessage, "إغلاق");
                return false;
            }, loadingMessage: "جاري تحديث البيانات ...");
            if (updateResponse)
            {
                // Pops to the root before pushing CheckDegreePage modally, so the wizard pages are
                // cleared off the stack before the new page appears.
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    await RenbeBex.Services.SharedStatuses.NavigationService.PopToRootAsync();
                    await RenbeBex.Services.SharedStatuses.NavigationService.PushModalAsync(new CheckDegreePage());
                    var currentReqIsDegree = EPortDegreesSettings.CurrentRequestIsDegree;
                    return 0;
                });
            }
        });

        /// <summary>
        /// Each call of the returned delegate fetches the Saudi cities again; nothing is cached
        /// here.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadCitiesFunction => async () => await _lookupService.GetSaudiCities();
        /// <summary>
        /// Citizens see the ID-number label; everyone else sees the residency-number label.
        /// </summary>
        public string IdLabel => CurrentUser.IsCitizen? "ID Number".Translate() : "Residency number".Translate();
        /// <summary>
        /// True for any verification type other than SaudiID or MuqeemID. For example, a user
        /// verified by either of those two types gets false and the passport field stays hidden.
        /// </summary>
        public bool IsShowPassport => CurrentUser.VerificationType != (int)RenbeBex.Services.CommonContracts.VerificationType.SaudiID
                                   && CurrentUser.VerificationType != (int)RenbeBex.Services.CommonContracts.VerificationType.MuqeemID;
        public ICommand ShowTermsAndConditionsCommand => new AsyncCommand(async () => { });
        /// <summary>
        /// The bool argument is handed on to SendSmsCode, which does not read it.
        /// </summary>
        public ICommand ResendSmsCodeCommand => new AsyncCommand<bool>(async (arg) => await SendSmsCode(arg));

        /// <summary>
        /// Posts SocialData without running the validator, unlike UpdatePersonalDataCommand. On
        /// success it tells the user to enter the code; on failure it shows the server's message.
        /// </summary>
        public async Task SendSmsCode(object arg)
        {
            var updateResponse = await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = await unifiedRegisterationClient.UpdateMobileAndSocialReferencesAsync(SocialData);
                if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    return true;
                }
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("خطأ", result.ResultMessage, "إغلاق");
                return false;
            }, loadingMessage: "Send verification code...".Translate());
            if (updateResponse)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("تم العملية بنجاح", "برجاء إدخال كود التحقق ", "إغلاق");
            }
        }
        string _secretCode;
    }
}
