/*
 * Code-behind for a page that adds, edits or deletes one of the current user's languages. The
 * constructor stores the view model and mode before InitializeComponent so the XAML bindings see
 * them. Binding-context handlers then fill the spoken-level switch and the language picker from
 * the view model's loaders. Saving checks the selections, builds a UserLanguages record, and
 * inserts or updates it through UserLanguagesClient depending on IsAddView; after a successful
 * response it shows a confirmation and pops the page. Deleting asks for confirmation, calls the
 * delete endpoint with OtherLangId, and pops the page on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Languages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddLanguageView
    {
        private AddLanguageVm _addLanguageVm;

        public AddLanguageView(bool isAddView, AddLanguageVm vm)
        {
            // Assigned before InitializeComponent so that bindings to AddLanguageVm already find
            // it set.
            AddLanguageVm = vm;
            IsAddView = isAddView;
            InitializeComponent();
            // The delete button is shown only in edit mode and only when the language ID is
            // greater than 2. A null view model or language gives a null comparison, which is
            // false, so the button stays hidden.
            DeleteLanguage.IsVisible = !isAddView && AddLanguageVm?.Language?.ID > 2;
            TitleBar.Title = isAddView ? "Add Language".Translate() : "Language Details".Translate();
        }

        public AddLanguageVm AddLanguageVm
        {
            get => _addLanguageVm;
            set
            {
                // Skipping an assignment of the same reference avoids a redundant PropertyChanged
                // notification.
                if (value == _addLanguageVm) return;
                _addLanguageVm = value;
                OnPropertyChanged(nameof(AddLanguageVm));
            }
        }

        public bool IsAddView { get; set; }

        private async void SpokenLevel_OnBindingContextChanged(object sender, EventArgs e)
        {
            // The levels are loaded when the switch receives its binding context, and ResultObject
            // becomes the switch's items.
            LookupListResultG levels = await AddLanguageVm.LoadLanguageLevels();
            ((SegmentedSwitch) sender).Items = levels.ResultObject;
        }
        private async void SaveLanguages_OnClicked(object sender, EventArgs e)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Each failed check shows an alert and returns 0 before any service call is made.
                if (AddLanguageVm.Language == null)
                {
                    await UserDialogs.Instance.NewAlertAsync("Please select a language.".Translate());
                    return 0;

                }
                if (AddLanguageVm.SpokenLevel == null || AddLanguageVm.ReadingLevel == null)
                {
                    await UserDialogs.Instance.NewAlertAsync("Please fill in the required fields.".Translate());
                    return 0;
                }

                // In add mode the current user is the creator and UpdatedBy is null. In edit mode
                // the stored CreatedBy is kept and the current user is recorded as the updater.
                UserLanguages ul = new UserLanguages
                {
                    ID = AddLanguageVm.OtherLangId,
                    UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                    UserFullName = SharedStatuses.Taarrof.TaarrofUser.FullName,
                    LanguageID = AddLanguageVm.Language.ID,
                    SpeakLevelID = AddLanguageVm.SpokenLevel.Id,
                    ReadAndWriteLevelID = AddLanguageVm.ReadingLevel.Id,
                    CreatedBy = IsAddView ? SharedStatuses.Taarrof.TaarrofUser.ID : AddLanguageVm.CreatedBy,
                    UpdatedBy = IsAddView ? (long?)null : SharedStatuses.Taarrof.TaarrofUser.ID
                };
                UserLanguagesClient client = new UserLanguagesClient();
                ApiResult res;
                if (IsAddView)
                    res = await client.InsertUserLanguagesAsync(new[] { ul }, SharedStatuses.Taarrof.TaarrofUser.ID,
                        IsAddView ? SharedStatuses.Taarrof.TaarrofUser.ID : AddLanguageVm.CreatedBy);
                else
                    res = await client.UpdateUserLanguagesAsync(ul);
                // Insert and update share this response check, and only a successful result leads
                // to the confirmation and navigation.
                bool isSucceed = await SharedCommands.CheckApiResponse<JToken>(res);

                if (isSucceed)
                {
                    string dialogMessage = !IsAddView ? "Language has been modified.".Translate() : "Language added successfully.".Translate();
                   await  UserDialogs.Instance.NewAlertAsync(new AlertConfig
                    {
                        Title ="",
                        Message =dialogMessage,
                        OkText = "Done".Translate()
                   
                    });

                    // Because NewAlertAsync is awaited, the page is popped only after the user
                    // dismisses the alert.
                    await SharedStatuses.NavigationService.PopAsync();
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                return 0;
            });

        }

        private async void Languages_OnBindingContextChanged(object sender, EventArgs e)
        {
            List<UserLanguages> userLanguages =
                await AddLanguageVm.GetUserLanguages(SharedStatuses.Taarrof.TaarrofUser.ID);

            // The picker leaves out IDs 1 and 2 and every language the user already has. For
            // example, if the user has language 5 and the loader returns 1, 2, 5 and 7, only 7 is
            // offered.
            List<LookUp> languages = await AddLanguageVm.LoadLanguagesFunction();
            ((PopupSelectionEntry<LookUp>) sender).Items =
                languages.Where(c =>
                        !userLanguages.Select(x => x.LanguageID)
                            .Contains(c.ID) && c.ID != 1 && c.ID != 2)
                    .ToList();
        }

        private async void DeleteLanguage_OnClicked(object sender, EventArgs e)
        {
            // The prompt names the selected language by its ArabicName.
            bool confirmDelete = await UserDialogs.Instance.ConfirmAsync(
                string.Format("Are you sure you want to delete {0}?".Translate(), AddLanguageVm.Language.ArabicName),
                "Delete Language".Translate(), "Yeah".Translate(),
                "No".Translate());
            if (confirmDelete)
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    UserLanguagesClient client = new UserLanguagesClient();
                    // The record to delete is identified by OtherLangId, the same ID that saving
                    // puts on the record.
                    ApiResult result = await client.DeleteUserLanguagesAsync(AddLanguageVm.OtherLangId,
                        SharedStatuses.Taarrof.TaarrofUser.ID);
                    if (await SharedCommands.CheckApiResponse<JToken>(result))
                    {
                        await SharedStatuses.NavigationService.PopAsync();
                    }

                    return 0;
                });
            }
        }
    }
}
