/*
 * Shows a registration's program handouts: each time the page appears it requests them through the
 * service caller and publishes them through a bindable property. The registration given to the
 * constructor supplies both the period id and the ID used in the request.
 */
using System.Collections.Generic;
using RenbeBex.Helpers;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using ServiceCaller = RenbeBex.Services.ServiceCaller;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.ProgramHandouts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TamyouzProgramHandoutsPage
    {
        private readonly Registeration _registration;
        private List<HandoutsItem> _handoutsList;
        
        public TamyouzProgramHandoutsPage(Registeration registration)
        {
            _registration = registration;
            InitializeComponent();
        }

        public List<HandoutsItem> HandoutsList
        {
            get => _handoutsList;
            set
            {
                // Compares references only, so assigning the same list instance raises no change
                // notification, while any new list does.
                if (value == _handoutsList) return;
                _handoutsList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs on every appearance, so the handouts are fetched again each time the page is shown.
        /// </summary>
        protected override async void OnAppearing()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Awaited first, so the handout request starts only after this call completes.
                await TamyouzHelper.GetCurrentPeriodId(_registration.SystemPeriodIdAsInt);

                var c = new ProgramHandoutClient();
                var handoutsListResponse
                    = await c.GetUserProgramHandoutAsync(-1, _registration.ID);

                var responseResult =
                    await SharedCommands.CheckApiResponse<List<HandoutsItem>>(
                        handoutsListResponse, "OPP00|RES00|RES-1|RES02");

                // When the response check fails, HandoutsList keeps whatever value it held before.
                if (responseResult)
                {
                    HandoutsList = handoutsListResponse.ResultObject;
                }

                // OnAppearing discards this value.
                return 0;
            });
        }
    }
}
