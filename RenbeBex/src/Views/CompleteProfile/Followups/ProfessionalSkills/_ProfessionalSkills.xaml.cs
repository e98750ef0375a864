/*
 * A StackLayout that lists the signed-in user's professional experiences, fetched through
 * UserExperiencesClient and mapped into AddProfessionalSkillVm items exposed by Experiences. The
 * constructor creates an empty list, builds the XAML and starts loading without awaiting it. The
 * add button and the edit command both push AddProfessionalSkillView and subscribe
 * Page_Disappearing, so the whole list is fetched again after that page goes away. The attachments
 * command fetches the record again and shows its first attachment in a popup. Service work runs
 * inside ServiceCaller.CallServiceFunction, and responses are used only after
 * SharedCommands.CheckApiResponse accepts them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ApiResultG = RenbeBex.Services.CommonContracts.ApiResultG<RenbeBex.Services.CompleteProfileService.UserExperiences[]>;

namespace RenbeBex.Views.CompleteProfile.Followups.ProfessionalSkills
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProfessionalSkills : StackLayout
    {
        /// <summary>
        /// Backing field for Experiences; LoadExperiences replaces it with a new collection on each
        /// successful load.
        /// </summary>
        private ObservableCollection<AddProfessionalSkillVm> experiences;
        public ObservableCollection<AddProfessionalSkillVm> Experiences
        {
            // Assigning the same instance returns early with no notification; a new instance
            // raises PropertyChanged for Experiences so bindings pick up the replacement list.
            set
            {
                if (value == experiences)
                {
                    return;
                }

                experiences = value;
                OnPropertyChanged();
            }

            get => experiences;
        }

        /// <summary>
        /// The getter builds a new AsyncCommand on each read. The command fetches the selected
        /// record again by its Id and the current user's ID, then opens the edit page.
        /// </summary>
        public IAsyncCommand<AddProfessionalSkillVm> EditProfessionalSkill => new AsyncCommand<AddProfessionalSkillVm>(
            async (parameter) =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    UserExperiencesClient serviceClient = new UserExperiencesClient();
                    ApiResultG response = await serviceClient.GetUserExperiencesByIDOrUserIDAsync(parameter.Id,
                        SharedStatuses.Taarrof.TaarrofUser.ID);

                    if (await SharedCommands.CheckApiResponse(response))
                    {
                        // A null or empty result ends the call without navigating.
                        if (response.ResultObject is null ||
                            response.ResultObject.Any() == false)
                        {
                            return 0;
                        }

                        // Picks the returned entry whose ID matches the tapped item.
                        var item = response.ResultObject.FirstOrDefault(a => a.ID == parameter.Id);

                        // Same mapping as LoadExperiences: FromDate falls back to today when
                        // ParseDate cannot read it, each missing lookup ID becomes an empty
                        // LookupValue, and ExistAttachements is true only for a non-null
                        // attachment list with at least one entry.
                        AddProfessionalSkillVm skillVm = new AddProfessionalSkillVm
                        {
                            Id = item.ID, FromDate = ParseHelper.ParseDate(item.FromDate, DateTime.Today).Value,
                            ToDate = ParseHelper.ParseDate(item.ToDate),
                            IsCurrentlyWork = item.IsCurrentlyWork,
                            JobTitle = item.JobTitle,
                            ExperianceField = item.ExperianceFieldID == null
                                ? new LookupValue()
                                : new LookupValue {Id = item.ExperianceFieldID.Value, Name = item.ExperianceFieldName},
                            DesireExperianceField = item.DesireExperianceFieldID == null
                                ? new LookupValue()
                                : new LookupValue
                                {
                                    Id = item.DesireExperianceFieldID.Value, Name = item.DesireExperianceFieldName
                                },
                            WorkVolunteerExperianceField = item.WorkVolunteerExperianceFieldID == null
                                ? new LookupValue()
                                : new LookupValue
                                {
                                    Id = item.WorkVolunteerExperianceFieldID.Value,
                                    Name = item.WorkVolunteerExperianceFieldName
                                },
                            JobType = item.LK_JobTypeID == null
                                ? new LookupValue()
                                : new LookupValue {Id = item.LK_JobTypeID.Value, Name = item.JobTypeName},
                            CompanyName = item.CompanyName,
                            ExperienceDesc = item.ExperienceDesc,
                            CertificateUrl = item.CertificateURL,
                            CreatedBy = item.CreatedBy,
                            ExistAttachements = item.ExperienceAttachments is {Count: > 0}
                        };

                        // false here and true in Button_OnClicked separate the edit page from the
                        // add page.
                        var view = new AddProfessionalSkillView(false, skillVm);
                        // Subscribing makes the list reload once the edit page disappears.
                        view.Disappearing += Page_Disappearing;
                        await SharedStatuses.NavigationService.PushAsync(view);
                    }

                    // The 0 is only the value the wrapped function returns; isShowLoading shows
                    // the loader during the call.
                    return 0;
                }, isShowLoading: true);
            });

        /// <summary>
        /// Fetches the selected record again and shows its first attachment in a popup; this call
        /// runs without the loader.
        /// </summary>
        public IAsyncCommand<AddProfessionalSkillVm> DisplayAttachementsCommand => new AsyncCommand<AddProfessionalSkillVm>(
            async (parameter) =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    UserExperiencesClient serviceClient = new UserExperiencesClient();
                    ApiResultG response = await serviceClient.GetUserExperiencesByIDOrUserIDAsync(parameter.Id,
                        SharedStatuses.Taarrof.TaarrofUser.ID);

                    if (await SharedCommands.CheckApiResponse(response))
                    {
                        if (response.ResultObject is { })
                        {
                            // Requires an entry with this Id and at least one attachment, so the
                            // FirstOrDefault below always finds a match and a non-null list.
                            if (response.ResultObject.Any(c => c.ID == parameter.Id &&
                                                               c.ExperienceAttachments is {Count: > 0}))
                            {
                                // The counter starts at 1 and only one item is built, so the popup
                                // item always gets Id 1.
                                int i = 1;
                                var attachment = response.ResultObject.FirstOrDefault(c => c.ID == parameter.Id &&
                                                                                           c.ExperienceAttachments is {Count: > 0})
                                    .ExperienceAttachments.FirstOrDefault();
                                ProfessionalSkillAttachementsVm attachemetItem = new ProfessionalSkillAttachementsVm()
                                {
                                    Id = i++,
                                    AttachementName = attachment.Name,
                                    AttachementStatus = attachment.StatusName,
                                    AttachementUrl = attachment.AttachmentURL
                                };

                                // The popup receives a collection with just the first attachment,
                                // even when the record has several.
                                var attachements = new ObservableCollection<ProfessionalSkillAttachementsVm>();
                                attachements.Add(attachemetItem);
                                await SharedStatuses.NavigationService.PushPopupAsync(
                                    new ProfessionalSkillAttachements(attachements));
                            }
                        }
                    }

                    return 0;
                }, isShowLoading: false);
            });

        public _ProfessionalSkills()
        {
            // Experiences is non-null from construction on, before the XAML is built and before
            // any load finishes.
            Experiences = new ObservableCollection<AddProfessionalSkillVm>();
            InitializeComponent();
            // Not awaited, so the constructor returns while the first load is still running.
            LoadExperiencesWithLoader();
        }


        private void Button_OnClicked(object sender, EventArgs e)
        {
            // Opens the page in add mode with a blank view model.
            var view = new AddProfessionalSkillView(true, new AddProfessionalSkillVm());
            view.Disappearing += Page_Disappearing;
            // Not awaited; the handler returns as soon as the push starts.
            SharedStatuses.NavigationService.PushAsync(view);
        }

        /// <summary>
        /// async void event handler: reloads the list after either the add or the edit page
        /// disappears.
        /// </summary>
        private async void Page_Disappearing(object sender, EventArgs e)
        {
            await LoadExperiencesWithLoader();
        }

        /// <summary>
        /// Runs LoadExperiences inside CallServiceFunction with the loader shown.
        /// </summary>
        async Task LoadExperiencesWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () =>
                {
                    await LoadExperiences();
                    return 0;
                },
                isShowLoading: true);
        }

        async Task LoadExperiences()
        {
            UserExperiencesClient serviceClient = new UserExperiencesClient();
            // Passes -1 in the id position with the user's ID, and every returned entry is shown
            // as one of the user's experiences.
            var response =
                await serviceClient.GetUserExperiencesByIDOrUserIDAsync(-1,
                    SharedStatuses.Taarrof.TaarrofUser.ID);

            if (await SharedCommands.CheckApiResponse(response))
            {
                var data = response.ResultObject;
                // Replaced only after CheckApiResponse accepts the response; when it rejects it,
                // the old list and the label state stay as they were.
                Experiences = new ObservableCollection<AddProfessionalSkillVm>();
                if (data != null)
                {
                    // Newest ID first, for example IDs 3, 7, 5 become 7, 5, 3.
                    data = data.OrderByDescending(a => a.ID).ToArray();
                }

                // A null result loops over nothing and leaves the new list empty.
                foreach (var item in data ?? Array.Empty<UserExperiences>())
                {
                    AddProfessionalSkillVm skillVm = new AddProfessionalSkillVm
                    {
                        Id = item.ID, FromDate = ParseHelper.ParseDate(item.FromDate, DateTime.Today).Value,
                        ToDate = ParseHelper.ParseDate(item.ToDate),
                        IsCurrentlyWork = item.IsCurrentlyWork,
                        JobTitle = item.JobTitle,
                        ExperianceField = item.ExperianceFieldID == null
                            ? new LookupValue()
                            : new LookupValue {Id = item.ExperianceFieldID.Value, Name = item.ExperianceFieldName},
                        DesireExperianceField = item.DesireExperianceFieldID == null
                            ? new LookupValue()
                            : new LookupValue
                            {
                                Id = item.DesireExperianceFieldID.Value, Name = item.DesireExperianceFieldName
                            },
                        WorkVolunteerExperianceField = item.WorkVolunteerExperianceFieldID == null
                            ? new LookupValue()
                            : new LookupValue
                            {
                                Id = item.WorkVolunteerExperianceFieldID.Value, Name = item.WorkVolunteerExperianceFieldName
                            },
                        JobType = item.LK_JobTypeID == null
                            ? new LookupValue()
                            : new LookupValue {Id = item.LK_JobTypeID.Value, Name = item.JobTypeName},
                        CompanyName = item.CompanyName,
                        ExperienceDesc = item.ExperienceDesc,
                        CertificateUrl = item.CertificateURL,
                        CreatedBy = item.CreatedBy,
                        ExistAttachements = item.ExperienceAttachments is { Count: > 0}
                    };
                    // Adds to the collection already assigned, so each ObservableCollection add
                    // notifies the bound view.
                    Experiences.Add(skillVm);
                }


                // Shows the no-data label only when the loaded list has no entries.
                LblNoData.IsVisible = Experiences is null || Experiences.Any() == false;
            }
        }
    }
}
