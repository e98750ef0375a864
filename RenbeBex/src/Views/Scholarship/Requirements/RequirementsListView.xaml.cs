/*
 * Shows the scholarship prerequisites for the school class of an earlier registration, marks each
 * one with the current user's participation status, and lets the user open one or send them all.
 * Each time the page appears, it reloads the list through ServiceCaller. It then fetches the
 * user's participations and copies their status ids onto the matching prerequisites by id. Sending
 * first asks the server whether the obligatory prerequisites are complete, and submits only if
 * they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Services.Scholarship.Contracts;
using RenbeBex.Views.Scholarship.Requirements;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Views.Scholarship.Requirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequirementsListView : ContentPage
    {
        /// <summary>
        /// Supplies the SchoolClass id used for loading and the status that CanEdit tests; this
        /// page only reads it.
        /// </summary>
        private readonly ScholarshipRegistration _oldRegistration;
        private bool _isListEmpty;
        private List<Prerequisite> _prerequisites;

        public RequirementsListView(ScholarshipRegistration oldRegistration)
        {
            _oldRegistration = oldRegistration;
            InitializeComponent();
        }

        /// <summary>
        /// Only the Registered status allows editing; this hides Send and is passed on to each details page.
        /// </summary>
        public bool CanEdit => _oldRegistration._RegisterationStatus.Id == (int)RegisterationStatus.Registered;
        /// <summary>
        /// Every read of this property builds a new command, and each push hands the details page
        /// the current CanEdit value.
        /// </summary>
        public IAsyncCommand<Prerequisite> OpenDetailsCommand =>
            new AsyncCommand<Prerequisite>(async prerequisite =>
             {
                 await NavigationService.PushAsync(new EditRequirementItemView(prerequisite, CanEdit));
             });
        public List<Prerequisite> Prerequisites
        {
            get => _prerequisites;
            set
            {
                // For a List this is a reference comparison, so reassigning the same instance
                // raises nothing, while a new list with identical items still notifies.
                if (Equals(value, _prerequisites)) return;
                _prerequisites = value;
                OnPropertyChanged(nameof(Prerequisites));
            }
        }

        public IAsyncCommand SendCommand => new AsyncCommand(async () =>
        {

            // Submission is nested inside the completion check, so nothing is submitted unless
            // that check's response passes and its result is true.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                PrerequisitsParticipationsClient participationsClient = new PrerequisitsParticipationsClient();

                ApiResultG<bool> isCompletedResponse = await participationsClient.CheckRequiredPrerequisitCompletedAsync(SharedStatuses.Ibda.IbdaUser.ID);
                if (await SharedCommands.CheckApiResponse(isCompletedResponse,"OPP00|RES00|RES-1|RES02"))
                {
                    // A false result shows the alert below, and the user stays on this page.
                    if (isCompletedResponse.ResultObject)
                    {
                        var submitResponse = await participationsClient.SubmitUserParticipationAsync(SharedStatuses.Ibda.IbdaUser.ID);
                        if (await SharedCommands.CheckApiResponse(submitResponse, "OPP00|RES00|RES-1|RES02"))
                        {

                            await UserDialogs.Instance.NewAlertAsync("Sent.".Translate(), null, "OK".Translate());
                            // Two pops are requested after a successful send, taking navigation
                            // back two levels rather than one.
                            await NavigationService.PopAsync();
                            await NavigationService.PopAsync();

                        }
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync("You cannot send the requirements before completing all the obligatory ones.".Translate(), null, "OK".Translate());
                    }
                }
                // The 0 only satisfies the delegate's return type; the user sees the outcome
                // through the alerts.
                return 0;
            });
        });

        public bool IsListEmpty
        {
            get => _isListEmpty;
            set
            {
                if (value == _isListEmpty) return;
                _isListEmpty = value;
                OnPropertyChanged(nameof(IsListEmpty));
            }
        }

        /// <summary>
        /// Reloading on every appearance refreshes statuses after returning from a details page.
        /// </summary>
        protected override async void OnAppearing()
        {
            await LoadRequirementsList();
        }

        private async Task LoadRequirementsList()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                PrerequistsClient client = new PrerequistsClient();

                ApiResultG<List<Prerequisite>> listResponse = await client.GetPrerequisitsAsync(_oldRegistration.SchoolClass.Id, 1);
                if (await SharedCommands.CheckApiResponse(listResponse))
                {
                    Prerequisites = listResponse.ResultObject;
                    // A null or empty result sets IsListEmpty to true and skips the status lookup,
                    // because there is nothing to join against.
                    IsListEmpty = Prerequisites == null || !Prerequisites.Any();
                    if (!IsListEmpty)
                    {
                        await SetStatus();
                    }
                }
                return 0;
            });
        }

        private async Task SetStatus()
        {
            PrerequisitsParticipationsClient client = new PrerequisitsParticipationsClient();
            var response = await client.GetUsersPrerequisitsParticipationsAsync(SharedStatuses.Ibda.IbdaUser.ID, -1,
                PrerequisitParticipationStatus.NoSet);
            if (await SharedCommands.CheckApiResponse(response))
            {
                List<PrerequisiteStatus> result = response.ResultObject;
                // The null check guards Join, which would throw on a null source.
                if (result == null) return;
                // This is an inner join on prerequisite id. Prerequisites with no participation
                // keep their existing Status, and participations whose id is not in the list are
                // dropped. If two participations share id 7, prerequisite 7 ends with the status
                // of the later one.
                var data = result.Join(Prerequisites, x => x.Prerequisit.Id, y => y.Id,
                    (x, y) => (Prerequisites: y, Status: x.Status.Id));
                data.ForEach(x =>
                {
                    // This mutates the items already held in Prerequisites; the list itself is not
                    // reassigned, so no Prerequisites change notification is raised here.
                    x.Prerequisites.Status = x.Status;
                });
            }
        }
    }
}
