/*
 * Loads the current user's record once the view is built and exposes it through a property that
 * raises change notification. The constructor starts the fetch, and the property is set only when
 * the response passes its check.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using Plugin.InputKit.Shared.Controls;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.AdditionalDetailsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDetails : ContentView
    {
        public _PersonalDetails()
        {
            InitializeComponent();

            // The load is not awaited, so the constructor returns at once and the user data
            // arrives later.
            _ = LoadUserDataWithLoader();
        }

        #region Properties

        private User userDataVm;
        public User UserDataVm
        {
            get => userDataVm;
            set
            {
                // Assigning the same reference again raises no change notification.
                if (value == userDataVm) return;

                userDataVm = value;
                OnPropertyChanged(nameof(UserDataVm));
            }
        }

        #endregion

        #region Methods

        private async Task LoadUserDataWithLoader() => _ = await ServiceCaller.CallServiceFunction(async () =>
        {
            await LoadUserData();

            // The 0 only gives CallServiceFunction the result it expects; the caller discards it.
            return 0;
        });

        private async Task LoadUserData()
        {
            var proxy = new UsersClient();

            var response = await proxy.GetByUserIdAsync(SharedStatuses.Taarrof.TaarrofUser.ID);

            // On a failed check, UserDataVm keeps its previous value.
            if (await response.CheckApiResponse())
            {
                UserDataVm = UserDataVm = response.ResultObject;
            }
        }

        #endregion
    }
}
