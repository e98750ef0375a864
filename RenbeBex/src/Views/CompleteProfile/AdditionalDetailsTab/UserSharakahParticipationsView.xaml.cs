/*
 * Fetches the current user's Sharakah participations and exposes them as a bindable collection.
 * The constructor sets an empty collection, loads the XAML, then starts the load without awaiting
 * it, through ServiceCaller with the loading indicator shown. When CheckApiResponse accepts the
 * reply, the whole collection is replaced, which raises a property change for bindings.
 */
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Helpers;

namespace RenbeBex.Views.CompleteProfile.AdditionalDetailsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserSharakahParticipationsView : ContentView
    {
        private ObservableCollection<UserSharakahParticipation> _userSharakahParticipations;
        /// <summary>
        /// Both initializers run once, before the constructor body, so later changes to TaarrofUser
        /// are not reflected here.
        /// </summary>
        public string FullName { get; set; } = SharedStatuses.Taarrof.TaarrofUser.FullName;
        public string NationalId { get; set; } = SharedStatuses.Taarrof.TaarrofUser.IdNumber;

        public UserSharakahParticipationsView()
        {
            // Set before InitializeComponent so XAML bindings find a non-null collection while the
            // load is pending.
            UserSharakahParticipations = new ObservableCollection<UserSharakahParticipation>();
            this.InitializeComponent();
            LoadUserSharakahParticipationsWithLoader();
        }

        public ObservableCollection<UserSharakahParticipation> UserSharakahParticipations
        {
            get => _userSharakahParticipations;
            set
            {
                // Assigning the same instance is ignored, so no redundant change notification is
                // raised.
                if (value == _userSharakahParticipations)
                    return;

                _userSharakahParticipations = value;
                OnPropertyChanged(nameof(UserSharakahParticipations));
            }
        }

        private async Task LoadUserSharakahParticipationsWithLoader()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
              {
                  await LoadUserSharakahParticipations();
                  // The zero only satisfies the generic result type and is discarded.
                  return 0;
              }, isShowLoading: true);
        }

        private async Task LoadUserSharakahParticipations()
        {
            var _EPortfolioUserClient = new EPortfolioUserClient();

            var response = await _EPortfolioUserClient.GetUserSharakahParticipationsAsync(SharedStatuses.Taarrof.TaarrofUser.ID);

            // If the check fails, the previous collection (initially empty) stays in place.
            if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1"))
            {
                UserSharakahParticipations = new ObservableCollection<UserSharakahParticipation>(response.ResultObject);
            }
        }

    }
}
