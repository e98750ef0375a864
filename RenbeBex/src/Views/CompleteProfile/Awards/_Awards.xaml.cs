/*
 * Shows the current user's awards and opens a details page to add or edit one. The list loads
 * through ServiceCaller when the control is built. It reloads whenever a details page opened by
 * Add or Edit disappears, which replaces AwardsList with a new collection sorted by ID.
 * MaterialCard_OnClicked does not subscribe, so closing its page triggers no reload.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Awards {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Awards : StackLayout {
        private ObservableCollection<UserPrizes> _awardsList;

        public _Awards() {
            AwardsList = new ObservableCollection<UserPrizes>();
            InitializeComponent();
            // The load is started without being awaited, so the list fills in after construction
            // finishes.
            LoadAwardsWithLoader();
        }


        public ObservableCollection<UserPrizes> AwardsList {
            get => _awardsList;
            set {
                // Assigning the same reference raises no change notice; LoadAwards always builds a
                // new collection, so each reload notifies.
                if (value == _awardsList) return;
                _awardsList = value;
                OnPropertyChanged(nameof(AwardsList));
            }
        }

        /// <summary>
        /// Each read of this property builds a new command. The award's fields are copied into an
        /// edit view model, with PrizeName used as both Name and Value of the lookup.
        /// </summary>
        public IAsyncCommand<UserPrizes> EditAward => new AsyncCommand<UserPrizes>(async (parameter) => {
            var view = new AwardDetailsView(false, new AddAwardVm {
                Id = parameter.ID,
                IsEdit = true,
                CreatedBy = parameter.CreatedBy,
                SelectedPrize = new LookupValue {
                    Id = parameter.Prize.ID,
                    Name = parameter.Prize.PrizeName,
                    Value = parameter.Prize.PrizeName
                },
                CertificateUrl = parameter.CertificateURL,
                PrizeDate = parameter.PrizeDate,
                PrizeDesc = parameter.Prize.PrizeDesc,
                OrganizaionName = parameter.OrganizaionName
            });
            view.Disappearing += Page_Disappearing;
            await SharedStatuses.NavigationService.PushAsync(view);
        });

        void Button_OnClicked(object sender, EventArgs e) {
            var view = new AwardDetailsView(true, new AddAwardVm());
            SharedStatuses.NavigationService.PushAsync(view);
            // The handler is attached after PushAsync is started, which is not awaited.
            view.Disappearing += Page_Disappearing;
        }

        void MaterialCard_OnClicked(object sender, EventArgs eventArgs) {
            SharedStatuses.NavigationService.PushAsync(new AwardDetailsView(false, new AddAwardVm()));
        }

        private async void Page_Disappearing(object sender, EventArgs e) {
            await LoadAwardsWithLoader();
        }


        private async Task LoadAwardsWithLoader() {
            await ServiceCaller.CallServiceFunction(async () => {
                await LoadAwards();
                // The 0 only meets the wrapper's need for a return value.
                return 0;
            });
        }

        private async Task LoadAwards() {
            var client = new UserPrizesClient();
            var response = await client.GetUserPrizesAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);
            // If the response check fails, the current list is left unchanged.
            if (!await response.CheckApiResponse()) return;

            AwardsList = new ObservableCollection<UserPrizes>(
                response.ResultObject.OrderBy(x => x.ID).ToArray());
        }
    }
}
