/*
 * Backs a confirmation screen that shows the signed-in user's profile, school, guardian and bank
 * details before the user confirms or goes back to edit them. InitializeDataAsync loads the
 * profile through GlobalUserInfo and a school record through YassirClient. When the record has a
 * positive city id and the profile already has a grade, it copies the record's school fields onto
 * the profile. It then sets the bank-type flags and the guardian text. The load runs again
 * whenever Application sends "RefreshRequired". The confirm and edit commands answer by publishing
 * "Confirmed" or "Edit" messages carrying true.
 */
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.Services.Yassir;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.Tamyouz.Registration
{
    public class StudentDataConfirmationVM : NotifyPropertyChange
    {
        /// <summary>
        /// Reads through to the shared Ibda user on every access, so it reflects whichever user
        /// SharedStatuses holds at that moment.
        /// </summary>
        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;
        bool _isLocalBank;
        bool _isOtherUserType;
        string _internationalBankAddress;
        bool _isInternationalBank;
        bool _isSaudiMother;
        string _isSaudiMotherText;
        LookupValue _type;
        UserFullInfoParentAndBank _userFullInfoParentAndBank;
        bool _isagreementChecked;
        StudentEducationInformation _yassirSchoolInfo;
        public bool IsSaudiMother
        {
            get => _isSaudiMother;
            set
            {
                // The text is reassigned on every set, before the flag, so bindings to it always
                // show the fixed string that matches the new value.
                IsSaudiMotherText = value ? "نعم" : "لا";
                SetProperty(ref _isSaudiMother, value);

            }
        }
        public string IsSaudiMotherText
        {
            get => _isSaudiMotherText;
            set { SetProperty(ref _isSaudiMotherText, value); }
        }
        public LookupValue Type
        {
            get => _type;
            set
            {
                // The callback keeps the two bank flags exclusive: Id 1 selects local and Id 2
                // selects international. Any other Id, or a null Type, leaves both flags as they
                // were. For example, a Type with Id 2 sets IsInternationalBank true and
                // IsLocalBank false.
                SetProperty(ref _type, value, onChanged: () =>
                {
                    if (_type?.Id == 1)
                    {
                        IsLocalBank = true;
                        IsInternationalBank = false;
                    }

                    if (_type?.Id == 2)
                    {
                        IsInternationalBank = true;
                        IsLocalBank = false;
                    }
                });
            }
        }
        public bool IsLocalBank
        {
            get => _isLocalBank;
            set { SetProperty(ref _isLocalBank, value); }
        }
        public bool IsOtherUserType
        {
            get => _isOtherUserType;
            set { SetProperty(ref _isOtherUserType, value); }
        }
        public bool IsInternationalBank
        {
            get => _isInternationalBank;
            set { SetProperty(ref _isInternationalBank, value); }
        }
        public bool IsAgreementChecked
        {
            get => _isagreementChecked;
            set { SetProperty(ref _isagreementChecked, value); }
        }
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

        /// <summary>
        /// One client instance lives as long as the view model and serves every
        /// GetSchoolFromYasirAsync call.
        /// </summary>
        readonly YassirClient yassirClient = new YassirClient();
        public Command ConfirmData { get; set; }
        public Command EditData { get; set; }
        public StudentDataConfirmationVM()
        {
            // Each command forwards to its handler, and the handler reports its outcome through
            // MessagingCenter rather than a return value.
            ConfirmData = new Command(async () =>
            {
                OnConfirmDataAsync();
            });
            EditData = new Command(async () =>
            {
                OnEditDataAsync();
            });

            // The subscriber is this instance, so any "RefreshRequired" message sent by
            // Application reloads the data for as long as the subscription stays registered.
            MessagingCenter.Subscribe<Application>(this, "RefreshRequired", (s) => { RefreshRequired(); });
        }

        private void RefreshRequired()
        {
            // The reload is posted to the main thread because InitializeDataAsync assigns bound
            // properties.
            Device.BeginInvokeOnMainThread(async () => {
                await InitializeDataAsync();
            });
        }

        public async Task InitializeDataAsync()
        {
            var userFirstMidName = CurrentUser.UserId;
            var userLastName = CurrentUser.ID;

            // The profile and the school record are fetched in sequence, so YassirSchoolInfo is
            // already set when the mapping step below reads it. A null profile skips every later
            // assignment, but YassirSchoolInfo is still updated.
            var result = await GlobalUserInfo.GetUserInfoAsync();

            YassirSchoolInfo = await GetSchoolFromYasirAsync();

            if (result != null)
            {
                this.UserFullInfo = result;

                // The overlay needs an existing education record with a school and a grade. The
                // classes are loaded before the rejection flag is read.
                if (UserFullInfo.userEducation != null && UserFullInfo.userEducation.School != null && UserFullInfo.userEducation.School.Grade != null)
                {
                    await UserFullInfo.userEducation.LoadClassesAsync(); 
                    // A rejected class request is shown to the user as pending approval.
                    if (UserFullInfo.userEducation.IsRejected == true)
                    {
                        UserFullInfo.userEducation.IsClassRequestPendingApproval = true;
                    }
                    if (YassirSchoolInfo != null)
                    {
                        // Only a record with a positive city id is mapped, so a record with city
                        // id 0 leaves the profile's school fields untouched.
                        if (YassirSchoolInfo.SchoolInfo.SchoolCityId > 0)
                            MapYassirInfoToEducationInfo(YassirSchoolInfo);
                    }
                }


                if (UserFullInfo.userBankAccount != null)
                {
                    Type = new LookupValue() { Id = UserFullInfo.userBankAccount.BankType.ID, Name = UserFullInfo.userBankAccount.BankType.ArabicName, EnglishName = UserFullInfo.userBankAccount.BankType.EnglishName };
                    var bankname = UserFullInfo.userBankAccount.Bank?.Name;
                    // A positive bank type id is kept as-is. Zero or a negative id falls back to
                    // Id 1, which the Type callback treats as local. For example, BankType.ID 0
                    // gives Type Id 1, so IsLocalBank is true and IsInternationalBank is false.
                    if (UserFullInfo.userBankAccount.BankType.ID > 0)
                    {
                        this.Type = new LookupValue() { Id = UserFullInfo.userBankAccount.BankType.ID, Name = UserFullInfo.userBankAccount.BankType.ArabicName, EnglishName = UserFullInfo.userBankAccount.BankType.EnglishName };
                    }
                    else
                    {
                        this.Type = new LookupValue() { Id = 1 };
                    }
                    // An FSUserTypeID of exactly 2 marks the account holder as the other user
                    // type. Any other value clears the flag.
                    this.IsOtherUserType = UserFullInfo.userBankAccount.FSUserTypeID == 2;
                }
                // The flag is reset first so that a profile without a guardian does not keep the
                // previous load's value. Comparing with true treats a null flag as false.
                IsSaudiMother = false;
                if (this.UserFullInfo.userGuardian != null)
                    IsSaudiMother = UserFullInfo.userGuardian.IsNonSaudiWithSaudiMother == true;

                var NatId = UserFullInfo.IsNotSaudi;
            }
        }
        /// <summary>
        /// Returns without any message when the agreement is unchecked or validation fails. Only a
        /// successful validation logs the event and publishes "Confirmed".
        /// </summary>
        async Task OnConfirmDataAsync()
        {
            if (!IsAgreementChecked)
                return;

            if (await GlobalUserInfo.ValidateUserInfoAsync())
            {
                App.LogEvent(LoginEventsNames.ConfirmationPageConfirm, "");
                MessagingCenter.Send<StudentDataConfirmationVM, bool>(this, "Confirmed", true);
            }
        }
        async Task OnEditDataAsync()
        {
            // Unlike confirm, edit does not depend on the agreement flag or on validation. It
            // always logs the event and publishes "Edit".
            App.LogEvent(LoginEventsNames.ConfirmationPageEdit, "");
            MessagingCenter.Send<StudentDataConfirmationVM, bool>(this, "Edit", true);
        }
        /// <summary>
        /// Returns null when the user is neither citizen nor Muqeemm, has no IdNumber, has no
        /// positive evvalixSchoolID, or when any exception escapes. The repository lookup is tried
        /// first and the direct lookup is used only if it throws.
        /// </summary>
        async Task<StudentEducationInformation> GetSchoolFromYasirAsync()
        {
            try
            {
                StudentEducationInformation yasirInfo = null;

                if (!CurrentUser.IsCitizen && !CurrentUser.IsMuqeemm)
                    return yasirInfo;

                if (CurrentUser != null && !string.IsNullOrEmpty(CurrentUser.IdNumber))
                {
                    try
                    {
                       yasirInfo = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(this.CurrentUser.IdNumber);
                    }
                    catch (Exception ex)
                    {
                      yasirInfo = await yassirClient.GetStudentEducationInformationAsync(this.CurrentUser.IdNumber);

                    }

                    if (yasirInfo != null)
                    {
                        if (yasirInfo.evvalixSchoolID > 0)
                        {
                            return yasirInfo;
                        }
                    }

                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Replaces the school's region, administration, grade and type with new lookup objects.
        /// These carry only the names, plus ids where the Yassir record supplies them. Any lookups
        /// already on the profile are discarded.
        /// </summary>
        public void MapYassirInfoToEducationInfo(StudentEducationInformation yassirInfo)
        {
            try
            {
                UserFullInfo.userEducation.School.AdministrativeRegion = new Services.CommonLookups.LookUp()
                {
                    ArabicName = yassirInfo.SchoolInfo.AreaName
                };

                UserFullInfo.userEducation.School.EducationalAdministration = new Services.CommonLookups.LookUp()
                {
                    ArabicName = yassirInfo.SchoolInfo.EducationAdministrationName
                };
                UserFullInfo.userEducation.School.Grade = new Services.CommonContracts.LookupValue()
                {
                    Name = yassirInfo.SchoolInfo.GradeName,
                    Id = yassirInfo.SchoolInfo.GradeId

                };

                UserFullInfo.userEducation.School.Type = new Services.CommonLookups.LookUp()
                {
                    ArabicName = yassirInfo.SchoolInfo.SchoolTypeName,
                    ID = yassirInfo.SchoolInfo.SchoolTypeId
                };

                UserFullInfo.userEducation.School.SchoolName = yassirInfo.schoolNameAr;
                UserFullInfo.userEducation.School.SchoolEnglishName = yassirInfo.schoolNameEn;
                UserFullInfo.userEducation.School.SchoolPhone = yassirInfo.SchoolInfo.SchoolPhone;

                // The residence city is overwritten only for Saudi or resident users. It is read
                // from the YassirSchoolInfo property, which InitializeDataAsync also passes in as
                // the argument, so both refer to the same record on that path.
                if (UserFullInfo.IsSaudiOrMoqeem)
                {
                    UserFullInfo.UserContact.ResidenceCity = new Services.CommonContracts.LookupValue()
                    {
                        Id = YassirSchoolInfo.SchoolInfo.SchoolCityId,
                        Name = YassirSchoolInfo.SchoolInfo.SchoolCityName
                    };
                }
            }
            catch (Exception ex)
            {

            }


        }


    }

}
