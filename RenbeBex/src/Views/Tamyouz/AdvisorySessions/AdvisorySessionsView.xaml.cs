/*
 * A Xamarin.Forms page that lists the current user's advisory sessions and offers commands to
 * book, change or excuse a session, read the instructions and open interview links. Each time the
 * page appears, OnAppearing loads the list through ServiceCaller and assigns it to
 * AdvisorySessions, whose setter tells bindings to refresh. Booking and changing both push
 * BookAdvisorySession with the registration and the loaded list. Changing passes the chosen
 * session, while booking passes null. Each command property builds a new command object every time
 * it is read.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.Tamyouz.AdvisorySessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvisorySessionsView : ContentPage
    {
        /// <summary>
        /// The page built in AdvisorySessionsView.Layout.cs is its own BindingContext, so the commands and
        /// AdvisorySessions are read from this page.
        /// </summary>
        private readonly Registeration _registration;
        /// <summary>
        /// Stays null until the first successful load in OnAppearing.
        /// </summary>
        private List<AdvisoryMeetingsSchedualeDetailsViewModel> _advisorySessions;

        public AdvisorySessionsView(Registeration registration)
        {
            _registration = registration;
            InitializeComponent();
        }


        public IAsyncCommand OpenBookAdvisorySession => new AsyncCommand(async () =>
        {
            await NavigationService.PushAsync(new BookAdvisorySession(_registration, AdvisorySessions, null));
        });

        public List<AdvisoryMeetingsSchedualeDetailsViewModel> AdvisorySessions
        {
            get => _advisorySessions;
            set
            {
                // The check compares references, so assigning the same list instance again raises
                // no change notification.
                if (value == _advisorySessions)
                {
                    return;
                }

                _advisorySessions = value;
                OnPropertyChanged(nameof(AdvisorySessions));
            }
        }
        #region InstructionsCommand
        public AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel> OpenInstructionsCommand => new AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel>(async (selectedSession) =>
        {

            var client = new LookupsClient();
            // The popup opens only when CheckApiResponse accepts the settings response for the
            // registration's system period.
            var response = await client.GetCurrentFollowUp_SettingsAsync(-1, _registration.SystemPeriodIdAsInt);
            if (await SharedCommands.CheckApiResponse(response))
            {
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(NavigationService, new SessionInstructionsPopup(response.ResultObject));
            }
        });
        #endregion

        public AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel> ExcuseAdvisorySessionCommand => new AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel>(async (selectedSession) =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The chosen session's ID and the logged-in user's ID identify which booking to
                // excuse.
                var response = await _advisoryMeetingsSchedualeClient.UpdateUserAdvisoryMeetingsSchedualeDetailsExcuseAsync(selectedSession.ID, SharedStatuses.Ibda.IbdaUser.ID);
                if (await SharedCommands.CheckApiResponse(response))
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("The session has been cancelled."), null, TranslateExtension.Translate("OK"));
                    // Calling OnAppearing again reloads the list, so the excused session's new
                    // state is shown without leaving the page.
                    OnAppearing();
                }

                // The 0 only satisfies the callback's return type, and nothing here reads it.
                return 0;
            });


        });

        public AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel> ChangeAdvisorySessionCommand => new AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel>(async (selectedSession) =>
        {
            // ValidateCanChange returns true, so this check currently lets every change through to
            // the booking page.
            if (!ValidateCanChange())
                return;

            await NavigationService.PushAsync(new BookAdvisorySession(_registration, AdvisorySessions, selectedSession));
        });

        /// <summary>
        /// This client handles excuses. The identical client below handles list loading.
        /// </summary>
        private readonly UserAdvisoryMeetingsSchedualeClient _advisoryMeetingsSchedualeClient = new UserAdvisoryMeetingsSchedualeClient();
        private readonly UserAdvisoryMeetingsSchedualeClient _client = new UserAdvisoryMeetingsSchedualeClient();
        private readonly ManageInterviewsClient _manageInterviewsClient = new ManageInterviewsClient();
        bool ValidateCanChange()
        {
            return true;
        }
        protected override async void OnAppearing()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var listResponse = await _client.GetUserAdvisoryMeetingsSchedualesDetailsAsync(-1, SharedStatuses.Ibda.IbdaUser.ID);
                if (await SharedCommands.CheckApiResponse(listResponse))
                {
                    AdvisorySessions = listResponse.ResultObject;
                }

                return 0;
            });
            // The base call runs only after the load finishes. Because the method is async void,
            // the framework does not wait for it.
            base.OnAppearing();
        }

        public IAsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel> OpenInterviewUrl => new AsyncCommand<AdvisoryMeetingsSchedualeDetailsViewModel>(async (item) =>
        {
            try
            {
                // A null or empty link is raised as UriFormatException so it shows the same alert
                // as a malformed link. For example, "" reaches the catch and never calls Launcher.
                if (string.IsNullOrEmpty(item.InterviewUrl))
                    throw new UriFormatException();
                await Xamarin.Essentials.Launcher.OpenAsync(item.InterviewUrl);
            }
            catch (UriFormatException)
            {
                // Only format errors are caught here. Any other exception from Launcher passes out
                // of the command.
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("* The link format is invalid."), null, null);
            }
        });
    }
}
