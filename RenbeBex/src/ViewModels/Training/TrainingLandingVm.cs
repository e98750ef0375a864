/*
 * Backs the training landing screen. It loads the tracks the current user may join, then decides
 * what happens when one is picked. BrowseToPrograms stores the chosen track in _selectedTrackId,
 * which the registration, nomination and exemption helpers all read, so it must be set before they
 * run. Once the survey is done, an existing registration is sent through an exemption-state check.
 * A missing registration goes through a confirmation page that registers first. Only after that
 * does the courses page open. LoadDataAsync fills Tracks and the two visibility flags that the
 * view binds to.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.Views;
using RenbeBex.Views.Service;
using RenbeBex.Views.Training.BrowseCourses;
using RenbeBex.Views.Training.Registration;
using RenbeBex.Views.Training.StudentRequests;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Training
{
    public class TrainingLandingVm : ViewModelBase
    {
        /// <summary>
        /// LoadDataAsync keeps this flag and _isTracksNotExist as opposites on success. A failed
        /// response only raises _isTracksNotExist and leaves this one unchanged.
        /// </summary>
        private bool _isTracksExist;
        private bool _isTracksNotExist;

        /// <summary>
        /// Written only by BrowseToPrograms and read by GetOldRegistration, ExemptionRequested,
        /// GetOldExemptionVm, OpenNewExemptPageAsync and NotRegisteredInSelectedTrack.
        /// </summary>
        private int _selectedTrackId;
        private List<TrackName> _tracks;

        /// <summary>
        /// Both clients are created once with the view model and reused for every exemption or
        /// track call it makes.
        /// </summary>
        private readonly ExemptFeeRequestsClient _exemptFeeRequestsClient = new ExemptFeeRequestsClient();
        private readonly NominationStudentsClient _nominationStudentsClient = new NominationStudentsClient();

        public bool IsTracksNotExist
        {
            get => _isTracksNotExist;
            set => SetProperty(ref _isTracksNotExist, value);
        }

        public bool IsTracksExist
        {
            get => _isTracksExist;
            set => SetProperty(ref _isTracksExist, value);
        }

        public List<TrackName> Tracks
        {
            get => _tracks;
            set => SetProperty(ref _tracks, value);
        }

        /// <summary>
        /// The getter builds a new Command each time it is read. The loading popup is hidden at the
        /// end of every path inside the service call. When there is no registration, the method
        /// only opens the confirmation page and does not wait for it. Registration then happens
        /// later, when that page's command runs.
        /// </summary>
        public Command<int> BrowseToPrograms =>
            new Command<int>(async trackId =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    await LoadingPopup.Show(string.Empty);
                    // Stored before any lookup, because GetOldRegistration and the exemption
                    // checks query by this track ID rather than by the parameter.
                    _selectedTrackId = trackId;
                    TrainingViewCoursesVm trainingViewCoursesVm = new TrainingViewCoursesVm(trackId);
                    (bool isSurveyCompleted, string message) = await trainingViewCoursesVm.InitialzeStepsAsync();
                    // The survey result and message both come from InitialzeStepsAsync on the new
                    // courses view model.
                    if (isSurveyCompleted)
                    {
                        RegisterationClient registrationClient = new RegisterationClient();
                        var regisrattionResponse = await GetOldRegistration();
                        if (regisrattionResponse != null)
                        {
                            // The exemption state is checked before the track opens.
                            if (await CheckRegistrationAndExemptionRequest())
                            await InitialzeViewModelAsync(trainingViewCoursesVm, regisrattionResponse);
                        }
                        else
                        {
                            // The command passed here registers the user, fetches the newly
                            // created registration and opens the courses page with it.
                            StudentConfirmationProvider confirmationProvider =
                                new StudentConfirmationProvider("Training Courses".Translate(),

                                    new AsyncCommand(async () =>
                                    {
                                        try
                                        {
                                            await trainingViewCoursesVm.RegisterAsync();
                                            var newRegistrationResponse = await GetOldRegistration();
                                            await InitialzeViewModelAsync(trainingViewCoursesVm, newRegistrationResponse);
                                            // The confirmation page is closed by popping the top
                                            // modal, but only if the modal stack is not empty.
                                            if (Application.Current.MainPage.Navigation.ModalStack.Any())
                                                await Application.Current.MainPage.Navigation.PopModalAsync();
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // Any exception from registering, re-fetching or
                                            // opening the page ends in this single generic error
                                            // alert.
                                            await UserDialogs.Instance.NewAlertAsync("There was a problem accessing the service and getting a correct result.".Translate(), "Error".Translate(), "OK".Translate());
                                        }
                                    }));
                            confirmationProvider.OpenStudentDataConfirmationPage();
                        }
                    }
                    else
                    {
                        // When the survey is not complete, the message returned by
                        // InitialzeStepsAsync is shown and nothing opens.
                        await UserDialogs.Instance.NewAlertAsync(message, "Ok".Translate());
                    }

                    await LoadingPopup.Hide();
                    return 0;
                }, false);
            });
        /// <summary>
        /// Assigns the registration before the exemption and initial loads run. The courses page is
        /// pushed only after both loads finish, wrapped in a ServicePage with no service type.
        /// </summary>
        private async Task InitialzeViewModelAsync(TrainingViewCoursesVm trainingViewCoursesVm, Registeration regisrattionResponse)
        {
            trainingViewCoursesVm.Registration = regisrattionResponse;
            await trainingViewCoursesVm.AllowExemptionAsync();
            await trainingViewCoursesVm.LoadInitials();
            await NavigationService.PushAsync(
                new ServicePage(
                    new TrainingViewCoursesView(trainingViewCoursesVm), ServiceType.NoService));
        }
        /// <summary>
        /// The participation-requests page is pushed only when LoadMyCourses returns true. This
        /// command does not change _selectedTrackId.
        /// </summary>
        public Command<int> OpenParticipationRequestsPage =>
            new Command<int>(async trackId =>
            {
                ParticipationRequestsVm participationRequestsVm = new ParticipationRequestsVm(trackId);
                if (await participationRequestsVm.LoadMyCourses())
                     await NavigationService.PushAsync(new ParticipationRequests(participationRequestsVm));
            });

        /// <summary>
        /// Returns true when the selected track may open. It fetches the registration again instead
        /// of reusing the caller's. With no registration, it defers to
        /// NotRegisteredInSelectedTrack, which always yields false.
        /// </summary>
        private async Task<bool> CheckRegistrationAndExemptionRequest()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var oldRegistration = await GetOldRegistration();
                if (oldRegistration != null)
                {
                    // Both null and false for IsRequestingExemption pass straight through as true.
                    // Only an explicit true leads to the exemption-request lookup.
                    return oldRegistration.IsRequestingExemption != true || await ExemptionRequested(oldRegistration);
                }
                else
                {
                    return await NotRegisteredInSelectedTrack();
                }
            });
        }

        private async Task<bool> ExemptionRequested(Registeration oldRegistration)
        {
            // Queries exemption requests by the current user's ID and the selected track, with the
            // other two arguments passed as -1.
            var exemptionRequestResponse = await _exemptFeeRequestsClient.GetExemptionRequestsAsync(-1, SharedStatuses.Ibda.IbdaUser.ID, -1, _selectedTrackId);

            // If the response fails the "RES00" check, or no request is found, the user is asked
            // whether to continue or upload a new request.
            if (await SharedCommands.CheckApiResponse(exemptionRequestResponse, "RES00", null, null, false, true))
            {
                var oldExemptionVm = GetOldExemptionVm(exemptionRequestResponse, oldRegistration);
                if (oldExemptionVm != null)
                {
                    return await OldExemptionRequestStates(oldExemptionVm, oldRegistration);
                }
            }

            return await AskForUploadNewExemptionRequest(oldRegistration);
        }

        /// <summary>
        /// Only the first returned request is used. It is wrapped with CurrentIndex 3 for the
        /// registration view that a returned request opens. An empty array gives null.
        /// </summary>
        private TrainingRegistrationVm GetOldExemptionVm(ApiResultG<ExemptFeeRequest[]> exemptionRequestResponse, Registeration oldRegistration)
        {
            if (exemptionRequestResponse.ResultObject.Length == 0)
            {
                return null;
            }
            var oldExemption = exemptionRequestResponse.ResultObject[0];
            ExemptionRequestVm exemptionRequestVm = new ExemptionRequestVm(_selectedTrackId, oldRegistration, oldExemption);
            return new TrainingRegistrationVm
            {
                CurrentIndex = 3,
                ExemptionRequestVm = exemptionRequestVm
            };
        }

        private async Task<bool> AskForUploadNewExemptionRequest(Registeration oldRegistration)
        {
            // The accept button is "Continuation", which returns true and lets the track open. The
            // other button opens a new exemption page (isNewRequest true, resetRequest false) and
            // returns false.
            var confirm = await UserDialogs.Instance.ConfirmAsync("You requested exemption from fees and did not raise the application !! Do you want to send a new request or continue without support?".Translate(),
                "The support request was not raised".Translate(), "Continuation".Translate(), "Upload another request".Translate());
            if (confirm)
            {
                return true;
            }
            await OpenNewExemptPageAsync(oldRegistration, true, false);
            return false;
        }

        private async Task OpenNewExemptPageAsync(Registeration oldRegistration, bool isNewRequest, bool resetRequest)
        {
            await NavigationService.PushAsync(new AddRequestForExemption(new TrainingRegistrationVm(oldRegistration,
                _selectedTrackId, isNewRequest, resetRequest)));
        }

        private async Task<bool> OldExemptionRequestStates(TrainingRegistrationVm oldExemptionVm, Registeration oldRegistration)
        {
            // Rejected, Accepted, Canceled and any unlisted status let the track open. Suspended
            // and Returned block it, except when a suspended request is cancelled successfully.
            switch (oldExemptionVm.ExemptionRequestVm.Status)
            {
                case ExemptionRequestStatus.Rejected:
                case ExemptionRequestStatus.Accepted:
                case ExemptionRequestStatus.Canceled:
                    return true;

                case ExemptionRequestStatus.Suspended:
                    // Confirming here means choosing "Cancelling order". In that case the result
                    // of the cancel call's "OPP00" response check decides whether the track opens.
                    // Choosing "Back" returns false.
                    if (await UserDialogs.Instance.ConfirmAsync(
                        "Your support request is still pending, when the system administrator approves your request you will be able to browse the courses.\u00A0Alternatively, you can cancel the order by clicking the (cancel order) button.".Translate(),
                         "The request for exemption is pending".Translate(), "Cancelling order".Translate(), "Back".Translate()))
                    {
                        // A registration without an ID sends -1 as the registration argument.
                        return await (await _exemptFeeRequestsClient.CancelExemptionRequestAsync(oldRegistration.ID ?? -1, SharedStatuses.Ibda.IbdaUser.ID))
                            .CheckApiResponse("OPP00", TranslateExtension.Translate("the request has been canceled"), null, true, true, TranslateExtension.Translate("Cancel the request for exemption"));
                    }
                    return false;
                case ExemptionRequestStatus.Returned:

                    await UserDialogs.Instance.NewAlertAsync("Your support request has been returned, edit the request and send it again.".Translate(),
                                    "You cannot browse the programs".Translate(), "OK".Translate());

                    // The edit page opens as an existing request, with the evidence, guardian or
                    // family record, and student identity URLs cleared.
                    oldExemptionVm.ExemptionRequestVm.IsNewRequest = false;
                    oldExemptionVm.ExemptionRequestVm.ExemptFeeRequest.EvidenceReportURL = null;

                    oldExemptionVm.ExemptionRequestVm.ExemptFeeRequest.GuardianIdentityOrFamilyRecordURL = null;
                    oldExemptionVm.ExemptionRequestVm.ExemptFeeRequest.StudentIdentityURL = null;
                    await NavigationService.PushAsync(new ServicePage(new TrainingRegistrationView(oldExemptionVm), ServiceType.NoService));
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Shows an action sheet with the given choices, passing the Arabic literal as the cancel
        /// button text. An empty or null selection comes back as null.
        /// </summary>
        private async Task<string> ShowOptionsPrompt(string title, string[] choices)
        {
            var result = await UserDialogs.Instance.ActionSheetAsync(title, "إلغاء", "",
                CancellationToken.None, choices);

            if (!string.IsNullOrEmpty(result))
                return result;

            return null;
        }

        /// <summary>
        /// Always returns false, so the caller never opens the courses page from here. A null
        /// nomination result shows nothing. False shows the "not a candidate" alert. True
        /// registers, checks survey and exemption, then pushes the registration view.
        /// </summary>
        private async Task<bool> NotRegisteredInSelectedTrack()
        {
            TrainingRegistrationVm trainingRegistrationVm = new TrainingRegistrationVm();
            bool? hasNomination = await trainingRegistrationVm.HasNomination(_selectedTrackId);
            if (hasNomination == true)
            {
                await trainingRegistrationVm.Register();
                await trainingRegistrationVm.HasSurveyAsync();
                await trainingRegistrationVm.AllowExemptionAsync(_selectedTrackId);
                // With no wizard steps, the full registration and exemption check runs again. Its
                // result is discarded, and the registration view is still pushed afterwards.
                if (trainingRegistrationVm.WizardItemsSource.Count == 0)
                {
                    await CheckRegistrationAndExemptionRequest();
                }
                await NavigationService.PushAsync(new ServicePage(new TrainingRegistrationView(trainingRegistrationVm), ServiceType.NoService));
            }

            else if (hasNomination == false)
            {
                await UserDialogs.Instance.NewAlertAsync("You are not registered with the track, and you cannot register because you are not a candidate. Call a talent to request your candidacy for the track.".Translate(),
                    "You are not a candidate".Translate(),
                    "OK".Translate());
            }
            return false;
        }

        /// <summary>
        /// Looks up registrations for the current user and selected track, with the other two
        /// filters as -1. It returns the first match, or null when the list is empty.
        /// </summary>
        private async Task<Registeration> GetOldRegistration()
        {
            var registerationClient = new RegisterationClient();
            var response = await registerationClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID, -1, -1, _selectedTrackId);
            return response.ResultObject.Any() ? response.ResultObject[0] : null;
        }


        public override async Task BeforeViewModelInitialized()
        {
        }

        /// <summary>
        /// Both "RES00" and "RES-1" count as success, so an accepted response can still hold an
        /// empty track list. In that case IsTracksExist becomes false and IsTracksNotExist true.
        /// </summary>
        public async Task LoadDataAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var tracksResponse = await _nominationStudentsClient.GetAvailableProgramTracksForStudentAsync(SharedStatuses.Ibda.IbdaUser.ID);
                if (await tracksResponse.CheckApiResponse("RES00|RES-1", null, null, true, true))
                {
                    Tracks = tracksResponse.ResultObject;
                    IsTracksExist = Tracks.Any();
                    IsTracksNotExist = !IsTracksExist;
                }
                else
                {
                    // On a failed check, Tracks and IsTracksExist keep whatever values they had
                    // before.
                    IsTracksNotExist = true;
                }

                return 0;
            });
        }
    }
}
