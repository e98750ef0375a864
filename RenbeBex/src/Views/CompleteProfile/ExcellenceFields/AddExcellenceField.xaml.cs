/*
 * Code-behind for a page that adds a new area-of-excellence entry for the current user or edits an
 * existing one, depending on the flag passed to the constructor. Example rows are collected
 * locally in the view model's Examples list, then the whole entry is sent to
 * UserExcellencesInfoClient as an insert or an update. Each time the page appears it loads the
 * user's existing entries into _userExcellences, and the picker check compares the chosen
 * excellence against that array. Service calls go through ServiceCaller.CallServiceFunction, and a
 * successful save or delete pops the page.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.ExcellenceFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddExcellenceField : ContentPage
    {
        /// <summary>
        /// The user's existing entries, null until LoadExcellences gets an accepted response; the
        /// picker duplicate check is skipped while it is null.
        /// </summary>
        private UserExcellencesInfo[] _userExcellences;
        public AddExcellenceField(bool isAddView, AddUserExcellenceInfoVm vm)
        {
            // Both values are assigned before InitializeComponent, so they are already set when
            // the XAML is built.
            AddUserExcellenceInfoVm = vm;
            IsAddView = isAddView;
            InitializeComponent();
            Title.Title = isAddView ? "Add Area of \u200B\u200BExcellence".Translate() : "Areas of \u200B\u200BExcellence Details".Translate();
        }
        protected override void OnAppearing()
        {
            // The load is queued on the main thread and reruns on every appearance, refreshing
            // _userExcellences after returning from another page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadExcellences();
            });
        }
        public ICommand OpenUrlCommand
        {
            // A new Command is built on every read of the property; the parameter's text becomes
            // the alert body.
            get => new Command<object>(async parameter =>
            {
                await Application.Current.MainPage.DisplayAlert("نموذج/مثال على مجال التميز", parameter.ToString(), "إغلاق");
            });
        }
        public AddUserExcellenceInfoVm AddUserExcellenceInfoVm { get; set; }
        public bool IsAddView { get; set; }
        public IAsyncCommand<Example> DeleteExampleCommand => new AsyncCommand<Example>(async parameter =>
            {
                if (await UserDialogs.Instance.ConfirmAsync("Are you sure you want to delete this form?".Translate(), "Delete Form".Translate(), "Yeah".Translate(), "No".Translate()))
                {
                    // The example is matched by Id, so the Ids set in AddExample_OnClicked must
                    // stay unique within the list.
                    AddUserExcellenceInfoVm.Examples.Remove(AddUserExcellenceInfoVm.Examples.FirstOrDefault(c => c.Id == parameter.Id));
                }
            });
        private async void AddExample_OnClicked(object sender, EventArgs e)
        {
            if (!await AddUserExcellenceInfoVm.ValidateExampleData(AddUserExcellenceInfoVm))
                return;
            // A new Id is one past the current maximum, e.g. existing Ids 1 and 3 give 4, and an
            // empty list gives 1.
            AddUserExcellenceInfoVm.CurrentExample.Id = AddUserExcellenceInfoVm.Examples?.Count == 0 ? 1 : AddUserExcellenceInfoVm.Examples.Max(c => c.Id) + 1;
            AddUserExcellenceInfoVm.Examples.Add(AddUserExcellenceInfoVm.CurrentExample);
            // A fresh Example replaces the one just added, so later edits to the form do not
            // change the stored row.
            AddUserExcellenceInfoVm.CurrentExample = new Example();
        }
        private async void SaveExcellence_OnClicked(object sender, EventArgs e)
        {
            if (!await AddUserExcellenceInfoVm.ValidateUserExcellenceData(AddUserExcellenceInfoVm))
                return;

            await ServiceCaller.CallServiceFunction(async () =>
                    {
                        // When editing, CreatedBy keeps the view model's original value and
                        // UpdatedBy is the current user; when adding, CreatedBy is the current
                        // user and UpdatedBy is null.
                        var p = new UserExcellencesInfo()
                        {
                            ID = AddUserExcellenceInfoVm.Id,
                            UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                            ExcellenceID = AddUserExcellenceInfoVm.Excellence.Id,
                            ExcellencesExamples = AddUserExcellenceInfoVm.Examples.Select(c => new UserExcellencesExamples { ID = c.Id, Example = c.ExampleText, URL = c.Url }).ToList(),
                            Status = "UES01",
                            CreatedBy = IsAddView ? SharedStatuses.Taarrof.TaarrofUser.ID : AddUserExcellenceInfoVm.CreatedBy,
                            UpdatedBy = IsAddView ? (long?)null : SharedStatuses.Taarrof.TaarrofUser.ID
                        };
                        Console.WriteLine(JsonConvert.SerializeObject(p));
                        var client = new UserExcellencesInfoClient();
                        // IsAddView alone decides between insert and update; the same payload
                        // shape is used for both.
                        var response = IsAddView ? await client.InsertUserExcellencesInfoAsync(p) : await client.UpdateUserExcellencesInfoAsync(p);
                        if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                        {
                            var message = IsAddView ? "Area of \u200B\u200BExcellence added successfully.".Translate() : "Area of \u200B\u200BExcellence has been modified".Translate();
                            await UserDialogs.Instance.NewAlertAsync(new AlertConfig { Title = "", Message = message, OkText = "Done".Translate() });
                            // The page is popped only when the response code is in the accepted
                            // list; otherwise the user stays on the form.
                            await SharedStatuses.NavigationService.PopAsync();
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                        // The delegate's return value is unused here and only satisfies the
                        // generic signature of CallServiceFunction.
                        return default(int);
                    });
        }
        private async void DeleteExcellence_OnClicked(object sender, EventArgs e)
        {
            if (await UserDialogs.Instance.ConfirmAsync("Are you sure you want to delete the area of excellence?".Translate(), "Delete Area of \u200B\u200BExcellence".Translate(), "Yeah".Translate(), "No".Translate()))
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var client = new UserExcellencesInfoClient();
                    // The entry is deleted by the view model's Id together with the current user's
                    // ID.
                    var response = await client.DeleteUserExcellencesInfoAsync(AddUserExcellenceInfoVm.Id, SharedStatuses.Taarrof.TaarrofUser.ID);
                    if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                        await SharedStatuses.NavigationService.PopAsync();
                    return default(int);
                });
        }
        private async Task LoadExcellences()
        {
            var client = new UserExcellencesInfoClient();
            var response = await client.GeUserExcellencesWithExamplesAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);
            // The array is replaced only on an accepted code, so a failed call leaves the previous
            // value in place.
            if (await response.CheckApiResponse("RES00|RES-1"))
            {
                _userExcellences = response.ResultObject;
            }
        }

        private void PickerFields_SelectedItemChanged()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var item = AddUserExcellenceInfoVm.Excellence;
                // An entry counts as a duplicate when any loaded entry has the same ExcellenceID
                // as the picked excellence.
                if (item != null && _userExcellences != null && _userExcellences.Any(a => a.ExcellenceID == item.Id))
                {
                    await UserDialogs.Instance.NewAlertAsync(new AlertConfig
                    {
                        Title = "خطأ",
                        Message = "لقد قمت بإضافة مجال " + item.Name + " من قبل.",
                        OkText = "إغلاق"
                    });
                    // The selection is cleared after the alert, so a duplicate excellence cannot
                    // stay selected and be saved.
                    AddUserExcellenceInfoVm.Excellence = null;
                }
            });
        }
    }
}
