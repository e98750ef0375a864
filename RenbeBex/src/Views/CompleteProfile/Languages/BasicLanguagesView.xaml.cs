/*
 * Lets the user pick spoken and reading/writing levels for Arabic and English and saves them as
 * two language records for the current user. The page holds the selection state itself: four level
 * properties and the Levels list raise property-change notifications so bound controls refresh.
 * Each time the page appears, LoadLanguageLevels asks the lookup service for the level list and
 * keeps the three built-in levels when the result code is RES-1. SaveCommand checks that all four
 * levels are chosen, builds the records from the shared current user, sends them in one insert
 * call and pops the page after a passing response.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace RenbeBex.Views.CompleteProfile.Languages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicLanguagesView : ContentPage
    {
        LookupValue _arabicSpokenLevel;
        public LookupValue ArabicSpokenLevel
        {
            get => _arabicSpokenLevel;
            set
            {
                // Reference comparison, so only a different instance raises PropertyChanged for
                // the bound switch.
                if (value == _arabicSpokenLevel)
                    return;

                _arabicSpokenLevel = value;
                OnPropertyChanged(nameof(ArabicSpokenLevel));
            }
        }

        /// <summary>
        /// The fallback levels have Ids 1–3, with names translated when the page is constructed.
        /// </summary>
        List<LookupValue> _levels = new List<LookupValue>() { new LookupValue() { Id = 1, Name = TranslateExtension.Translate("Beginner") }, new LookupValue() { Id = 2, Name = TranslateExtension.Translate("Intermediate") }, new LookupValue() { Id = 3, Name = TranslateExtension.Translate("Advanced") }
        };
        public List<LookupValue> Levels
        {
            get => _levels;
            set
            {
                // If the service returns no ResultObject, the null-conditional chain in
                // LoadLanguageLevels assigns null here; null is a different reference from the
                // current list, so the change is stored and notified.
                if (value == _levels)
                    return;

                _levels = value;
                OnPropertyChanged(nameof(Levels));
            }
        }
        LookupValue _arabicReadingLevel;
        public LookupValue ArabicReadingLevel
        {
            get => _arabicReadingLevel;
            set
            {
                if (value == _arabicReadingLevel)
                    return;

                _arabicReadingLevel = value;
                OnPropertyChanged(nameof(ArabicReadingLevel));
            }
        }


        LookupValue _englishSpokenLevel;
        public LookupValue EnglishSpokenLevel
        {
            get => _englishSpokenLevel;
            set
            {
                if (value == _englishSpokenLevel)
                    return;

                _englishSpokenLevel = value;
                OnPropertyChanged(nameof(EnglishSpokenLevel));
            }
        }
        LookupValue _englishReadingLevel;
        public LookupValue EnglishReadingLevel
        {
            get => _englishReadingLevel;
            set
            {
                if (value == _englishReadingLevel)
                    return;

                _englishReadingLevel = value;
                OnPropertyChanged(nameof(EnglishReadingLevel));
            }
        }
        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public IAsyncCommand SaveCommand => new AsyncCommand(async () =>
        {
            // The record building below reads .Id from all four selections, so this guard is what
            // keeps a missing choice from turning into a null dereference inside the service call.
            if (ArabicSpokenLevel == null || ArabicReadingLevel == null || EnglishSpokenLevel == null || EnglishReadingLevel == null)
            {
                await UserDialogs.Instance.NewAlertAsync("Please fill in the required fields.".Translate());
                return;
            }
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The record IDs are the fixed values 1 and 2, not values read from earlier data,
                // and the current user's ID fills UserID, CreatedBy and UpdatedBy alike.
                var userLanguages = new List<Services.CompleteProfileService.UserLanguages>
                {
                    new Services.CompleteProfileService.UserLanguages
                    {
                        // LanguageID 1 is paired with the Arabic selections and 2 with the English
                        // ones.
                        ID = 1,
                        UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                        UserFullName = SharedStatuses.Taarrof.TaarrofUser.FullName,
                        LanguageID = 1,
                        SpeakLevelID = ArabicSpokenLevel.Id,
                        ReadAndWriteLevelID = ArabicReadingLevel.Id,
                        CreatedBy = SharedStatuses.Taarrof.TaarrofUser.ID,
                        UpdatedBy = SharedStatuses.Taarrof.TaarrofUser.ID,
                    },
                    new Services.CompleteProfileService.UserLanguages
                    {
                        ID = 2,
                        UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                        UserFullName = SharedStatuses.Taarrof.TaarrofUser.FullName,
                        LanguageID = 2,
                        SpeakLevelID = EnglishSpokenLevel.Id,
                        ReadAndWriteLevelID = EnglishReadingLevel.Id,
                        CreatedBy = SharedStatuses.Taarrof.TaarrofUser.ID,
                        UpdatedBy = SharedStatuses.Taarrof.TaarrofUser.ID,
                    }
                };
                // A new client is created on every save, so no connection state is kept between
                // presses.
                var client = new Services.CompleteProfileService.UserLanguagesClient();
                // Besides the list, the current user's ID is passed twice as the insert call's
                // extra arguments, and the success alert only follows when CheckApiResponse
                // returns true.
                if (await SharedCommands.CheckApiResponse(await client.InsertUserLanguagesAsync(userLanguages, SharedStatuses.Taarrof.TaarrofUser.ID, SharedStatuses.Taarrof.TaarrofUser.ID)))
                {
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Added successfully."), null, TranslateExtension.Translate("OK"));
                    // The page is popped only when the response check passes; otherwise the user
                    // stays on it with the selections intact.
                    await SharedStatuses.NavigationService.PopAsync();
                }
                // The returned 0 is only the delegate's result; SaveCommand awaits
                // CallServiceFunction without reading its value.
                return 0;
            });
        });
        public BasicLanguagesView()
        {
            // Field initializers, including the translated fallback levels, run before this call,
            // so Levels already holds three entries when the XAML is loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Because this is async void, the framework does not wait for the load; the page can
        /// already be showing while the levels request is in flight.
        /// </summary>
        protected override async void OnAppearing()
        {
            // Levels are reloaded every time the page appears, before base.OnAppearing runs.
            await LoadLanguageLevels();
            base.OnAppearing();
        }
        public async System.Threading.Tasks.Task LoadLanguageLevels()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Each call issues a fresh request; every returned item becomes a LookupValue with
                // its ID as Id and its ArabicName as Name.
                var client = new Services.CompleteProfileService.LookupsClient();
                var itemsResponse = await client.GetLanguageLevelsAsync();
                if (await SharedCommands.CheckApiResponse(itemsResponse))
                {
                    // Only when the result code is RES-1 do the built-in levels stay; any other
                    // passing response replaces them.
                    if (itemsResponse.ResultCode == "RES-1")
                    {
                        // Assigning the same list instance hits the equality guard, so no change
                        // notification is raised and the three built-in levels stay bound.
                        Levels = _levels;
                    }
                    else
                        Levels = itemsResponse.ResultObject?.Select(x => new LookupValue { Id = x.ID, Name = x.ArabicName })?.ToList();
                }
                // The 0 is only the delegate's result; LoadLanguageLevels ignores what
                // CallServiceFunction returns.
                return 0;
            });
        }
    }
}
