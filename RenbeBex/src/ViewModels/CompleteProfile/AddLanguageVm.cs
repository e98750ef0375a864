/*
 * View model for adding a language to a profile: it holds the chosen language and its spoken and
 * reading levels, plus the lists the user picks from. Each loader creates a lookup client, checks
 * the response code and maps each returned item's ID and ArabicName into a LookUp or LookupValue.
 * The constructor starts the level fetch without awaiting it, so LanguageLevels stays an empty
 * collection until the fetch finishes and replaces it.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddLanguageVm : ViewModelBase
    {
        /// <summary>
        /// The constructor returns before the levels arrive, so anything bound to LanguageLevels
        /// first sees an empty list and then a new collection.
        /// </summary>
        public AddLanguageVm()
        {
            LanguageLevels = new ObservableCollection<LookupValue>();
            LoadLanguageLevelsTask();
        }

        LookUp _language;
        public LookUp Language
        {
            get => _language;
            set => SetProperty(ref _language, value);
        }
        LookupValue _spokenLevel;
        public LookupValue SpokenLevel
        {
            get => _spokenLevel;
            set => SetProperty(ref _spokenLevel, value);
        }
        LookupValue _readingLevel;
        public LookupValue ReadingLevel
        {
            get => _readingLevel;
            set => SetProperty(ref _readingLevel, value);
        }

        /// <summary>
        /// This field has no initializer and is not set anywhere in this class, so it stays null
        /// until a caller assigns it.
        /// </summary>
        ObservableCollection<LookupValue> _languages;
        public ObservableCollection<LookupValue> Languages
        {
            get => _languages;
            set => SetProperty(ref _languages, value);
        }
        /// <summary>
        /// The constructor also assigns an empty collection, through the setter, so a change
        /// notification fires even before any data loads.
        /// </summary>
        ObservableCollection<LookupValue> _languageLevels = new ObservableCollection<LookupValue>();
        public ObservableCollection<LookupValue> LanguageLevels
        {
            get => _languageLevels;
            set => SetProperty(ref _languageLevels, value);
        }
        /// <summary>
        /// Each get returns a new async delegate, and JsonIgnore keeps it out of serialization. It
        /// does the same work as LoadLanguagesFunction, so a caller that needs a function value can
        /// pass it along.
        /// </summary>
        [JsonIgnore]
        public Func<Task<List<LookUp>>> LoadLanguages => async () =>
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                LookupsClient languagesClient = new LookupsClient();
                var languagesResponse = await languagesClient.GetLanguagesAsync();
                new LookupListResultG();
                // When the response fails the check against "RES00|RES-1", the result is null,
                // which callers can tell apart from an empty list.
                var isValid = await languagesResponse.CheckApiResponse("RES00|RES-1");
                if (!isValid)
                    return null;

                // RES-1 passes the check but means no rows, so the user gets an alert and an empty
                // list comes back.
                if (languagesResponse.ResultCode == "RES-1")
                {
                    await UserDialogs.Instance.NewAlertAsync("There aren’t any languages.".Translate(), "There are no languages.".Translate(), "OK".Translate());
                    return new List<LookUp>();
                }

                // Only ID and ArabicName are copied. If ResultObject is null, the ?. chain makes
                // the whole result null.
                return languagesResponse?.ResultObject?.Select(x => new LookUp()
                {
                    ID = x.ID,
                    ArabicName = x.ArabicName
                }).ToList();
            });
        };

        long _createdBy;

        public long CreatedBy
        {
            get { return _createdBy; }
            set { SetProperty(ref _createdBy, value); }
        }

        int _otherLangId;

        public int OtherLangId
        {
            get { return _otherLangId; }
            set { SetProperty(ref _otherLangId, value); }
        }
        /// <summary>
        /// Same steps as LoadLanguages: null when the check fails, an empty list with an alert on
        /// RES-1, and otherwise the mapped list.
        /// </summary>
        public async Task<List<LookUp>> LoadLanguagesFunction()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                LookupsClient itemsServiceClient = new LookupsClient();
                var itemsResponse = await itemsServiceClient.GetLanguagesAsync();
                new LookupListResultG();
                var response = await itemsResponse.CheckApiResponse("RES00|RES-1");
                if (response)
                {
                    if (itemsResponse.ResultCode == "RES-1")
                    {
                        await UserDialogs.Instance.NewAlertAsync("There aren’t any languages.".Translate(), "There are no languages.".Translate(), "OK".Translate());
                        return new List<LookUp>();
                    }
                    var result = itemsResponse?.ResultObject?.Select(x => new LookUp()
                    {
                        ID = x.ID,
                        ArabicName = x.ArabicName
                    }).ToList();

                    return result;
                }
                else
                    return null;
            });
        }

        /// <summary>
        /// The client is called with -1 as the first argument and userId as the second. A failed
        /// check gives an empty list, unlike the language loaders, which give null.
        /// </summary>
        public async Task<List<UserLanguages>> GetUserLanguages(int userId)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                UserLanguagesClient itemsServiceClient = new UserLanguagesClient();
                var itemsResponse = await itemsServiceClient.GeUserLanguagesAsync(-1, userId);
                new LookupListResultG();
                var response = await itemsResponse.CheckApiResponse("RES00|RES-1");
                if (response)
                {
                    return itemsResponse.ResultObject.ToList();
                }
                else
                    return new List<UserLanguages>();
            });
        }
        /// <summary>
        /// Items are wrapped as LookupValue (Id from ID, Name from ArabicName) inside a
        /// LookupListResultG. RES-1 returns a fresh LookupListResultG with no list assigned, and a
        /// failed check returns null.
        /// </summary>
        public async Task<LookupListResultG> LoadLanguageLevels()
        {
            var serviceResult = await ServiceCaller.CallServiceFunction(async () =>
            {
                LookupsClient itemsServiceClient = new LookupsClient();
                var itemsResponse = await itemsServiceClient.GetLanguageLevelsAsync();
                var response = await itemsResponse.CheckApiResponse("RES00|RES-1");
                if (response)
                {
                    if (itemsResponse.ResultCode == "RES-1")
                    {
                        await UserDialogs.Instance.NewAlertAsync("There aren’t any levels.".Translate(), "There are no levels.".Translate(), "OK".Translate());

                        return new LookupListResultG();
                    }
                    LookupListResultG result = new LookupListResultG
                    {
                        ResultObject = itemsResponse?.ResultObject?.Select(x => new LookupValue() { Id = x.ID, Name = x.ArabicName }).ToList()
                    };
                    return result;
                }
                else
                    return null;
            });
            return serviceResult;

        }
        /// <summary>
        /// The whole collection is replaced rather than filled item by item. For example, if the
        /// service returns three levels, LanguageLevels becomes a new collection of three, set
        /// through the setter.
        /// </summary>
        private async Task LoadLanguageLevelsTask()
        {
            var data = await LoadLanguageLevels();
            this.LanguageLevels = new ObservableCollection<LookupValue>(data.ResultObject);
        }

    }
}
