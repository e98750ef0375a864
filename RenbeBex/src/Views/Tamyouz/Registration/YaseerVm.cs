/*
 * Loads the school education record of the user held in SharedStatuses from the Yassir client, and
 * lets the user pick an educational level and a class, where the chosen level narrows the class
 * list. InitializeDataAsync fetches the school record first and then the level list. The school
 * lookup is skipped for users who are neither citizens nor Muqeemm, the same condition exposed as
 * NotApplicableForTalvavia. Any other failure to get a record with a positive school ID ends in an
 * error alert. Class choices come from a fixed twelve-entry list that the level setter slices by
 * position.
 */
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.General;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Yassir;
using System.Collections.Generic;
using System.Threading.Tasks;

using System;
using System.Linq;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.ContentsService;
using RenbeBex.Services.TamayuzService.Contracts;
using Xamarin.Forms;

namespace RenbeBex.Views.Tamyouz.Registration
{
    public class YaseerVm : NotifyPropertyChange
    {
        /// <summary>
        /// Read from SharedStatuses on every access, so it follows whatever user SharedStatuses
        /// holds at that moment.
        /// </summary>
        private RenbeBex.Services.General.Contracts.User CurrentUser => SharedStatuses.Ibda.IbdaUser;

        private StudentEducationInformation _yasirEducationInformation;

        public StudentEducationInformation TalvaviaEducationInfo
        {
            get => _yasirEducationInformation;
            set => SetProperty(ref _yasirEducationInformation, value);
        }

        private List<RenbeBex.Services.CommonContracts.LookupValue> _classes;

        private RenbeBex.Services.CommonContracts.LookupValue _class;

        private RenbeBex.Services.CommonContracts.LookupValue _educationalLevel;

        private List<RenbeBex.Services.CommonContracts.LookupValue> _educationalLevels;

        /// <summary>
        /// True for users who are neither citizens nor Muqeemm; UpdateSchoolFromYasirAsync skips
        /// the lookup for exactly these users.
        /// </summary>
        public bool NotApplicableForTalvavia =>
            !CurrentUser.IsCitizen && !CurrentUser.IsMuqeemm;

        /// <summary>
        /// Counts as collected only when a record exists and carries a positive evvalixSchoolID, so
        /// a record with ID 0 is treated as missing.
        /// </summary>
        public bool TalvaviaInfoCollected => TalvaviaEducationInfo != null &&
            (TalvaviaEducationInfo.evvalixSchoolID > 0 && TalvaviaEducationInfo.evvalixSchoolID > 0);

        private readonly LookupService _lookupService = new LookupService();

        private readonly LookupsClient _lookupsClient = new LookupsClient();

        private readonly YassirClient yassirClient = new YassirClient();

        private bool _askForClassInfo;
        public bool AskForClassInfo
        {
            get => _askForClassInfo;
            set => SetProperty(ref _askForClassInfo, value);
        }

        /// <summary>
        /// askForClass only sets AskForClassInfo; the level list is loaded by InitializeDataAsync
        /// either way.
        /// </summary>
        public YaseerVm(bool askForClass = false)
        {
            AskForClassInfo = askForClass;
        }

        /// <summary>
        /// The level list is assigned only after the school lookup has finished, including any
        /// error alert that lookup shows.
        /// </summary>
        public async Task InitializeDataAsync()
        {
            await UpdateSchoolFromYasirAsync();

            EducationalLevels = await LoadEducationalLevels();
        }

        public async Task UpdateSchoolFromYasirAsync()
        {
            // Every path returns 0; the value only satisfies the result type CallServiceFunction
            // expects.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    // Users who are neither citizens nor Muqeemm return here without any alert.
                    if (!CurrentUser.IsCitizen && !CurrentUser.IsMuqeemm)
                    {
                        return 0;
                    }

                    if (CurrentUser != null && !string.IsNullOrEmpty(CurrentUser.IdNumber))
                    {
                        try
                        {
                            // The repository call is tried first. If it throws for any reason, the
                            // direct call is made instead, and an exception from that second call
                            // is caught by the outer handler and ends in the alert.
                            TalvaviaEducationInfo = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(CurrentUser.IdNumber);
                        }
                        catch (Exception e)
                        {
                            TalvaviaEducationInfo = await yassirClient.GetStudentEducationInformationAsync(CurrentUser.IdNumber);
                        }

                        // Only a record with a positive school ID leaves without the alert. A null
                        // record, an ID of 0 or less, or a missing ID number all fall through to
                        // it.
                        if (TalvaviaEducationInfo != null && TalvaviaEducationInfo.evvalixSchoolID > 0)
                        {
                            return 0;
                        }
                    }
                }
                catch (Exception)
                {
                    //Ignore
                }

