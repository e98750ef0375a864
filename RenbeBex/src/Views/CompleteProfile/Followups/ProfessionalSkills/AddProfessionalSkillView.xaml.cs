/*
 * Runs a page that either creates or edits one professional experience record, depending on the
 * isAddView flag passed to the constructor with a view model the page keeps. Saving first runs the
 * view model's validation. It then copies the view model's fields into a UserExperiences request
 * and sends it through ServiceCaller to the insert or update call of UserExperiencesClient.
 * Deleting asks for confirmation and sends only the record ID and updater. When the response check
 * passes, both paths pop the page from the shared navigation service.
 */
using System;
using System.Threading.Tasks;
using System.Globalization;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.ProfessionalSkills
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddProfessionalSkillView : ContentPage
    {
        public AddProfessionalSkillVm AddProfessionalSkillVm { get; set; }

        /// <summary>
        /// Chooses the insert or update call, the creator and updater fields, and the success
        /// message.
        /// </summary>
        public bool IsAddView { get; set; }

        public AddProfessionalSkillView(bool isAddView, AddProfessionalSkillVm vm)
        {
            AddProfessionalSkillVm = vm;
            IsAddView = isAddView;
            InitializeComponent();
            // TitleBar and SaveProfessionalSkill are usable only after InitializeComponent, so the
            // labels are set after it.
            TitleBar.Title = isAddView
                ? "Add Professional Experience".Translate()
                : "Professional experience details".Translate();
            // The button label is a fixed string picked by mode and is not passed through
            // Translate like the title.
            SaveProfessionalSkill.Text = isAddView ? "إضافة" : "تعديل";
        }

        private async void SaveProfessionalSkill_OnClicked(object sender, EventArgs e)
        {
            // Validation receives the same view model; a false result returns before any service
            // call is made.
            if (!await AddProfessionalSkillVm.ValidateProfessionalSkillData(AddProfessionalSkillVm)) return;

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var userExperiencesRequest = new UserExperiences()
                {
                    ID = AddProfessionalSkillVm.Id,
                    UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                    FromDate = AddProfessionalSkillVm.FromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    ToDate = AddProfessionalSkillVm.IsCurrentlyWork ? string.Empty :
                        AddProfessionalSkillVm.ToDate.HasValue ? AddProfessionalSkillVm.ToDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : string.Empty,
                    JobTitle = AddProfessionalSkillVm.JobTitle,
                    LK_JobTypeID = AddProfessionalSkillVm.JobType.Id,
                    CompanyName = AddProfessionalSkillVm.CompanyName,
                    ExperienceDesc = !string.IsNullOrEmpty(AddProfessionalSkillVm.ExperienceDesc) ? AddProfessionalSkillVm.ExperienceDesc : "",
                    CertificateURL = AddProfessionalSkillVm.CertificateUrl,
                    CreatedBy = IsAddView ? SharedStatuses.Taarrof.TaarrofUser.ID : AddProfessionalSkillVm.CreatedBy,
                    UpdatedBy = IsAddView ? null : (long?)SharedStatuses.Taarrof.TaarrofUser.ID,
                    IsCurrentlyWork = AddProfessionalSkillVm.IsCurrentlyWork,
                    ExperianceFieldID = AddProfessionalSkillVm.ExperianceField.Id,
                };

                // The desired and volunteer fields are sent only for a current job. Otherwise they
                // are cleared to null, even if the view model still holds values.
                if (AddProfessionalSkillVm.IsCurrentlyWork)
                {
                    userExperiencesRequest.DesireExperianceFieldID = AddProfessionalSkillVm.DesireExperianceField?.Id;
                    userExperiencesRequest.WorkVolunteerExperianceFieldID = AddProfessionalSkillVm.WorkVolunteerExperianceField?.Id;
                }
                else
                {
                    userExperiencesRequest.DesireExperianceFieldID = null;
                    userExperiencesRequest.WorkVolunteerExperianceFieldID = null;
                }

                // A certificate URL is also sent as the single attachment, with fixed type and
                // status codes. An empty URL leaves ExperienceAttachments unset.
                if (!string.IsNullOrEmpty(userExperiencesRequest.CertificateURL))
                {
                    userExperiencesRequest.ExperienceAttachments = new System.Collections.Generic.List<UserExperienceAttachment>();
                    userExperiencesRequest.ExperienceAttachments.Add(new UserExperienceAttachment()
                    {
                        AttachmentURL = userExperiencesRequest.CertificateURL,
                        AttachmentTypeCode = "AFT06",
                        StatusCode = "AST01"
                    });
                }

                var settingsClient = new UserExperiencesClient();

                var response = IsAddView
                    ? await settingsClient.InsertUserExperiencesAsync(userExperiencesRequest)
                    : await settingsClient.UpdateUserExperiencesAsync(userExperiencesRequest);
                // CheckApiResponse receives a pipe-separated list of codes. Only a true result
                // shows the alert and pops the page.
                if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                {
                    var message = !IsAddView ? 
                        "Professional Experience Updated.".Translate() : "Professional experience information added successfully.".Translate();
                    await UserDialogs.Instance.NewAlertAsync(new AlertConfig() { Title = "", Message = message, OkText = "Done".Translate() });
                    await SharedStatuses.NavigationService.PopAsync();
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }
                // The lambda returns 0 whatever the response was.
                return 0;
            }, true);
        }

        /// <summary>
        /// Nothing is sent unless the user confirms the dialog.
        /// </summary>
        private async void DeleteProfessionalSkill_OnClicked_(object sender, EventArgs e)
        {
            if (await UserDialogs.Instance.ConfirmAsync("Are you sure you want to delete this professional experience?".Translate(), "Delete Professional Experience".Translate(), "Yeah".Translate(),
                    "No".Translate()))
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var settingsClient = new UserExperiencesClient();
                    // The delete request carries only the record ID and the current user as
                    // updater.
                    var response = await settingsClient.DeleteUserExperiencesAsync(new UserExperiences()
                    {
                        ID = AddProfessionalSkillVm.Id,
                        UpdatedBy = SharedStatuses.Taarrof.TaarrofUser.ID
                    });
                    if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                    {
                        // Unlike saving, a successful delete shows no alert and just pops the
                        // page.
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    return 0;
                }, true);
            }
        }
    }
}
