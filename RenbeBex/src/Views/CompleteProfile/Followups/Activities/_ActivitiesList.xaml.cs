/*
 * Shows the current user's activities in a list and lets the user add an activity, edit one or
 * view its attachments. The list is fetched through UserActivitiesClient, sorted newest first and
 * mapped to AddActivityVm items, and a no-data label is shown when the result is empty. The edit
 * and attachment commands fetch the selected activity again by its Id instead of using the list
 * item's fields. Each page or popup they open has its Disappearing event hooked to a reload, so
 * the list refreshes after any add, edit or attachment change.
 */
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.Activities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ActivitiesList : StackLayout
    {
        #region properties
        /// <summary>
        /// The setter raises a change notification only when a different instance is assigned, and
        /// LoadActivites assigns a new collection on each accepted response, so bindings pick up
        /// the reload through this notification rather than through item events.
        /// </summary>
        public ObservableCollection<AddActivityVm> Activities
        {
            get
            {
                return activities;
            }
            set
            {
                if (value == activities)
                    return;

                activities = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Backing field for Activities, which LoadActivites reads directly to set the no-data
        /// label.
        /// </summary>
        private ObservableCollection<AddActivityVm> activities;

        public _ActivitiesList()
        {
            // Set before InitializeComponent, so the property is non-null by the time the XAML is
            // loaded.
            Activities = new ObservableCollection<AddActivityVm>();

            InitializeComponent();
            // Not awaited: the load keeps running after the constructor returns. It runs after
            // InitializeComponent because LoadActivites sets LblNoData, which must already exist.
            LoadActivitesWithLoader();
        }

        /// <summary>
        /// Each get returns a new command. It fetches the selected activity by its Id and the
        /// current user's ID, builds a full AddActivityVm from it and opens AddActivityView with
        /// false as its first argument, where the add button passes true.
        /// </summary>
        public IAsyncCommand<AddActivityVm> EditActivity
        {
            get
            {
                return new AsyncCommand<AddActivityVm>(async parameter =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        var client = new UserActivitiesClient();
                        var response = await client.GetUserActivitiesAsync(parameter.Id, SharedStatuses.Taarrof.TaarrofUser.ID);

                        if (await response.CheckApiResponse(showErrorMessage: true))
                        {
                            // When no returned record matches parameter.Id, FirstOrDefault passes
                            // null to the view. FromDate is parsed with DateTime.Today as its
                            // default. A missing type becomes an empty LookupValue, and a type
                            // with a null ID gets Id 0. The participation URL is the first
                            // attachment that is flagged IsCertificate and has code "AFT01". The
                            // pass URL is the first "AFT02" attachment, whatever its flag. Either
                            // URL is String.Empty when there is no match.
                            var addActivityView = new AddActivityView(false, response.ResultObject.Where(c => c.ID == parameter.Id)
                                       .Select(c => new AddActivityVm
                                       {
                                           Id = c.ID,

                                           FromDate = ParseHelper.ParseDate(c.FromDate, DateTime.Today).Value,
                                           ToDate = ParseHelper.ParseDate(c.ToDate),

                                           IsContinuous = c.IsContinuous == true,

                                           ActivityTitle = c.ActivityTitle,
                                           ActivitySide = c.ActivitySide,
                                           ActivityPlace = c.ActivityPlace,
                                           ActivityDesc = c.ActivityDesc,
                                           ActivityType = c.UserActivityType == null ? new Services.CommonContracts.LookupValue() : new Services.CommonContracts.LookupValue()
                                           {
                                               Id = c.UserActivityType.ID == null ? 0 : (int)c.UserActivityType.ID,
                                               Name = c.UserActivityType.Name
                                           },

                                           ParticipationCertificateUrl = c.ActivityAttachments == null || !c.ActivityAttachments.Any(x => x.IsCertificate == true && x.AttachmentTypeCode == "AFT01") ? String.Empty : c.ActivityAttachments.FirstOrDefault(x => x.IsCertificate == true && x.AttachmentTypeCode == "AFT01").AttachmentURL,
                                           PassCertificateUrl = c.ActivityAttachments == null || !c.ActivityAttachments.Any(x => x.AttachmentTypeCode == "AFT02" ) ? String.Empty : c.ActivityAttachments.FirstOrDefault(x => x.AttachmentTypeCode == "AFT02").AttachmentURL
                                       }).FirstOrDefault(c => c.Id == parameter.Id)
                                        );


                            // Reloads the list when the edit page closes.
                            addActivityView.Disappearing += Page_Disappearing;

                            await SharedStatuses.NavigationService.PushAsync(addActivityView);
                        }

                        // The value is not used; CallServiceFunction only needs a result type.
                        return 0;
                    });

                });
            }
        }

        /// <summary>
        /// Opens the attachment popup only when the fetched record with this Id has at least one
        /// attachment; otherwise nothing happens after the service call.
        /// </summary>
        public IAsyncCommand<AddActivityVm> DisplayAttachementsCommand
        {
            get
            {
                return new AsyncCommand<AddActivityVm>(async parameter =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        var client = new UserActivitiesClient();
                        var response = await client.GetUserActivitiesAsync(parameter.Id, SharedStatuses.Taarrof.TaarrofUser.ID);

                        if (await response.CheckApiResponse(showErrorMessage: true))
                        {
                           var resObj= response.ResultObject;
                            if (resObj!=null)
                                { 

                            if (resObj.Any(c => c.ID == parameter.Id && c.ActivityAttachments != null && c.ActivityAttachments.Count>0))
                            {
                                // Local sequence number given to each listed attachment in order,
                                // while ID keeps the server's ID. For example, attachments with
                                // URLs "", a and b list only a and b, with Id 1 and 2.
                                var id = 1;
                                var att = resObj.FirstOrDefault(c => c.ID == parameter.Id);
                                    if(att !=null)
                                {
                                    // The Select is lazy and is enumerated once by the
                                    // ObservableCollection constructor, so id++ runs exactly once
                                    // per attachment with a non-empty URL.
                                    var attachPopup = new ActivityAttachements(data: new ObservableCollection<ActivityAttachement>(att.ActivityAttachments.Where(a => a.AttachmentURL != "").ToList().Select(z => new ActivityAttachement
                                    {
                                        
                                        AttachmentURL = (z.AttachmentURL),
                                        Id = id++,
                                        ID = z.ID,
                                        Name = z.Name,
                                        StatusCode = z.StatusCode,
                                        StatusName = z.StatusName,
                                        CanDeleteIt = (z.CanDeleteIt == null) ? false : z.CanDeleteIt.Value
                                    })));

                                    // Reloads the list after the popup closes, since attachments
                                    // may have been removed there.
                                    attachPopup.Disappearing += AttachPopup_Disappearing;

                                    await SharedStatuses.NavigationService.PushPopupAsync(attachPopup);

                                }

                                }
                            }
                                   }

                        return 0;
                    }, false);

                });
            }
        }

        /// <summary>
        /// The reload is posted to the main thread because it replaces the bound collection and
        /// changes LblNoData.
        /// </summary>
        private void AttachPopup_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadActivitesWithLoader();
            });
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // Opens the page in create mode with an empty view model; the push is not awaited.
            var addActivityView = new AddActivityView(true, new AddActivityVm());

            addActivityView.Disappearing += Page_Disappearing;
            SharedStatuses.NavigationService.PushAsync(addActivityView);
        }

        /// <summary>
        /// async void is needed to match the event handler signature.
        /// </summary>
        private async void Page_Disappearing(object sender, EventArgs e)
        {
            await LoadActivitesWithLoader();
        }

        /// <summary>
        /// Runs the load through ServiceCaller and discards its int result.
        /// </summary>
        private async Task LoadActivitesWithLoader()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {

                await LoadActivites();

                return 0;
            });
        }

        private async Task LoadActivites()
        {
            var client = new UserActivitiesClient();
            // Passes -1 as the activity id, where the two commands pass the selected activity's
            // Id.
            var response = await client.GetUserActivitiesAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);

            if (await response.CheckApiResponse(showErrorMessage: true))
            {
                var data = response.ResultObject;

                if (data != null && data.Any())
                {
                        // Sorts newest first by ID. For example, IDs 3, 7, 5 become 7, 5, 3.
                        data = data.OrderByDescending(a=>a.ID).ToArray();

                    // A new collection is assigned instead of clearing the old one, so the setter
                    // notifies the binding.
                    Activities = new ObservableCollection<AddActivityVm>();
                    foreach (var act in data)
                    {
                        Activities.Add(new AddActivityVm
                        {
                            Id = act.ID,

                            ActivityTitle = act.ActivityTitle,
                            ActivityType = act.UserActivityType == null ? new Services.CommonContracts.LookupValue() : new Services.CommonContracts.LookupValue()
                            {
                                Id = act.UserActivityType.ID == null ? 0 : (int)act.UserActivityType.ID,
                                Name = act.UserActivityType.Name
                            },
                            ActivityPlace = act.ActivityPlace,
                            ActivitySide = act.ActivitySide,

                            FromDate = ParseHelper.ParseDate(act.FromDate, DateTime.Today).Value,
                            ToDate = ParseHelper.ParseDate(act.ToDate),

                            ExistAttachements = act.ActivityAttachments != null && act.ActivityAttachments.Count > 0
                        });
                    }
                }
                else
                {
                    // A null or empty result clears the list.
                    Activities = new ObservableCollection<AddActivityVm>();
                }

            }

            // The collection is replaced whenever the response is accepted, and the
            // label shows whenever the current collection is empty.
            LblNoData.IsVisible = !(activities != null && activities.Any());
        }
    }
}