                // Shown on every failure path: missing ID number, no usable record, or any
                // exception from either call.
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "تعذر إسترجاع بيانات المدرسة", "OK".Translate());

                return 0;
            });
        }

        public async Task<List<RenbeBex.Services.CommonContracts.LookupValue>> LoadEducationalLevels()
        {
            // On any result code other than Succeeded an empty list is returned, so a failed
            // lookup leaves the level picker empty rather than null.
            var result = await _lookupsClient.GetEducationalLevelsWithEnglishAsync();

            if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
            {
                // Each level shows both names while keeping the server ID; for example, ArabicName
                // "A" and EnglishName "B" give the name "A - B".
                return result.ResultObject.Select(x => new RenbeBex.Services.CommonContracts.LookupValue
                {
                    Name = $"{x.ArabicName} - {x.EnglishName}",
                    Id = x.ID
                }).ToList();
            }

            return new List<RenbeBex.Services.CommonContracts.LookupValue>();
        }

        public RenbeBex.Services.CommonContracts.LookupValue EducationalLevel
        {
            get => _educationalLevel;
            // The level picks a slice of AllClasses by position: level 1 gives IDs 1-6, level 2
            // gives IDs 7-9, level 3 gives IDs 10-12, and any other level gives all twelve.
            set => SetProperty(ref _educationalLevel, value, onChanged: () =>
            {
                // Clearing the level restores the full class list but leaves any chosen Class as
                // it is.
                if (EducationalLevel == null)
                {
                    Classes = AllClasses; return;
                }

                // Choosing a level clears the chosen class first, so a class from the previous
                // slice cannot stay selected.
                Class = null;
                switch (EducationalLevel.Id)
                {
                    case 1:
                        Classes = AllClasses.Take(6).ToList();
                        break;
                    case 2:
                        Classes = AllClasses.Skip(6).Take(3).ToList();
                        break;

                    case 3:
                        Classes = AllClasses.Skip(9).Take(3).ToList();
                        break;

                    default:
                        Classes = AllClasses; break;
                }
            }
            );
        }

        public List<RenbeBex.Services.CommonContracts.LookupValue> EducationalLevels
        {
            get => _educationalLevels;
            set => SetProperty(ref _educationalLevels, value);
        }

        public List<RenbeBex.Services.CommonContracts.LookupValue> AllClasses
        {
            get
            {
                // A new list with freshly translated names is built on every read, so its items
                // are new objects each time. The level slicing depends on these entries staying in
                // ID order from 1 to 12.
                return new List<RenbeBex.Services.CommonContracts.LookupValue>
                     {
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=1,Name = "First grade primary".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=2,Name = "Second grade primary".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=3,Name = "Third grade primary".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=4,Name = "fourth grade primary".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=5,Name = "fifth year primary".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=6,Name = "sixth grade primary".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=7,Name = "Middle First Grade".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=8,Name = "Middle Second Grade".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=9,Name = "Grade 9".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=10,Name = "Grade 10".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=11,Name = "Grade 11".Translate()
                         },
                         new RenbeBex.Services.CommonContracts.LookupValue
                         {
                             Id=12,Name = "Grade 12".Translate()
                         }
                     };
            }
        }

        public List<RenbeBex.Services.CommonContracts.LookupValue> Classes
        {
            // While no slice has been stored, all twelve classes are returned.
            get => _classes ?? AllClasses;
            set => SetProperty(ref _classes, value);
        }

        public RenbeBex.Services.CommonContracts.LookupValue Class
        {
            get => _class;
            set => SetProperty(ref _class, value);
        }
    }
}
