/*
 * A Xamarin.Forms view model that loads a student's stored profile, lets one of four sections
 * (education, contact, guardian, bank) be edited on a modal page, and saves only that section back
 * through GlobalUserInfo. Each "open" command fills the lookup lists its section needs, reloads
 * the profile through InitializeDataAsync and pushes StudentDataEdit with an edit type and this
 * same instance, so the page binds straight to UserFullInfo and the selection properties here.
 * Saving reads CurrentEditType to pick the section, copies the view-model selections back into
 * UserFullInfo, and pops the modal when the update reports success. Email and mobile changes go
 * through a separate flow: a send call returns a code held in _currentCode, CodeConfirmPopup
 * collects the user's entry in VerificationCode, and a match triggers the update. TimerIsVisible
 * and CurrentSeconds form a 40-second countdown that blocks new sends after a resend.
 */
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.LookupService;
using RenbeBex.Services.UserProfileService.Client;
using System;
using UserProfileGenService = RenbeBex.Services.UserProfileService.Client;
using Xamarin.Forms;
using RenbeBex.Services.CommonLookups;
using RenbeBex.Services.CommonContracts;
using System.Collections.Generic;
using System.Linq;
using UserDialogs = Acr.UserDialogs.UserDialogs;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.Behaviors;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Yassir;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.Tamyouz.Registration
{
    /// <summary>
    /// Every command handler queues its work with Device.BeginInvokeOnMainThread, so the command
    /// returns at once and bound properties are changed on the UI thread.
    /// </summary>
    public class StudentDataEditVM:NotifyPropertyChange
    {
        /// <summary>
        /// Service clients are created once per view model and reused by every command; several of
        /// them are started together and awaited with Task.WhenAll.
        /// </summary>
        private readonly LookupService _lookupService = new LookupService();
        private readonly LookupClient _lookupClient = new LookupClient();
        private readonly UserBankClient _bankClient = new UserBankClient();
        private readonly LookupsClient _lookupsClient = new LookupsClient() ;
        private readonly YassirClient yassirClient = new YassirClient();

        /// <summary>
        /// The last verification code returned by SendEmailConfirmation or SendMobileConfirmation;
        /// OnComfirmEmail and OnConfirmMobile compare VerificationCode against it.
        /// </summary>
        private string _currentCode;
        /// <summary>
        /// OnSaveData switches on this value to decide which part of UserFullInfo is validated and
        /// which GlobalUserInfo update is called.
        /// </summary>
        public DataEditType CurrentEditType { get; set; }
        /// <summary>
        /// True after an email code is sent and false after a mobile code is sent; it stays null
        /// until the first successful send.
        /// </summary>
        public bool? CurrentConfirmationIsEmail { get; set; }
        private bool _isLocalBank;
        /// <summary>
        /// Set together with IsInternationalBank by the Type setter, so that a bank type with Id 1
        /// or 2 leaves exactly one of the two flags true.
        /// </summary>
        public bool IsLocalBank
        {
            get => _isLocalBank;
            set => SetProperty(ref _isLocalBank, value);
        }

        private bool _isConfirmed;
        /// <summary>
        /// Set to true by the education, contact and guardian open commands and to false inside the
        /// bank command's loading step.
        /// </summary>
        public bool IsConfirmed
        {
            get => _isConfirmed;
            set => SetProperty(ref _isConfirmed, value);
        }


         
        private string _verificationCode;
        /// <summary>
        /// Holds what the user types in CodeConfirmPopup; each start-confirmation command clears it
        /// to null before sending a new code.
        /// </summary>
        public string VerificationCode
        {
            get => _verificationCode;
            set => SetProperty(ref _verificationCode, value);
        }
        private bool _isOtherUserType;
        /// <summary>
        /// Derived from UserType: Id 1 sets it to false and Id 2 sets it to true; any other
        /// selection leaves it unchanged.
        /// </summary>
        public bool IsOtherUserType
        {
            get => _isOtherUserType;
            set => SetProperty(ref _isOtherUserType, value);
        }

        private bool _isInternationalBank;
        private List<LookupValue> _usertypes;

        public bool IsInternationalBank
        {
            get => _isInternationalBank;
            set => SetProperty(ref _isInternationalBank, value);
        }

        

        private string _internationalBankAddress;

        /// <summary>
        /// Backing fields for the lookup lists and their selected items; the lists are filled by
        /// the open commands and the selections are copied into UserFullInfo on save.
        /// </summary>
        private List<LookupValue> _cities;
        private List<LookupValue> _countries;
        private LookupValue _country;
        private List<LookupValue> _localBanks;
        private LookupValue _localBank;
        private List<LookupValue> _degrees;
        private LookupValue _degree;
        private LookupValue _userType;
        private List<LookupValue> _types;
        private List<LookupValue> _titles;
        private LookupValue _type;
        private List<LookupValue> _relativeRelations;
        /// <summary>
        /// _isSaudiMother is the editable flag, and _isSaudiMotherText is the display text the
        /// IsSaudiMother setter derives from it.
        /// </summary>
        private bool _isSaudiMother;
        private string _isSaudiMotherText;
        /// <summary>
        /// The profile loaded by InitializeDataAsync; it is replaced on every reload, so edits that
        /// have not been saved are lost when a command reloads it.
        /// </summary>
        private UserFullInfoParentAndBank _userFullInfoParentAndBank;
        private List<LookupValue> _codes;
        private LookupValue _selectedCode;
        /// <summary>
        /// School data from the Yassir service, used to overwrite the education section when it
        /// carries a positive city id.
        /// </summary>
        private StudentEducationInformation _yassirSchoolInfo;

        public List<LookupValue> Cities
        {
            get => _cities;
            set => SetProperty(ref _cities, value);
        }

        /// <summary>
        /// Country calling codes; entry Id 1 is taken as the default when the contact editor opens.
        /// </summary>
        public List<LookupValue> Codes
        {
            get => _codes;
            set => SetProperty(ref _codes, value);
        }

        /// <summary>
        /// The chosen calling code; its Code string is passed to the mobile send and update calls.
        /// </summary>
        public LookupValue SelectedCode
        {
            get => _selectedCode;
            set => SetProperty(ref _selectedCode, value);
        }

        public List<LookupValue> Countries
        {
            get => _countries;
            set => SetProperty(ref _countries, value);
        }

        public LookupValue Country
        {
            get => _country;
            set => SetProperty(ref _country, value);
        }

        public List<LookupValue> LocalBanks
        {
            get => _localBanks;
            set => SetProperty(ref _localBanks, value);
        }

        public LookupValue LocalBank
        {
            get => _localBank;
            set => SetProperty(ref _localBank, value);
        }

        public List<LookupValue> Degrees
        {
            get => _degrees;
            set => SetProperty(ref _degrees, value);
        }
        public List<LookupValue> UserTypes
        {
            get => _usertypes;
            set => SetProperty(ref _usertypes, value);
        }



        public LookupValue Degree
        {
            get => _degree;
            set => SetProperty(ref _degree, value);
        }

        /// <summary>
        /// Choosing Id 1 or Id 2 flips IsOtherUserType; the list holding these two entries is built
        /// by OnOpenBankForEdit.
        /// </summary>
        public LookupValue UserType
        {
            get => _userType;
            // The callback passed to SetProperty reads the backing field, which already holds the
            // new value, and a null selection matches neither branch.
            set => SetProperty(ref _userType, value, "UserType", () =>
            {
                if (_userType?.Id == 1)
                {
                    IsOtherUserType = false;
                }

                if (_userType?.Id == 2)
                {
                    IsOtherUserType = true;
                }
            });
        }

        public List<LookupValue> BankTypes
        {
            get => _types;
            set => SetProperty(ref _types, value);
        }

        public List<LookupValue> Titles
        {
            get => _titles;
            set => SetProperty(ref _titles, value);
        }

        public LookupValue Type
        {
            get => _type;
            set => SetProperty(ref _type, value, "Type", () =>
            {
                // The message is queued on the main thread, so subscribers receive it after this
                // setter has finished.
                Device.BeginInvokeOnMainThread(() =>
                {
                    MessagingCenter.Send(this, "BankTypeSelected", true);
                });

                // For a local bank, LocalBank is pre-filled from the bank stored on the account
                // when that bank has an ID; otherwise the current LocalBank is kept.
                if (_type?.Id == 1)
                {
                    var bank = UserFullInfo?.userBankAccount?.Bank;
                    if (bank?.ID != null)
                    {
                        LocalBank = new LookupValue() { Name = bank.Name, Id = bank.ID.Value };
                    }
                    IsLocalBank = true;
                    IsInternationalBank = false;
                }
                
                // Selecting the international type does not clear LocalBank, but OnSaveData only
                // copies LocalBank when IsLocalBank is true.
                if (_type?.Id == 2)
                {
                    IsInternationalBank = true;
                    IsLocalBank = false;
                }
            });
        }
        /// <summary>
        /// The setter updates the text before storing the flag, so a binding that reacts to the
        /// flag change already sees the matching text.
        /// </summary>
        public bool IsSaudiMother
        {
            get => _isSaudiMother;
            set
            {
                IsSaudiMotherText = value ? "نعم" : "لا";
                SetProperty(ref _isSaudiMother, value);
            }
        }
        public string IsSaudiMotherText
        {
            get => _isSaudiMotherText;
            set => SetProperty(ref _isSaudiMotherText, value);
        }

        /// <summary>
        /// Exposes the lookup service's kinship method as a delegate, so a consumer can load
        /// relations itself; OnOpenParentForEdit calls the same method directly.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadRelativeRelations
        { get => _lookupService.GetKinshipType; }
        public List<LookupValue> RelativeRelations
        {
            get => _relativeRelations;
            set => SetProperty(ref _relativeRelations, value);
        }
        /// <summary>
        /// Read from shared static state on each access rather than cached, so it reflects
        /// whichever user is currently signed in.
        /// </summary>
        public Services.General.Contracts.User CurrentUser => Services.SharedStatuses.Ibda.IbdaUser;

        /// <summary>
        /// The same instance is used by the edit page through bindings and by the GlobalUserInfo
        /// update calls.
        /// </summary>
        public UserFullInfoParentAndBank UserFullInfo
        {
            get => _userFullInfoParentAndBank;
            set { SetProperty(ref _userFullInfoParentAndBank, value); }
        }

        public StudentEducationInformation YassirSchoolInfo
        {
            get => _yassirSchoolInfo;
            set { SetProperty(ref _yassirSchoolInfo, value); }
        }

        #region Commands

        /// <summary>
        /// Commands are bound by StudentDataEdit and CodeConfirmPopup; each is wired to its private
        /// handler in the constructor.
        /// </summary>
        public Command SaveData { get; set; }
        public Command CancelData { get; set; }
        public Command OpenEducationForEdit { get; set; }
        public Command OpenCommunicationForEdit { get; set; }
        public Command OpenParentForEdit { get; set; }
        public Command OpenBankForEdit { get; set; }

        public Command StartEmailConfirmation { get; set; }
        public Command StartMobileConfirmation { get; set; }
        public Command ResendEmailCodeCommand { get; set; }
        public Command ResendMobileCodeCommand { get; set; }
        public Command ConfirmEmailCommand { get; set; }
        public Command ConfirmSmsCommand { get; set; }
        public Command CloseConfirmCommand { get; set; }

        #endregion

        /// <summary>
        /// Only wires commands; no data is loaded until an open command or InitializeDataAsync
        /// runs.
        /// </summary>
        public StudentDataEditVM()
        {
            SaveData = new Command(OnSaveData);
            OpenEducationForEdit = new Command(OnOpenEducationForEdit);
            OpenCommunicationForEdit = new Command(OnOpenCommunicationForEdit);
            OpenParentForEdit = new Command(OnOpenParentForEdit);
            OpenBankForEdit = new Command(OnOpenBankForEdit);
            StartEmailConfirmation = new Command(OnStartEmailConfirmation);
            StartMobileConfirmation = new Command(OnStartMobileConfirmation);
            ResendEmailCodeCommand = new Command(OnResendEmailCodeCommand);
            ResendMobileCodeCommand = new Command(OnResendMobileCodeCommand);
            ConfirmEmailCommand = new Command(OnComfirmEmail);
            ConfirmSmsCommand = new Command(OnConfirmMobile);
            CloseConfirmCommand = new Command(OnCloseConfirmPopup);
            CancelData = new Command(OnCancel);
            CancelData = new Command(OnCancel);
        }
        /// <summary>
        /// Reloads the profile and the Yassir school data, then derives the page state from them:
        /// the old class id, the educational level, the bank type and the guardian flag, plus
        /// whether the contact mobile and email differ from their confirmed values. If
        /// GetUserInfoAsync returns null, UserFullInfo and the derived state keep their previous
        /// values.
        /// </summary>
        public async Task InitializeDataAsync()
        {
            var userId = CurrentUser.UserId;
            var ibdaId = CurrentUser.ID;
            var result = await GlobalUserInfo.GetUserInfoAsync();

            // The Yassir lookup runs before the null check on the profile, and its result is
            // stored even when the profile could not be loaded.
            YassirSchoolInfo = await GetSchoolFromYasirAsync();

            if (result != null)
            {
                UserFullInfo = result;

                // The education branch runs only when the school and its grade are present; a
                // school without a grade gets no class list and no Yassir overlay.
                if (UserFullInfo.userEducation != null && UserFullInfo.userEducation.School != null && UserFullInfo.userEducation.School.Grade != null)
                {
                    if (UserFullInfo.userEducation.School.Class != null)
                    {
                        // The current class id is kept in OldClassID before any edit, so it
                        // remains available after the user picks another class.
                        UserFullInfo.OldClassID = UserFullInfo.userEducation.School.Class.Id;
                    }
                    // The editor binds EducationalLevel, while School.Grade holds the stored
                    // value; OnSaveData copies it back the other way.
                    UserFullInfo.userEducation.EducationalLevel = UserFullInfo.userEducation.School.Grade;

                    // Classes are loaded for the grade just assigned to EducationalLevel, which is
                    // why this step has to come after that assignment.
                    await UserFullInfo.userEducation.LoadClassesAsync();

                    if (YassirSchoolInfo != null)
                    {
                        // The overlay is applied only when Yassir returned a positive city id; for
                        // example, a city id of 0 leaves the stored school data as it is.
                        if (YassirSchoolInfo.SchoolInfo.SchoolCityId > 0)
                        {
                            MapYassirInfoToEducationInfo(YassirSchoolInfo);
                        }
                    }
                }

                if (UserFullInfo.userBankAccount != null)
                {
                    // A stored type with a positive ID is selected as is; otherwise Id 1 is
                    // chosen, so a new account starts as a local bank.
                    if (UserFullInfo.userBankAccount.BankType.ID > 0)
                    {
                        // Assigning Type runs its setter callback, which sets IsLocalBank and
                        // IsInternationalBank and may pre-fill LocalBank.
                        Type = new LookupValue
                        {
                            Id = UserFullInfo.userBankAccount.BankType.ID,
                            Name = UserFullInfo.userBankAccount.BankType.ArabicName,
                            EnglishName = UserFullInfo.userBankAccount.BankType.EnglishName
                        };
                    }
                    else
                    {
                        Type = new LookupValue { Id = 1 };
                    }

                }
                if (UserFullInfo.userGuardian != null)
                {
                    // A null IsSaudiMother on the profile is normalised to false, while the
                    // editable flag below is read from the guardian record.
                    UserFullInfo.IsSaudiMother = UserFullInfo.IsSaudiMother ?? false;
                    // Comparing with == true maps both null and false to false.
                    IsSaudiMother = UserFullInfo.userGuardian.IsNonSaudiWithSaudiMother == true;
                }

                if (UserFullInfo.UserContact != null)
                {
                    // With no stored country code, the default code is selected and the mobile is
                    // compared without a prefix; otherwise the code and the number are joined
                    // before the comparison.
                    if (string.IsNullOrEmpty(UserFullInfo.UserContact.UserCountryCode))
                    {
                        SelectedCode = new LookupValue { Code="966", Id = 1 };
                        UserFullInfo.UserContact.IsMobileChanged = UserFullInfo.UserContact.Mobile != UserFullInfo.UserContact.ConfirmedMobile;
                    }
                    else
                    {
                        // The confirmed mobile is compared against the code and the number joined
                        // as strings; for example, code "1" with mobile "234" is compared as
                        // "1234".
                        UserFullInfo.UserContact.IsMobileChanged = UserFullInfo.UserContact.UserCountryCode + UserFullInfo.UserContact.Mobile != UserFullInfo.UserContact.ConfirmedMobile;
                    }

                    // IsEmailChanged and IsMobileChanged are true when the current value differs
                    // from the last confirmed one, including when nothing has been confirmed yet.
                    UserFullInfo.UserContact.IsEmailChanged = UserFullInfo.UserContact.Email != UserFullInfo.UserContact.ConfirmedEmail;

                }
            }
        }
        /// <summary>
        /// Saves the section chosen by CurrentEditType. If validation fails or the update returns
        /// false, the modal stays open; on success it is closed.
        /// </summary>
        private void OnSaveData()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                bool done = false;
                switch (CurrentEditType)
                {
                    case DataEditType.Communication:
                        done = await GlobalUserInfo.UpdateContactInfo(UserFullInfo);
                        break;
                    case DataEditType.Education:

                        // The education section requires a class with a positive Id; if none is
                        // chosen, an alert is shown and the save stops before any service call.
                        if (UserFullInfo.userEducation.School.Class == null || UserFullInfo.userEducation.School.Class.Id <= 0)
                        {
                            // The alert is not awaited, and the return right after it stops the
                            // save at once.
                            UserDialogs.Instance.NewAlertAsync("يجب إختيار الصف الدراسي", null, TranslateExtension.Translate("OK"));
                            return;
                        }
                        // Copies the edited level back into School.Grade, reversing the mapping
                        // done in InitializeDataAsync, before the update is sent.
                        UserFullInfo.userEducation.School.Grade = UserFullInfo.userEducation.EducationalLevel;
                        done = await GlobalUserInfo.UpdateEducationInfo(UserFullInfo);
                        break;
                    case DataEditType.Bank:
                        // The IBAN must be non-blank and pass Validator.IsValidIbanNumber;
                        // otherwise nothing is written to the account and no update is sent.
                        if (string.IsNullOrWhiteSpace(UserFullInfo.userBankAccount.IBAN) || !Validator.IsValidIbanNumber(UserFullInfo.userBankAccount.IBAN))
                        {
                            UserDialogs.Instance.NewAlertAsync("يجب إدخال رقم الأيبان بشكل صحيح", null, TranslateExtension.Translate("OK"));
                            return;
                        }

                        // Each view-model selection is copied into the bank account only when it
                        // is set; a null selection keeps the value already stored on the account.
                        if (Type != null)
                        {
                            UserFullInfo.userBankAccount.BankType = new LookUp { ArabicName = Type.Name, ID = Type.Id };
                        }

                        // The bank is replaced only for local accounts, so saving an international
                        // account keeps whatever Bank the account already had.
                        if (IsLocalBank && LocalBank != null)
                        {
                            UserFullInfo.userBankAccount.Bank = new global::UserProfileGenService.Bank()
                            {
                                ID = LocalBank.Id,
                                Name = LocalBank.Name
                            };
                        }
                        if (UserType != null)
                        {
                            UserFullInfo.userBankAccount.FSUserTypeID = UserType.Id;
                            UserFullInfo.userBankAccount.FSUserTypeName = UserType.Name;
                        }
                        if (Degree != null)
                        {
                            UserFullInfo.userBankAccount.EducationalLevel = new LookUp { ArabicName = Degree.Name, ID = Degree.Id };
                        }

                        done = await GlobalUserInfo.UpdateBankInfo(UserFullInfo);

                        break;
                    case DataEditType.Parent:

                        // The flag is written into the guardian record before the update, because
                        // the update sends UserFullInfo as it stands.
                        UserFullInfo.userGuardian.IsNonSaudiWithSaudiMother = IsSaudiMother;

                        done = await GlobalUserInfo.UpdateParentInfo(UserFullInfo);
                        // This alert is awaited, so the modal is closed only after the user
                        // dismisses it.
                        if (done && IsSaudiMother)
                        {
                            await UserDialogs.Instance.NewAlertAsync("جاري مراجعة البيانات التي قمت بتعديلها ومقارنتها بالملفات الثبوتية التي قمت بتحميلها وبمجرد الموافقة عليها، سيتم عرض البيانات الجديدة", null, TranslateExtension.Translate("OK"));
                        }
                        break;
                }

                // With no matching edit type, done stays false and nothing happens.
                if (done)
                {
                    // The shared popup flag is reset before the modal is closed.
                    Services.SharedStatuses.ItemsSelectorIsPopup = false;
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditSaved);
                    await Services.SharedStatuses.NavigationService.PopModalAsync();
                }

            });
        }
        /// <summary>
        /// Closes the editor without saving; RefreshRequired is sent on Application.Current so
        /// listeners can reload, and edits already made to UserFullInfo stay on this instance.
        /// </summary>
        private void OnCancel()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                MessagingCenter.Send(Application.Current, "RefreshRequired");
                Services.SharedStatuses.ItemsSelectorIsPopup = false;

                await Services.SharedStatuses.NavigationService.PopModalAsync();
            });
        }
        /// <summary>
        /// Blocks editing while a class change is waiting for approval; otherwise it reloads the
        /// profile and opens the education editor.
        /// </summary>
        private void OnOpenEducationForEdit()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // A pending request stops the command before any loading indicator is shown,
                    // so there is nothing to hide here.
                    if (UserFullInfo.userEducation.IsClassRequestPendingApproval == true)
                    {
                        await UserDialogs.Instance.NewAlertAsync("لا يمكنك التعديل نظراً لوجود طلب تعديل سابق تحت المعالجة", null, TranslateExtension.Translate("OK"));
                        return;
                    }

                    UserDialogs.Instance.ShowLoading("جاري التحميل");
                    // The profile is reloaded so that EducationalLevel, the class list and the
                    // Yassir overlay are fresh when the page opens.
                    await InitializeDataAsync();
                    IsConfirmed = true;
                    await Services.SharedStatuses.NavigationService.PushModalAsync(new StudentDataEdit(DataEditType.Education, this));
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception e)
                {
                    UserDialogs.Instance.HideLoading();
                }
            });
        }
        /// <summary>
        /// Loads Saudi cities and country codes in parallel, reloads the profile and opens the
        /// contact editor.
        /// </summary>
        private void OnOpenCommunicationForEdit()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsConfirmed = true;

                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        // Both calls are started before either is awaited, so the two requests run
                        // at the same time; Result is read only after WhenAll has finished.
                        var citiesResponse = _lookupClient.GetSaudiCitiesAsync();
                        var countriesCodeResponse = _lookupService.GetCountryCodes();

                        await Task.WhenAll(new Task[] { citiesResponse, countriesCodeResponse });

                        Cities = citiesResponse.Result.ResultObject;
                        Codes = countriesCodeResponse.Result.ResultObject;

                        // The first code with Id 1 is selected; if the list has no such entry,
                        // SelectedCode becomes null.
                        SelectedCode= Codes.FirstOrDefault(a => a.Id == 1);

                        return 0;
                    }, isShowLoading: true, loadingMessage: "جاري تحميل البيانات...");

                    // Runs after the code is selected, and with no stored country code it replaces
                    // the selection with the default code object.
                    await InitializeDataAsync();

                    await Services.SharedStatuses.NavigationService.PushModalAsync(new StudentDataEdit(DataEditType.Communication, this));
                } catch (Exception e)
                {

                }
            }
            );
        }

        /// <summary>
        /// Blocks editing while a Saudi-mother change is waiting for approval; otherwise it loads
        /// educational levels and kinship types, reloads the profile and opens the guardian editor.
        /// </summary>
        private void OnOpenParentForEdit()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (UserFullInfo.userGuardian.IsSaudiMotherPendingApproval == true)
                    {
                        await UserDialogs.Instance.NewAlertAsync("لا يمكنك التعديل نظراً لوجود طلب تعديل سابق تحت المعالجة", null, TranslateExtension.Translate("OK"));
                        return;
                    }

                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        var degreesResponse = _lookupClient.GetEducationalLevelsAsync();
                        await Task.WhenAll(new[] { degreesResponse });

                        Degrees = degreesResponse.Result.ResultObject;

                        return 0;
                    }, isShowLoading: true, loadingMessage: "جاري تحميل البيانات...");

                    // Kinship types are loaded after the loading step has completed, not in
                    // parallel with it.
                    var relativesResponse = await _lookupService.GetKinshipType();

                    RelativeRelations = relativesResponse.ResultObject;

                    IsConfirmed = true;

                    await InitializeDataAsync();
                    await Services.SharedStatuses.NavigationService.PushModalAsync(new StudentDataEdit(DataEditType.Parent, this));

                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// Loads every lookup the bank editor uses in parallel, builds the fixed user-type list,
        /// restores the saved user type and level, then reloads the profile and opens the bank
        /// editor.
        /// </summary>
        private void OnOpenBankForEdit()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        var countriesResponse = _lookupClient.GetCountriesAsync();
                        var citiesResponse = _lookupClient.GetSaudiCitiesAsync();
                        var titlesResponse = _lookupService.GetTitleTypes();
                        var typesResponse = _lookupClient.GetAllBankTypesAsync();
                        var localBanksResponse = _bankClient.GetAllLocalBanksAsync();
                        var degreesResponse = _lookupClient.GetEducationalLevelsAsync();
                        var currentBankResponse = _bankClient.GetUserBankInfoAsync(Services.SharedStatuses.Ibda.IbdaUser.ID);


                        // The seven requests run at the same time, and the result properties are
                        // read only after all of them have completed.
                        await Task.WhenAll(new Task[] { countriesResponse, titlesResponse, typesResponse, localBanksResponse, degreesResponse, currentBankResponse, citiesResponse });

                        Countries = countriesResponse.Result.ResultObject;
                        Titles = titlesResponse.Result.ResultObject;
                        BankTypes = typesResponse.Result.ResultObject;
                        LocalBanks = localBanksResponse.Result.ResultObject;
                        Degrees = degreesResponse.Result.ResultObject;
                        // The user types are fixed in code rather than fetched: Id 1 and Id 2 are
                        // the two values the UserType setter reacts to.
                        UserTypes =  new List<LookupValue> {
                            new LookupValue{ Id = 1, Name = "طالب"},
                            new LookupValue{Id=2,Name= "أخرى"}
                        };

                        IsConfirmed = false;
                        // Assigning UserType runs its callback, so IsOtherUserType follows the
                        // saved FSUserTypeID; an id that is not 1 or 2 gives a null selection.
                        UserType = UserTypes.FirstOrDefault(a => a.Id == UserFullInfo.userBankAccount.FSUserTypeID);
                        // The saved level is matched by ID; with no match, Degree becomes null and
                        // OnSaveData then leaves the account's level unchanged.
                        Degree = Degrees.FirstOrDefault(a => a.Id == UserFullInfo.userBankAccount.EducationalLevel.ID);

                        return 0;
                    }, isShowLoading: true, loadingMessage: "جاري تحميل البيانات...");

                    // The reload runs after the selections above were made from the previously
                    // loaded UserFullInfo, and it sets Type again from the account.
                    await InitializeDataAsync();

                    await Services.SharedStatuses.NavigationService.PushModalAsync(new StudentDataEdit(DataEditType.Bank, this));

                    UserDialogs.Instance.HideLoading();
                } catch (Exception e)
                {

                }
            }
            );
        }

        /// <summary>
        /// Starts email verification: while the countdown is running it only reports the remaining
        /// seconds; otherwise it sends a code and, if one comes back, opens the confirmation popup.
        /// </summary>
        private void OnStartEmailConfirmation()
        {
            if (TimerIsVisible)
            {
                UserDialogs.Instance.NewAlertAsync($"برجاء الإنتظار ({CurrentSeconds}) ثواني", null, TranslateExtension.Translate("OK"));
                return;
            }

            // The old entry is cleared so that a code typed for an earlier send cannot match the
            // new one.
            VerificationCode = null;

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        // The returned code is kept for comparison; a null or empty return means
                        // nothing was sent, and no popup is opened.
                        _currentCode = await GlobalUserInfo.SendEmailConfirmation(UserFullInfo);

                        if (!string.IsNullOrEmpty(_currentCode))
                        {
                            CurrentConfirmationIsEmail = true;
                            await Services.SharedStatuses.NavigationService.PushPopupAsync(new CodeConfirmPopup(this), true);
                        }

                        return 0;
                    }, isShowLoading: false, loadingMessage: "جاري إرسال كود التحقق"
                            );

                    UserDialogs.Instance.HideLoading();
                } catch (Exception e)
                {

                }
            });
        }
        /// <summary>
        /// Sends the email code again only when no countdown is running, then starts the 40-second
        /// countdown, which is started even if the send returned no code.
        /// </summary>
        private void OnResendEmailCodeCommand()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {

                try
                {
                    // Unlike the start command, this returns silently while the countdown is
                    // visible.
                    if (TimerIsVisible)
                    {
                        return;
                    }

                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        _currentCode = await GlobalUserInfo.SendEmailConfirmation(UserFullInfo);


                        if (!string.IsNullOrEmpty(_currentCode))
                        {
                            CurrentConfirmationIsEmail = true;
                            UserDialogs.Instance.NewAlertAsync("تم إعادة إرسال كود التحقق", null, TranslateExtension.Translate("OK"));
                        }

                        return 0;
                    }, isShowLoading: false, loadingMessage: "جاري إرسال كود التحقق"
                            );
                    // Only the resend commands start the countdown, so the first send opens the
                    // popup without starting it.
                    await StartTimer();

                    UserDialogs.Instance.HideLoading();

                } catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// Same flow as email confirmation, but the send also needs a calling code with a positive
        /// Id, and that code is passed along with the profile.
        /// </summary>
        private void OnStartMobileConfirmation()
        {
            if (TimerIsVisible)
            {
                UserDialogs.Instance.NewAlertAsync($"برجاء الإنتظار ({CurrentSeconds}) ثواني", null, TranslateExtension.Translate("OK"));
                return;
            }
            VerificationCode = null;

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // A missing code or one with a non-positive Id stops the command before any
                    // request is made.
                    if (SelectedCode == null || SelectedCode.Id <= 0)
                    {
                        UserDialogs.Instance.NewAlertAsync("يجب إختيار كود الدولة", null, TranslateExtension.Translate("OK"));
                        UserDialogs.Instance.HideLoading();
                        return;

                    }

                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        _currentCode = await GlobalUserInfo.SendMobileConfirmation(UserFullInfo, SelectedCode.Code);

                        if (!string.IsNullOrEmpty(_currentCode))
                        {
                            CurrentConfirmationIsEmail = false;
                            await Services.SharedStatuses.NavigationService.PushPopupAsync(new CodeConfirmPopup(this), true);
                        }

                        return 0;
                    }, isShowLoading: false, loadingMessage: "جاري إرسال كود التحقق"
                            );

                    UserDialogs.Instance.HideLoading();
                } catch (Exception e)
                {

                }
            });
        }
        /// <summary>
        /// Resends the mobile code when no countdown is running, falling back to the default
        /// calling code, then starts the countdown.
        /// </summary>
        private void OnResendMobileCodeCommand()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if(TimerIsVisible)
                {
                    return;
                }

                try
                {

                    // Falling back to the default means the null test below cannot be true; only a
                    // selected code with a non-positive Id is rejected.
                    SelectedCode = SelectedCode ?? new LookupValue { Code = "966", Id = 1 };
                    if (SelectedCode == null || SelectedCode.Id <= 0)
                    {
                        UserDialogs.Instance.NewAlertAsync("يجب إختيار كود الدولة", null, TranslateExtension.Translate("OK"));
                        UserDialogs.Instance.HideLoading();
                        return;

                    }

                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        // The code is resent to the same number with whatever calling code is
                        // selected at this moment.
                        _currentCode = await GlobalUserInfo.SendMobileConfirmation(UserFullInfo, SelectedCode.Code);

                        if (!string.IsNullOrEmpty(_currentCode))
                        {
                            CurrentConfirmationIsEmail = false;
                            await UserDialogs.Instance.NewAlertAsync("تم إعادة إرسال كود التحقق", null, TranslateExtension.Translate("OK"));
                        }

                        return 0;
                    }, isShowLoading: false, loadingMessage: "جاري إرسال كود التحقق"
                            );

                    await StartTimer();

                    UserDialogs.Instance.HideLoading();
                } catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// Compares the typed code with the stored one before calling UpdateUserEmail; a mismatch
        /// shows an error and makes no service call.
        /// </summary>
        private void OnComfirmEmail()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {


                // The comparison is an exact, case-sensitive string equality, so surrounding
                // spaces make the two codes differ.
                if (VerificationCode != _currentCode)
                {
                    await UserDialogs.Instance.NewAlertAsync("كود التحقق غير صحيح", null, TranslateExtension.Translate("Error"));
                    return;
                }

                try
                {
                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        var done = await GlobalUserInfo.UpdateUserEmail(UserFullInfo);

                        if (done)
                        {
                            // Queued on the main thread: subscribers get CodeConfirmed first, and
                            // the profile reload then refreshes IsEmailChanged and
                            // IsMobileChanged.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                MessagingCenter.Send(this, "CodeConfirmed", true);
                                await InitializeDataAsync();
                            });
                        }

                        return 0;
                    }, isShowLoading: false, loadingMessage: "جاري التحقق");

                    UserDialogs.Instance.HideLoading();
                } catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// Mirrors OnComfirmEmail for the mobile number, passing the selected calling code to
        /// UpdateUserMobile.
        /// </summary>
        private void OnConfirmMobile()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (VerificationCode != _currentCode)
                {
                    await UserDialogs.Instance.NewAlertAsync("كود التحقق غير صحيح", null, TranslateExtension.Translate("Error"));
                    return;
                }

                try
                {

                    await ServiceCaller.CallWithLoading(async () =>
                    {
                        await Task.Delay(500);

                        // SelectedCode must still be set here; it is the same code the send step
                        // used.
                        var done = await GlobalUserInfo.UpdateUserMobile(UserFullInfo, SelectedCode.Code);

                        if (done)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                MessagingCenter.Send(this, "CodeConfirmed", true);
                                await InitializeDataAsync();
                            });
                        }

                        return 0;
                    }, isShowLoading: false, loadingMessage: "جاري التحقق");

                    UserDialogs.Instance.HideLoading();
                } catch (Exception e)
                {

                }
            });
        }
        /// <summary>
        /// Closes the top popup; any error from the navigation call is caught and ignored.
        /// </summary>
        private void OnCloseConfirmPopup()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Services.SharedStatuses.NavigationService.PopPopupAsync();
                }
                catch (Exception e)
                {

                }
            });
        }

        /// <summary>
        /// Returns Yassir school data only for users flagged as citizens or Muqeemm who have an id
        /// number, and only when evvalixSchoolID is positive; in every other case, including
        /// errors, it returns null.
        /// </summary>
        private async Task<StudentEducationInformation> GetSchoolFromYasirAsync()
        {
            try
            {
                StudentEducationInformation yasirInfo = null;
                if (CurrentUser.IsCitizen || CurrentUser.IsMuqeemm)
                {
                    if (CurrentUser != null && !(string.IsNullOrEmpty(CurrentUser.IdNumber)))
                    {

                        try
                        {
                            // The repository lookup is tried first; any exception from it falls
                            // back to the direct Yassir call.
                            yasirInfo = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(CurrentUser.IdNumber);
                        }
                        catch (Exception e)
                        {
                            // An exception from this fallback reaches the outer catch, which
                            // returns null.
                            yasirInfo = await yassirClient.GetStudentEducationInformationAsync(CurrentUser.IdNumber);
                        }

                        if (yasirInfo != null)
                        {
                            if (yasirInfo.evvalixSchoolID > 0)
                            {
                                return yasirInfo;
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Overwrites the school fields, and the residence city when UserFullInfo.IsSaudiOrMoqeem
        /// is true, with Yassir values. Region and administration are set by Arabic name only,
        /// without an ID.
        /// </summary>
        public void MapYassirInfoToEducationInfo(StudentEducationInformation yassirInfo)
        {
            try
            {
                UserFullInfo.userEducation.School.AdministrativeRegion = new LookUp { ArabicName = yassirInfo.SchoolInfo.AreaName };
                UserFullInfo.userEducation.School.EducationalAdministration = new LookUp { ArabicName = yassirInfo.SchoolInfo.EducationAdministrationName };
                UserFullInfo.userEducation.School.Grade = new LookupValue { Name = yassirInfo.SchoolInfo.GradeName, Id = yassirInfo.SchoolInfo.GradeId };
                UserFullInfo.userEducation.School.Type = new LookUp { ArabicName = yassirInfo.SchoolInfo.SchoolTypeName, ID = yassirInfo.SchoolInfo.SchoolTypeId };
                UserFullInfo.userEducation.School.SchoolName = yassirInfo.schoolNameAr;
                UserFullInfo.userEducation.School.SchoolEnglishName = yassirInfo.schoolNameEn;
                UserFullInfo.userEducation.School.SchoolPhone = yassirInfo.SchoolInfo.SchoolPhone;
                // The city fields are read from the YassirSchoolInfo property, not from the
                // parameter; InitializeDataAsync passes that same object. If an exception occurs
                // partway, the fields set before it stay overwritten.
                UserFullInfo.userEducation.School.CityName = YassirSchoolInfo.SchoolInfo.SchoolCityName;
                if (UserFullInfo.IsSaudiOrMoqeem)
                {
                    UserFullInfo.UserContact.ResidenceCity = new LookupValue { Id = YassirSchoolInfo.SchoolInfo.SchoolCityId, Name = YassirSchoolInfo.SchoolInfo.SchoolCityName };
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// The seconds left on the countdown, shown in the wait alert of the start commands.
        /// </summary>
        public int CurrentSeconds
        { 
            get => _seconds;
            set => SetProperty(ref _seconds, value);
        }
        /// <summary>
        /// While true, the start commands show a wait alert and the resend commands do nothing.
        /// </summary>
        public bool TimerIsVisible
        {
            get => _timerIsVisible;
            set => SetProperty(ref _timerIsVisible, value);
        }
        private int _seconds;
        private bool _timerIsVisible;

        /// <summary>
        /// Queues the countdown setup on the main thread and returns without waiting for it to
        /// finish.
        /// </summary>
        private async Task StartTimer()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Setting the seconds before the flag means the countdown value is already in
                    // place when the flag turns visible.
                    CurrentSeconds = 40;
                    TimerIsVisible = true;

                    // Device.StartTimer calls the callback every second and keeps repeating while
                    // it returns true.
                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                    {
                        CurrentSeconds--;
                        
                        // The countdown stops when the value reaches 1: from 40, that takes 39
                        // ticks, and the flag is then cleared and the timer stopped.
                        if (CurrentSeconds == 1)
                        {
                            TimerIsVisible = false;
                            return false;
                        }

                        return true;
                    });
                } catch (Exception e)
                {

                }
            });
        }
    }
}
