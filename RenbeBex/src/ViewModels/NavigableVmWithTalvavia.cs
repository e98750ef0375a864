/*
 * Works out which school a student is registering from, using one of two sources, and feeds the
 * registration pickers. In automatic mode the school comes from an education-information record,
 * fetched from a repository first and from the live service if that fails. In manual mode, set
 * when the service raises TalvaviaException, the user picks area, then administration, then stage,
 * then school. Each of those picker properties clears the next one when it changes.
 * TalvaviaHasIssue records which mode is active, and HasYassirInfo, GetSelectedSchool and
 * GetEnglishSchoolName read it. CurrentService chooses the per-service branches for restoring
 * saved data, filtering stages and building grade lists.
 */
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.Bebras;
using RegisterationClient = RenbeBex.Services.Bebras.RegisterationClient;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.LookupService;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.Services.Yassir;
using RenbeBex.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.ViewModels
{
    /// <summary>
    /// Base view model for registration screens. The school normally comes from
    /// YasirEducationInformation. When TalvaviaHasIssue is set, it comes from SchoolWhenTalvaviaIsDead,
    /// picked by hand through area, administration, stage and school.
    /// </summary>
    public abstract class NavigableVmWithTalvavia : NavigableVm
    {
        #region yasir helpers

        /// <summary>
        /// Chooses the per-service branches: which entity type LoadExistingDataForSchool casts to,
        /// how LoadEducationalLevels and EducationalLevels filter stages, and how grade lists are
        /// built for Bebras and kangaroo.
        /// </summary>
        protected ServicesEnum CurrentService { get; set; }

        /// <summary>
        /// Used by UpdateSchoolFromYasirAsync and GetSchoolFromYasirAsync. Both try the repository
        /// call first and use the direct call as a fallback.
        /// </summary>
        YassirClient yassirClient = new YassirClient();

        #region imports

        /// <summary>
        /// Source for stages, areas, administrations and schools in the loader properties further
        /// down.
        /// </summary>
        LookupClient _lookupService = new LookupClient();

        /// <summary>
        /// Used only by LoadSchoolTypes.
        /// </summary>
        Services.Kangaroo.Client.LookupsClient _kangaroolookupService = new Services.Kangaroo.Client.LookupsClient();
        /// <summary>
        /// Used only by the EducationalLevel change handler, which fetches the grade list for
        /// Bebras.
        /// </summary>
        Services.Bebras.RegisterationClient _bebrasClient = new Services.Bebras.RegisterationClient();
        #endregion

        StudentEducationInformation _yasirEducationInformation;

        /// <summary>
        /// CurrentService keeps the enum's default value here unless a subclass sets it.
        /// </summary>
        public NavigableVmWithTalvavia()
        {

        }
        public NavigableVmWithTalvavia(ServicesEnum service)
        {
            CurrentService = service;
        }

        /// <summary>
        /// False means automatic mode, where the school comes from YasirEducationInformation.
        /// </summary>
        bool _TalvaviaHasIssue = false;

        /// <summary>
        /// Copies the school from the user's profile into YasirEducationInformation and the picker
        /// properties. With no school, or an ID that is not positive, TalvaviaIsDown is set and
        /// evvalixSchoolID is 0, so HasYassirInfo reads false. Exceptions are swallowed.
        /// </summary>
        public void MapGlobalUserInfoToYassirInfo(UserFullInfoParentAndBank userFullInfo)
        {
            // An exception ends the mapping at the step where it happened. Properties assigned
            // before that step keep their new values.
            try
            {

                // A new record replaces the old one, so fields not set below are not carried over
                // from any earlier record.
                YasirEducationInformation = new StudentEducationInformation();

                // Because of the ?. operator, these values come out null when the profile has no
                // School.
                YasirEducationInformation.schoolID = userFullInfo.userEducation.School?.ID.ToString();
                YasirEducationInformation.schoolNameAr = userFullInfo.userEducation.School?.SchoolName.ToString();
                YasirEducationInformation.schoolNameEn =
                    userFullInfo.userEducation.School?.SchoolEnglishName.ToString();
                YasirEducationInformation.educationAreaNameAr =
                    userFullInfo.userEducation.School?.AdministrativeRegion?.ArabicName?.ToString();
                YasirEducationInformation.educationAreaNameEn =
                    userFullInfo.userEducation.School?.AdministrativeRegion?.EnglishName?.ToString();
                YasirEducationInformation.administrativeAreaNameAr = userFullInfo.userEducation.School?.EducationalAdministration?.ArabicName?.ToString();
                YasirEducationInformation.administrativeAreaNameEn = userFullInfo.userEducation.School?.EducationalAdministration?.EnglishName?.ToString();
                // With no school this gives 0. A school with ID -1 keeps -1, and the next line
                // then marks the service as down.
                YasirEducationInformation.evvalixSchoolID = userFullInfo.userEducation.School?.ID ?? 0;
                // Example: ID 57 gives false. A null School or an ID of 0 gives true.
                YasirEducationInformation.TalvaviaIsDown = userFullInfo.userEducation.School == null || !(userFullInfo.userEducation.School.ID > 0);
                // Assigning EducationalLevel runs its change handler, which sets SchoolOpacity and
                // rebuilds Classes for this stage.
                EducationalLevel = new LookupValue
                {
                    Id = userFullInfo.userEducation.School?.Grade.Id ?? 0,
                    Name = userFullInfo.userEducation.School?.Grade.Name
                };
                // Class is assigned after EducationalLevel because that handler sets Class to null
                // for every service except Bebras. The handler reaches that line without awaiting,
                // so the order holds.
                Class = new LookupValue
                {
                    Id = userFullInfo.userEducation.School?.Class.Id ?? 0,
                    Name = userFullInfo.userEducation.School?.Class.Name
                };
                // The city name is left empty. Only the ids and the Arabic administration name are
                // carried over.
                YasirEducationInformation.SchoolInfo = new SchoolInfo
                {
                    SchoolCityId = userFullInfo.userEducation.School.CityId,
                    SchoolCityName = "",
                    EducationAdministrationId = userFullInfo.userEducation.School?.EducationalAdministration?.ID ??
                                                0,
                    EducationAdministrationName =
                        userFullInfo.userEducation.School?.EducationalAdministration?.ArabicName,


                };
                // This is assigned last because its change handler sets SchoolWhenTalvaviaIsDead
                // to null and updates LevelOpacity.
                EducationalAdministration = new LookupValue
                {
                    Name = userFullInfo.userEducation.School?.EducationalAdministration?.ArabicName?.ToString(),
                    Id = userFullInfo.userEducation.School?.EducationalAdministration?.ID ?? 0
                };
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Returns true when the service record has a positive school id and SchoolInfo. It also
        /// returns true when the service raised TalvaviaException, in which case TalvaviaHasIssue is
        /// set and the user picks the school by hand. Every other failure returns false. Users who
        /// are not looked up get no alert; for other failures an alert is shown.
        /// </summary>
        public async Task<bool> UpdateSchoolFromYasirAsync(bool fromYasirOnly = false)
        {
            // The lambda below captures result. The lambda's own return value of 0 carries no
            // meaning; the outcome comes back only through result.
            var result = false;
            // Resets to automatic mode, so manual mode from an earlier call does not persist. Only
            // a TalvaviaException turns it back on.
            TalvaviaHasIssue = false;


            // The flag and the text passed after the lambda go to the loading wrapper.
            await ServiceCaller.CallWithLoading(async () =>
            {
                try
                {

                    // Returning from inside the lambda skips the alert code below, so users
                    // without an id, or with neither the citizen nor the resident flag, get false
                    // without any message.
                    if (CurrentUser == null || string.IsNullOrEmpty(CurrentUser.IdNumber) || (!CurrentUser.IsCitizen && !CurrentUser.IsMuqeemm))
                    {
                        result = false;
                        return 0;
                    }
                    var nationalId = CurrentUser.IdNumber;
                    StudentEducationInformation yasirInfo;
                    // An explicit refresh skips the repository and asks the live service directly.
                    if (fromYasirOnly)
                    {
                        yasirInfo = await yassirClient.GetStudentEducationInformationAsync(nationalId);
                        YasirEducationInformation = yasirInfo;
                    }
                    else
                    {
                        // Any exception from the repository falls back to the direct call. A
                        // TalvaviaException from the repository is therefore caught here, and only
                        // one from the fallback call reaches the outer handlers.
                        try
                        {
                            yasirInfo = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(nationalId);
                            YasirEducationInformation = yasirInfo;
                        }
                        catch (Exception e)
                        {
                            yasirInfo = await yassirClient.GetStudentEducationInformationAsync(nationalId);
                            YasirEducationInformation = yasirInfo;
                        }
                    }
                    // All three conditions must hold. A record with evvalixSchoolID 0, or with no
                    // SchoolInfo, falls through to the alert below and result stays false.
                    if (YasirEducationInformation != null && YasirEducationInformation.evvalixSchoolID > 0 && YasirEducationInformation.SchoolInfo != null)
                    {
                        result = true;
                        return 0;
                    }
                }
                catch (TalvaviaException ex)
                {
                    // This counts as success. The user then picks the school by hand, and
                    // HasYassirInfo depends on SchoolWhenTalvaviaIsDead.
                    TalvaviaHasIssue = true;
                    result = true;
                    return 0;
                }
                catch (ApiException ex)
                {
                    // Stays in automatic mode and falls through to the alert.
                    TalvaviaHasIssue = false;
                    result = false;
                }
                catch (Exception e)
                {

                }

                // Reached after a null record, a non-positive school id, missing SchoolInfo, an
                // ApiException or any other exception. An explicit refresh shows a short message;
                // the registration path shows a longer one.
                if (fromYasirOnly)
                {
                    await Application.Current.MainPage.DisplayAlert(Translate("Error"), "تعذر تحديث بيانات المدرسة",
                        Translate("OK"));
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert(Translate("Error"), "نعتذر لعدم استكمال تسجيلك وذلك بسبب عدم توفر بياناتك التعليمية في خدمة وزارة التعليم. ولإستكمال عملية التسجيل يرجى مراجعة إدارة المدرسة لتحديث بياناتك التعليمية في نظام نور، ثم المحاولة مجدداً.",
                        Translate("OK"));
                    return 0;
                }

                return 0;
            }, true, "جاري إسترجاع بيانات المدرسة");
            // The Talvavia path also sets result to true, so an explicit refresh that switches to
            // manual mode still shows this success alert.
            if (result && fromYasirOnly)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("تم التحديث",
                    "تم تحديث البيانات بنجاح", Translate("OK"));
            }
            return result;
        }

        /// <summary>
        /// In manual mode only a picked school with a positive Id counts. Otherwise the service
        /// record must carry a positive evvalixSchoolID.
        /// </summary>
        public bool HasYassirInfo
        {
            get
            {
                // In manual mode the service record is ignored. Example: a picked school with Id
                // 0, or no pick at all, gives false.
                if (TalvaviaHasIssue)
                {
                    if (SchoolWhenTalvaviaIsDead != null && SchoolWhenTalvaviaIsDead.Id > 0)
                    {
                        return true;
                    }
                    return false;
                }
                // Unlike UpdateSchoolFromYasirAsync, this check does not require SchoolInfo.
                return YasirEducationInformation != null && YasirEducationInformation.evvalixSchoolID > 0;
            }
        }

        /// <summary>
        /// Switches the school source for HasYassirInfo, GetSelectedSchool and
        /// GetEnglishSchoolName.
        /// </summary>
        public bool TalvaviaHasIssue
        {
            get
            {
                return _TalvaviaHasIssue;
            }
            set
            {
                SetProperty(ref _TalvaviaHasIssue, value);
            }
        }
        /// <summary>
        /// In manual mode this returns the picked value as it is, which can be null. In automatic
        /// mode it builds a new value from the record. With no record it returns Id -1 and an empty
        /// name.
        /// </summary>
        protected LookupValue GetSelectedSchool()
        {
            if (TalvaviaHasIssue)
            {
                return SchoolWhenTalvaviaIsDead;
            }
            else
            {
                if (YasirEducationInformation != null)
                {
                    return new LookupValue { Id = YasirEducationInformation.evvalixSchoolID, Name = YasirEducationInformation.schoolNameAr };
                }
            }
            return new LookupValue { Name = "", Id = -1 };
        }
        /// <summary>
        /// In manual mode this returns the name the user typed into SchoolEnglishName.
        /// </summary>
        protected string GetEnglishSchoolName()
        {
            if (TalvaviaHasIssue)
            {
                return SchoolEnglishName;
            }
            else
            {
                return YasirEducationInformation.schoolNameEn;
            }
        }

        /// <summary>
        /// Restores a saved registration into the picker properties and into a new record that
        /// holds the Arabic names and school id. The entity is cast to the type that matches
        /// CurrentService, and a mismatched type throws an exception that the catch swallows.
        /// Casting null gives null, and the method then returns. Services with no case leave the
        /// new record unfilled.
        /// </summary>
        protected void LoadExistingDataForSchool(object entity)
        {
            try
            {
                // This replaces any record fetched earlier, even when the entity turns out to be
                // null.
                YasirEducationInformation = new StudentEducationInformation();

                switch (CurrentService)
                {

                    case ServicesEnum.Ibdaa:
                        {
                            var ibdaaEntity = (IbdaParticipationEdit)entity;
                            if (ibdaaEntity == null)
                            {
                                return;
                            }
                            // Area, then administration, then school are assigned in this order.
                            // Setting AdministrativeArea clears EducationalAdministration, and
                            // setting EducationalAdministration clears SchoolWhenTalvaviaIsDead, so
                            // any other order would wipe values already restored.
                            if (ibdaaEntity.AreaId != 0)
                            {
                                // An AreaId of 0 is treated as no saved area.
                                YasirEducationInformation.administrativeAreaNameAr = ibdaaEntity.AreaName;
                                AdministrativeArea = new LookupValue
                                {
                                    Name = ibdaaEntity.AreaName,
                                    Id = ibdaaEntity.AreaId
                                };
                            }

                            if (ibdaaEntity.EducationalAdministration != null)
                            {
                                YasirEducationInformation.educationAreaNameAr = ibdaaEntity.EducationalAdministration.Name;
                                EducationalAdministration = ibdaaEntity.EducationalAdministration;
                            }
                            // The school is restored only when it has a non-empty name. The school
                            // id alone is not enough.
                            if (!string.IsNullOrEmpty(ibdaaEntity.SchoolName))
                            {
                                YasirEducationInformation.evvalixSchoolID = ibdaaEntity.SchoolId;
                                YasirEducationInformation.schoolNameAr = ibdaaEntity.SchoolName;
                                SchoolWhenTalvaviaIsDead = new LookupValue
                                {
                                    Name = ibdaaEntity.SchoolName,
                                    Id = ibdaaEntity.SchoolId
                                };
                            }

                            break;
                        }
                    case ServicesEnum.Tamayoz:
                        {
                            // Area, administration and school are stored as lookup values and
                            // assigned directly, in the same order as for Ibdaa, for the same
                            // reason.
                            var tamayuzEntity = (Registeration)entity;
                            if (tamayuzEntity == null)
                            {
                                return;
                            }
                            if (tamayuzEntity.SchoolArea != null)
                            {
                                YasirEducationInformation.administrativeAreaNameAr = tamayuzEntity.SchoolArea.Name;
                                AdministrativeArea = tamayuzEntity.SchoolArea;
                            }

                            if (tamayuzEntity.SchoolEducationalRegion != null)
                            {
                                YasirEducationInformation.educationAreaNameAr = tamayuzEntity.SchoolEducationalRegion.Name;
                                EducationalAdministration = tamayuzEntity.SchoolEducationalRegion;
                            }
                            if (tamayuzEntity.SchoolName != null)
                            {
                                YasirEducationInformation.evvalixSchoolID = tamayuzEntity.SchoolName.Id;
                                YasirEducationInformation.schoolNameAr = tamayuzEntity.SchoolName.Name;
                                SchoolWhenTalvaviaIsDead = tamayuzEntity.SchoolName;
                            }
                            break;
                        }
                    case ServicesEnum.Bebras:
                        {
                            var bebregistration = (BebrasRegistertion)entity;
                            if (bebregistration == null)
                            {
                                return;
                            }

                            // The area is restored only when the saved school id is positive.
                            // SchoolId is nullable, and a null id makes this comparison false.
                            if (bebregistration.EducationInformation != null && bebregistration.EducationInformation.SchoolId > 0)
                            {
                                YasirEducationInformation.administrativeAreaNameAr = bebregistration.EducationInformation.Area.ArabicName;
                                AdministrativeArea = new LookupValue
                                {
                                    Id = bebregistration.EducationInformation.Area.ID,
                                    Name = bebregistration.EducationInformation.Area.ArabicName
                                };
                            }
                            if (bebregistration.EducationInformation != null && bebregistration.EducationInformation.DepartmentOffice != null)
                            {
                                YasirEducationInformation.educationAreaNameAr = bebregistration.EducationInformation.DepartmentOffice.ArabicName;
                                EducationalAdministration = new LookupValue
                                {
                                    Id = bebregistration.EducationInformation.DepartmentOffice.ID,
                                    Name = bebregistration.EducationInformation.DepartmentOffice.ArabicName
                                };
                            }
                            if (bebregistration.EducationInformation != null && bebregistration.EducationInformation.SchoolId > 0)
                            {
                                YasirEducationInformation.evvalixSchoolID = bebregistration.EducationInformation.SchoolId.Value;
                                YasirEducationInformation.schoolNameAr = bebregistration.EducationInformation.SchoolName;
                                SchoolWhenTalvaviaIsDead = new LookupValue { Id = bebregistration.EducationInformation.SchoolId.Value, Name = bebregistration.EducationInformation.SchoolName };
                            }

                            // Classes has not been set here, so for Bebras it falls back to
                            // AllClassesWithEnglish, with ids 3 to 12. A saved ClassId of 1 or 2
                            // therefore finds no match, and Class becomes null.
                            if (bebregistration.EducationInformation != null && bebregistration.EducationInformation.ClassId > 0)
                            {
                                Class = Classes.FirstOrDefault(
                                    a => a.Id == bebregistration.EducationInformation.ClassId);
                            }
                            break;
                        }
                }


            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Read by GetEnglishSchoolName in manual mode.
        /// </summary>
        public string SchoolEnglishName
        {
            get { return _schoolEnglishName; }
            set { SetProperty(ref _schoolEnglishName, value); }
        }
        public bool SchoolEnglishNameRequired
        {
            get { return _schoolEnglishNameRequired; }
            set { SetProperty(ref _schoolEnglishNameRequired, value); }
        }
        string _schoolEnglishName;
        bool _schoolEnglishNameRequired;
        LookupValue _schoolType;
        public LookupValue SchoolType
        {
            get { return _schoolType; }
            set
            {
                SetProperty(ref _schoolType, value, onChanged: () =>
                {

                });
            }
        }
        /// <summary>
        /// Reads the shared user on every access, so each view model sees the same user.
        /// </summary>
        public User CurrentUser
        {
            get { return SharedStatuses.Ibda.IbdaUser; }
        }

        /// <summary>
        /// Example: VerificationType 1 gives true; 2 or 3 gives false.
        /// </summary>
        public bool IsShowPassport
        {
            get
            {
                return SharedStatuses.Ibda.IbdaUser.VerificationType != 2 && SharedStatuses.Ibda.IbdaUser.VerificationType != 3;
            }
        }

        public StudentEducationInformation YasirEducationInformation
        {
            get { return _yasirEducationInformation; }
            set { SetProperty(ref _yasirEducationInformation, value); }
        }


        /// <summary>
        /// Starts non-null with an empty name. Before a stage is picked, LoadSchools therefore gets
        /// past its null check and sends whatever Id a new LookupValue carries.
        /// </summary>
        LookupValue _educationalLevel = new LookupValue { Name = "" };
        public LookupValue EducationalLevel
        {
            get { return _educationalLevel; }
            set
            {
                SetProperty(ref _educationalLevel, value, onChanged: async () =>
                {
                    // The school picker is dimmed to 0.2 while no stage is selected.
                    SchoolOpacity = value == null ? 0.2 : 1;
                    if (EducationalLevel == null)
                    {
                        // Setting Classes to null makes its getter fall back to the full list for
                        // this service.
                        Classes = null;
                        return;
                    }

                    // For Bebras the grades come from the server for this stage, and Class is not
                    // cleared. If the call fails, the previous Classes stay in place.
                    if (CurrentService == ServicesEnum.Bebras)
                    {
                        try
                        {
                            var res = await _bebrasClient.GetEducationalClassesAsync(value.Id);
                            Classes = res.ResultObject;
                        }
                        catch (Exception e)
                        {

                        }
                        return;
                    }
                    // The previously picked grade may not belong to the new stage, so it is
                    // cleared.
                    Class = null;
                    // AllClasses is sliced by position. Stage 1 gives ids 1 to 6, or 3 to 6 for
                    // kangaroo. Stage 2 uses Skip(6).Take(3), giving ids 7 to 9. Stage 3 gives ids
                    // 10 to 12. Any other id gives all twelve.
                    switch (EducationalLevel.Id)
                    {

                        case 1:
                            if (CurrentService == ServicesEnum.kangaroo)
                            {
                                Classes = AllClasses.Take(6).Where(a =>
                                        a.Id != 1 && a.Id != 2)
                                    .ToList();
                            }
                            else
                            {
                                Classes = AllClasses.Take(6).ToList();
                            }

                            break;
                        case 2:
                            Classes = AllClasses.Skip(6).Take(3).ToList();

                            break;
                        case 3:
                            Classes = AllClasses.Skip(9).Take(3).ToList();
                            break;
                        default:
                            Classes = AllClasses;
                            break;
                    }
                });
            }
        }

        List<LookupValue> _educationalLevels;
        public List<LookupValue> EducationalLevels
        {
            get
            {
                // For Ibdaa, stage id 1 is hidden when any higher stage exists. Example: [1,2,3]
                // becomes [2,3]; [1] alone stays [1]. The filter builds a new list on each read.
                if (CurrentService == ServicesEnum.Ibdaa)
                {
                    if (_educationalLevels != null && _educationalLevels.Any(a => a.Id > 1))
                    {
                        return _educationalLevels.Where(a => a.Id > 1).ToList();
                    }
                }
                return _educationalLevels;
            }
            set { SetProperty(ref _educationalLevels, value); }
        }

        /// <summary>
        /// A new list is built on each read. The slicing in EducationalLevel depends on these
        /// twelve entries staying in this order.
        /// </summary>
        public List<LookupValue> AllClasses
        {
            get
            {
                return new List<LookupValue>
                {
                    new LookupValue { Id = 1, Name = Translate("First grade primary") },
                    new LookupValue { Id = 2, Name = Translate("Second grade primary") },
                    new LookupValue { Id = 3, Name = Translate("Third grade primary") },
                    new LookupValue { Id = 4, Name = Translate("fourth grade primary") },
                    new LookupValue { Id = 5, Name = Translate("fifth year primary") },
                    new LookupValue { Id = 6, Name = Translate("sixth grade primary") },
                    new LookupValue { Id = 7, Name = Translate("Middle First Grade") },
                    new LookupValue { Id = 8, Name = Translate("Middle Second Grade") },
                    new LookupValue { Id = 9, Name = Translate("Grade 9") },
                    new LookupValue { Id = 10, Name = Translate("Grade 10") },
                    new LookupValue { Id = 11, Name = Translate("Grade 11") },
                    new LookupValue { Id = 12, Name = Translate("Grade 12") }
                };
            }
        }

        /// <summary>
        /// Used as the Bebras fallback for Classes. It starts at id 3 and adds the English name
        /// after the translated one.
        /// </summary>
        public List<LookupValue> AllClassesWithEnglish
        {
            get
            {
                return new List<LookupValue>
                {
                    new LookupValue { Id = 3, Name = Translate("Third grade primary") + " - Third Grade Primary" },
                    new LookupValue { Id = 4, Name = Translate("fourth grade primary") + " - Fourth Grade Primary" },
                    new LookupValue { Id = 5, Name = Translate("fifth year primary") + " - Fifth Grade Primary" },
                    new LookupValue { Id = 6, Name = Translate("sixth grade primary") + " - Sixth Grade Primary" },
                    new LookupValue { Id = 7, Name = Translate("Middle First Grade") + " - Middle First Grade" },
                    new LookupValue { Id = 8, Name = Translate("Middle Second Grade") + " - Middle Second Grade" },
                    new LookupValue { Id = 9, Name = Translate("Grade 9") + " - Grade 9" },
                    new LookupValue { Id = 10, Name = Translate("Grade 10") + " - Grade 10" },
                    new LookupValue { Id = 11, Name = Translate("Grade 11") + " - Grade 11" },
                    new LookupValue { Id = 12, Name = Translate("Grade 12") + " - Grade 12" }
                };
            }
        }

        List<LookupValue> _classes;
        /// <summary>
        /// A list that has been set explicitly wins. Otherwise the fallback depends on
        /// CurrentService.
        /// </summary>
        public List<LookupValue> Classes
        {
            get
            {
                if (_classes != null)
                {
                    return _classes;
                }
                if (CurrentService != ServicesEnum.Bebras)
                {
                    return AllClasses;
                }
                return AllClassesWithEnglish;
            }
            set { SetProperty(ref _classes, value); }
        }

        LookupValue _class = new LookupValue { Name = "" };
        public LookupValue Class
        {
            get { return _class; }
            set { SetProperty(ref _class, value); }
        }

        /// <summary>
        /// Only returns the stages and does not assign EducationalLevels. Tamayoz keeps id 3,
        /// Sofraa keeps 2 and 3, and every other service keeps ids below 4; for example [1,2,3,4]
        /// gives [1,2,3]. Any result code other than Founded gives an empty list.
        /// </summary>
        public async Task<List<LookupValue>> LoadEducationalLevels()
        {
            var res = await _lookupService.GetEducationalLevelsAsync();
            if (res.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                List<LookupValue> levels;
                if (CurrentService == ServicesEnum.Tamayoz)
                {
                    levels = res.ResultObject.Where(a => a.Id == 3)
                        .Select(a => new LookupValue { Name = a.Name, Id = a.Id }).ToList();
                }
                else if (CurrentService == ServicesEnum.Sofraa)
                {
                    levels = res.ResultObject.Where(a => a.Id == 2 || a.Id == 3)
                        .Select(a => new LookupValue { Name = a.Name, Id = a.Id }).ToList();
                }
                else
                {
                    levels = res.ResultObject.Where(a => a.Id < 4)
                        .Select(a => new LookupValue { Name = a.Name, Id = a.Id }).ToList();
                }
                return levels;
            }
            return new List<LookupValue>();
        }

        /// <summary>
        /// A new command is built on each read. It runs the explicit refresh and discards the bool,
        /// since the alerts already report the outcome.
        /// </summary>
        public Command UpdateFromYassir
        {
            get
            {
                return new Command(async () =>
                {
                    await UpdateSchoolFromYasirAsync(true);
                });
            }
        }


        /// <summary>
        /// Start of the manual picker chain. A change here clears the administration, whose own
        /// handler then clears the school. The opacity dims the next picker until this has a value.
        /// </summary>
        LookupValue _administrativeArea;
        public LookupValue AdministrativeArea
        {
            get { return _administrativeArea; }
            set
            {
                SetProperty(ref _administrativeArea, value, onChanged: () =>
                {
                    EducationalAdministration = null;
                    AdministrationOpacitiy = value == null ? 0.2 : 1;

                });
            }
        }
        LookupValue _educationalAdministration;
        /// <summary>
        /// Clears the picked school and sets the stage picker's opacity. The stage itself is not
        /// cleared.
        /// </summary>
        public LookupValue EducationalAdministration
        {
            get { return _educationalAdministration; }
            set
            {
                SetProperty(ref _educationalAdministration, value, onChanged: () =>
                {

                    SchoolWhenTalvaviaIsDead = null;
                    LevelOpacity = value == null ? 0.2 : 1;


                });
            }
        }
        LookupValue _school;
        /// <summary>
        /// The manual-mode school, read by HasYassirInfo and GetSelectedSchool.
        /// </summary>
        public LookupValue SchoolWhenTalvaviaIsDead
        {
            get { return _school; }
            set { SetProperty(ref _school, value); }
        }





        /// <summary>
        /// A value of 1 means the picker is active and 0.2 means it is dimmed. Only the area picker
        /// starts at full opacity.
        /// </summary>
        double _AreaOpacity = 1;
        public double AreaOpacity
        {
            get { return _AreaOpacity; }
            set { SetProperty(ref _AreaOpacity, value); }
        }
        double _AdministrationOpacitiy = 0.2;
        public double AdministrationOpacitiy
        {
            get { return _AdministrationOpacitiy; }
            set { SetProperty(ref _AdministrationOpacitiy, value); }
        }
        double _levelOpacity = 0.2;
        public double LevelOpacity
        {
            get { return _levelOpacity; }
            set { SetProperty(ref _levelOpacity, value); }
        }

        double _schoolOpacity = 0.2;
        public double SchoolOpacity
        {
            get { return _schoolOpacity; }
            set { SetProperty(ref _schoolOpacity, value); }
        }
        /// <summary>
        /// Each read returns a new delegate for a picker. Only ResultObject is copied from the
        /// service result.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadAreasFunction
        {
            get
            {
                return async () =>
                {
                    var res = await _lookupService.GetAreasAsync();
                    return new LookupListResultG
                    {
                        ResultObject = res.ResultObject
                    };
                };
            }
        }
        public Func<Task<LookupListResultG>> LoadEducationAdministrations
        {
            get
            {
                return async () =>
                {
                    // With no shared user, the lookup uses true for gender.
                    var isMale = SharedStatuses.Ibda.IbdaUser?.Gender ?? true;
                    // Without an area there is nothing to filter by, so the user is alerted and
                    // the picker gets an empty result.
                    if (AdministrativeArea == null)
                    {
                        await Application.Current.MainPage.DisplayAlert(
                            Translate("Error"),
                            Translate("Please select the School's Administration Area first"),
                            Translate("OK"));
                        return new LookupListResultG();
                    }
                    var res = await _lookupService.GetEducationalAdministrationByAreaIDAsync(AdministrativeArea.Id, isMale);
                    return new LookupListResultG
                    {
                        ResultObject = res.ResultObject
                    };
                };

            }
        }

        /// <summary>
        /// Needs both an administration and a stage. Each missing one gets its own alert and an
        /// empty result.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadSchools
        {
            get
            {
                return async () =>
                {
                    if (EducationalAdministration == null)
                    {
                        await Application.Current.MainPage.DisplayAlert(
                            Translate("Error"),
                            Translate("Please select the Educational Administration first"),
                            Translate("OK"));
                        return new LookupListResultG();
                    }
                    if (EducationalLevel == null)
                    {
                        await Application.Current.MainPage.DisplayAlert(
                            Translate("Error"),
                            Translate("The school stage must be selected first."),
                            Translate("OK"));
                        return new LookupListResultG();
                    }
                    // -1 and null are passed for every filter except the administration id and the
                    // stage id, which is sent as a string.
                    var res = await _lookupService.GetSchoolsAsync(-1, null,
                        EducationalAdministration.Id,
                        EducationalLevel.Id.ToString(), -1, -1, -1);
                    // Maps each school's ID and SchoolName into a lookup value. A null
                    // ResultObject stays null because of ?.
                    return new LookupListResultG
                    {
                        ResultObject = res.ResultObject?.Select(x => new LookupValue { Id = x.ID, Name = x.SchoolName }).ToList()
                    };
                };
            }
        }
        public Func<Task<LookupListResultG>> LoadSchoolTypes
        {
            get
            {
                // A method group from the kangaroo client, so its signature must match this
                // delegate type.
                return _kangaroolookupService.GetSchoolTypesAsync;
            }
        }
        /// <summary>
        /// The work is queued on the main thread and this method returns at once, so the returned
        /// task finishes before the survey work does. Every path calls SuccessCall: right away if
        /// the survey was answered, when the popup disappears if not, and in the catch if anything
        /// throws.
        /// </summary>
        public async Task OpenSurvey(ServicesEnum servicesEnum, Func<Task> SuccessCall)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await LoadingPopup.Show(string.Empty);
                    // Waits half a second after the loading popup appears before checking the
                    // survey.
                    await Task.Delay(500);
                    var userService = new UserService();
                    if (await userService.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)servicesEnum))
                    {
                        await LoadingPopup.Hide();
                        await SuccessCall.Invoke();
                    }
                    else
                    {
                        var page = new Views.WebViews.SurveyWebViewPopup(servicesEnum);
                        page.Disappearing += async (x, y) =>
                        {
                            await SuccessCall.Invoke();
                        };
                        await LoadingPopup.Hide();
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(page, true);
                    }
                }
                catch (Exception e)
                {
                    await LoadingPopup.Hide();
                    await SuccessCall.Invoke();
                }
            });
        }


        public ICommand StartPaymentCommand { get; }
        public ICommand ViewPaymentCommand { get; }

        /// <summary>
        /// Map the yassir info into the coressponding educationinformation we are givent by the user
        /// </summary>
        /// <param name="userFullInfo"></param>
        /// <returns>The same object with the education part set, and the residence city too if the user is saudi or moqeem</returns>
        public async Task<UserFullInfoParentAndBank> MapYassirInfoToEducationInfoAsync(UserFullInfoParentAndBank userFullInfo)
        {

            // This keeps the same reference, not a copy. The catch therefore returns the same
            // object, including any fields already overwritten before the exception.
            var orignalInfo = userFullInfo;
            try
            {
                // Null when the user is not eligible or the record has no positive school id, and
                // the object is then returned unchanged.
                var yasirInfo = await GetSchoolFromYasirAsync();
                if (yasirInfo == null) return userFullInfo;
                // The region and the administration are replaced by lookups that carry only an
                // Arabic name. Grade and type also get ids.
                userFullInfo.userEducation.School.AdministrativeRegion = new Services.CommonLookups.LookUp { ArabicName = yasirInfo.SchoolInfo.AreaName };
                userFullInfo.userEducation.School.EducationalAdministration = new Services.CommonLookups.LookUp { ArabicName = yasirInfo.SchoolInfo.EducationAdministrationName };
                userFullInfo.userEducation.School.Grade = new LookupValue
                {
                    Name = yasirInfo.SchoolInfo.GradeName,
                    Id = yasirInfo.SchoolInfo.GradeId
                };
                userFullInfo.userEducation.School.Type = new Services.CommonLookups.LookUp
                {
                    ArabicName = yasirInfo.SchoolInfo.SchoolTypeName,
                    ID = yasirInfo.SchoolInfo.SchoolTypeId
                };
                userFullInfo.userEducation.School.SchoolName = yasirInfo.schoolNameAr;
                userFullInfo.userEducation.School.SchoolEnglishName = yasirInfo.schoolNameEn;
                userFullInfo.userEducation.School.SchoolPhone = yasirInfo.SchoolInfo.SchoolPhone;



                // The residence city is overwritten with the school's city only for Saudi or
                // resident users.
                if (userFullInfo.IsSaudiOrMoqeem)
                {
                    userFullInfo.UserContact.ResidenceCity = new LookupValue
                    {
                        Id = yasirInfo.SchoolInfo.SchoolCityId,
                        Name = yasirInfo.SchoolInfo.SchoolCityName
                    };
                }
                return userFullInfo;
            }
            catch (Exception e)
            {
                return orignalInfo;
            }
        }

        /// <summary>
        /// Uses the same repository-then-direct fallback as UpdateSchoolFromYasirAsync, but shows
        /// no alerts, changes no state and does not check SchoolInfo. An exception from the
        /// fallback call reaches the caller.
        /// </summary>
        async Task<StudentEducationInformation> GetSchoolFromYasirAsync()
        {
            StudentEducationInformation yasirInfo = null;
            if (!CurrentUser.IsCitizen && !CurrentUser.IsMuqeemm)
            {
                return yasirInfo;
            }
            if (CurrentUser != null && !string.IsNullOrEmpty(CurrentUser.IdNumber))
            {
                try
                {
                    yasirInfo = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(CurrentUser.IdNumber);
                }
                catch (Exception e)
                {
                    yasirInfo = await yassirClient.GetStudentEducationInformationAsync(CurrentUser.IdNumber);
                }
                // Example: a record with evvalixSchoolID 0 gives null, the same as having no
                // record.
                if (yasirInfo != null && yasirInfo.evvalixSchoolID > 0)
                {
                    return yasirInfo;
                }
            }

            return null;
        }


        #endregion
    }

}
