/*
 * Adds or edits one user activity and can delete it. The constructor fixes the mode through
 * IsAddView and keeps the view model that every handler reads. Saving first validates through the
 * view model, then builds a UserActivities record with two attachment entries. It sends that
 * record to insert or update depending on the mode, checks the response against a list of accepted
 * codes, and on success alerts the user and pops the page. Deleting asks for confirmation, sends
 * the activity Id with the current user's ID, and pops the page when the response is accepted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.General;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.Activities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddActivityView : ContentPage
    {
        /// <summary>
        /// Supplies every field that is saved and is also passed to its own validation, so it must
        /// be set before any button handler runs.
        /// </summary>
        public AddActivityVm AddActivityVm { get; set; }
        /// <summary>
        /// Decides both the service call (insert or update) and whether CreatedBy or UpdatedBy gets
        /// the current user's ID.
        /// </summary>
        public bool IsAddView { get; set; }

        public AddActivityView(bool isAddView ,AddActivityVm vm)
        {
            AddActivityVm = vm;
            IsAddView = isAddView;
            InitializeComponent();
            // Title and SaveActivity are named XAML elements, so they can only be set after
            // InitializeComponent has created them.
            Title.Title = isAddView ? TranslateExtension.Translate("Add Activity/ Event") : TranslateExtension.Translate("Activity/ Event Details");
            SaveActivity.Text =  isAddView ? "إضافة" : "تعديل";
        }

        private async void SaveActivity_OnClicked(object sender, EventArgs e)
        {
            // A failed validation returns before any service call, so nothing is sent.
            if (!await AddActivityVm.ValidateActivityData(AddActivityVm)) return;
            
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // ToDate is sent empty when the activity is continuous even if a date is held, and
                // also when no date is held. Both dates use the invariant culture, so the
                // day/month/year text does not depend on the device's culture.
                var userActivities = new UserActivities
                {
                    ID = AddActivityVm.Id,
                    UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                    FromDate = AddActivityVm.FromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    ToDate = AddActivityVm.IsContinuous ? string.Empty : AddActivityVm.ToDate?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) ?? string.Empty,
                    ActivityTitle = AddActivityVm.ActivityTitle,
                    ActivitySide = AddActivityVm.ActivitySide,
                    ActivityPlace = AddActivityVm.ActivityPlace,
                    ActivityDesc = AddActivityVm.ActivityDesc,
                    CreatedBy = IsAddView ? SharedStatuses.Taarrof.TaarrofUser.ID : AddActivityVm.CreatedBy,
                    UpdatedBy = IsAddView ? (long?) null : SharedStatuses.Taarrof.TaarrofUser.ID,
                    ActivityType = AddActivityVm.ActivityType.Id.ToString(),
                    UserActivityType = new ActivityTypes {ID = AddActivityVm.ActivityType.Id},
                    IsContinuous = AddActivityVm.IsContinuous,
                    ActivityAttachments = new List<UserActivityAttachment>
                    {
                        new UserActivityAttachment
                        {
                            // Both attachment entries are always sent, even when their URLs are
                            // empty.
                            UserActivityID = AddActivityVm.Id,
                            AttachmentURL = AddActivityVm.ParticipationCertificateUrl,
                            AttachmentTypeCode = "AFT01",
                            IsCertificate = true,
                            StatusCode = "AST01"
                        },

                        new UserActivityAttachment
                        {
                            UserActivityID = AddActivityVm.Id,
                            AttachmentURL = AddActivityVm.PassCertificateUrl,
                            AttachmentTypeCode = "AFT02",
                            IsCertificate = false,
                            StatusCode = "AST01"
                        }
                    }
                };

                // The same accepted-code list is repeated as a literal in the delete handler.
                const string resultsCodesWhiteList = "OPP00|RES00|RES-1|RES02";
                var userActivitiesClient = new UserActivitiesClient();
                var userActivitiesServiceResult = IsAddView
                    ? await userActivitiesClient.InsertUserActivitiesAsync(userActivities)
                    : await userActivitiesClient.UpdateUserActivitiesAsync(userActivities);

                // Only a true result leads to the success alert and navigation; otherwise the page
                // stays open.
                var result = await SharedCommands.CheckApiResponse<int>(userActivitiesServiceResult,
                    resultsCodesWhiteList,
                    null, null, true, true, null, null);

                if (result)
                {
                    var msg = IsAddView ? "تم إضافة الفعالية بنجاح" : "تم تعديل الفعالية بنجاح";
                    await UserDialogs.Instance.NewAlertAsync(msg, null, TranslateExtension.Translate("Done"));
                     // The page is popped only after the alert is dismissed. The two-second delay
                     // that follows still runs inside CallServiceFunction, so the wrapper finishes
                     // two seconds later.
                     await NavigationService.PopAsync();
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                // Satisfies the wrapper's function signature; the handler discards the value.
                return 0;
            }, true, null, null, true);
        }

        private async void DeleteActivity_OnClicked(object sender, EventArgs e)
        {
            
            // Declining the dialog skips the service call entirely.
            if (await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the activity or event?"),
                TranslateExtension.Translate("Delete Activity/ Event"), TranslateExtension.Translate("Yeah"),TranslateExtension.Translate("No")))
            {
                await ServiceCaller.CallServiceFunction(async () =>
                { 
                    var userActivitiesClient = new UserActivitiesClient();
                    var userActivitiesServiceResult = await userActivitiesClient.DeleteUserActivitiesAsync(AddActivityVm.Id, SharedStatuses.Taarrof.TaarrofUser.ID);
                    // The response is read as JToken here, where saving reads it as int, but it
                    // goes through the same check.
                    var userActivityResult = await SharedCommands.CheckApiResponse<JToken>(userActivitiesServiceResult, "OPP00|RES00|RES-1|RES02", null, null, true, true, null, null);
                    if (userActivityResult)
                    {
                        // On an unaccepted response the page stays open.
                        await NavigationService.PopAsync();
                    }

                    return 0;
                }, true, null, null, true);
            }
        }

        private void ActivityType_SelectedItemChanged()
        {
        }
    }
}
