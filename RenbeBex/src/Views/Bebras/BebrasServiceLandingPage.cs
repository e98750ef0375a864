/*
 * Shows the landing page for a competition service and offers one action, depending on whether the
 * signed-in user already has a registration. LoadCommands asks the registration client for that
 * user's registration. If a valid one is returned, it offers a view-registration command;
 * otherwise it offers a registration command. The registration command checks again, then opens a
 * data-confirmation modal whose two events lead either to an edit page or to the registration
 * start view. _currentRegisteration is shared state: LoadCommands and the registration command set
 * it, while the view command and the confirmation handler read it.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.Bebras;
using RenbeBex.Services.Kangaroo.Client;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Bebras;
using RenbeBex.Views.LandingView;
using RenbeBex.Services;
using RenbeBex.Views.Tamyouz.Registration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Linq;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.Models;
using RenbeBex.Views.WebViews;
using RenbeBex.MarkupExtension;
using Acr.UserDialogs;

namespace RenbeBex.Views.Bebras
{
    using Ibda = RenbeBex.Services.SharedStatuses.Ibda;
    public class BebrasServiceLandingPage : ServiceLandingPageBase
    {
        /// <summary>
        /// One client instance serves every registration lookup made by this page.
        /// </summary>
        readonly RegisterationClient _RegisterationClient = new RegisterationClient();
        public BebrasServiceLandingPage()
        {
        }

        /// <summary>
        /// Backing fields for bindable visibility flags; only IsResultVisible and
        /// IsNoActionsAvailable expose theirs here.
        /// </summary>
        bool _isNoActionsAvailable;
        bool _isParentRegistrationVisible, _isRegistrationDataVisible, _isResultVisible, _isStudentRegistrationVisible, _isStudentsListVisible;
        BebrasRegistertion _currentRegisteration;

        public override string ServiceName => "International Programs".Translate();

        public override ImageSource InfoGraphicImage => null;

        public override string HtmlIntroduction => null;

        /// <summary>
        /// Always reports a first load for this page.
        /// </summary>
        public override bool IsFirstLoad => true;

        /// <summary>
        /// Hands LoadCommands to the base page, which decides when the command list is built.
        /// </summary>
        public override Func<Task<List<CommandData>>> LoadCommandsFunction => LoadCommands;

        private async Task<List<CommandData>> LoadCommands()
        {
            UserDialogs.Instance.ShowLoading();
            APIResult registrationResult = await _RegisterationClient.GetRegisterationAsync(Ibda.IbdaUser.ID);
            UserDialogs.Instance.HideLoading();
            List<CommandData> data = new List<CommandData>();
            // Only a Founded result code is parsed; any other code falls through to offering
            // registration.
            if (registrationResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                _currentRegisteration = JsonConvert.DeserializeObject<BebrasRegistertion>(registrationResult.ResultObject.ToString());
                // A registration counts only if it deserializes, has a User, and that UserId is
                // above zero. For example, a Founded result with UserId 0 still produces the
                // registration command.
                if (_currentRegisteration != null && _currentRegisteration.User != null)
                    if (_currentRegisteration.User.UserId > 0)
                    {
                        data.Add(new CommandData(ViewRegistrationCommand, "استعراض طلب التسجيل"));
                        return data;
                    }
            }
            data.Add(new CommandData(OpenRegistrationPageCommand, "التسجيل"));
            return data;
        }

        public override string AlertMessage { get; set; }

        /// <summary>
        /// A new AsyncCommand is built each time this property is read.
        /// </summary>
        public ICommand OpenRegistrationPageCommand => new AsyncCommand(async () =>
        {
            // The work is posted to the main thread and not awaited, so the command finishes as
            // soon as the work is queued, before the flow runs.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await LoadingPopup.Show("جاري التحقق ...");
                    // The registration is fetched again rather than reusing LoadCommands' result,
                    // so the check reflects the server's state at the moment of the tap.
                    APIResult registrationResult = await _RegisterationClient.GetRegisterationAsync(Services.SharedStatuses.Ibda.IbdaUser.ID);
                    if (registrationResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        _currentRegisteration = JsonConvert.DeserializeObject<BebrasRegistertion>(registrationResult.ResultObject.ToString());
                        if (_currentRegisteration != null && _currentRegisteration.User != null)
                            if (_currentRegisteration.User.UserId > 0)
                            {
                                // The popup is hidden before the alert is shown so it does not
                                // stay over the dialog.
                                await LoadingPopup.Hide();
                                await Application.Current.MainPage.DisplayAlert("انت مسجل بالفعل", "انت بالفعل مسجل في مسابقة بيبراس", "حسناً");
                                return;
                            }
                    }
                    StudentDataConfirmationVM dataConfirmVM = new StudentDataConfirmationVM();
                    // Confirmation data is loaded while the popup is still visible; the popup is
                    // hidden only once the data is ready.
                    await dataConfirmVM.InitializeDataAsync();
                    await LoadingPopup.Hide();
                    StudentDataConfirmation studentConfirmPage = new StudentDataConfirmation("مسابقة بيبراس", dataConfirmVM);
                    // These handlers continue the flow after the user confirms or asks to edit on
                    // the modal page.
                    studentConfirmPage.OnDataConfimred += DataConfirmationPage_OnDataConfimred;
                    studentConfirmPage.OnDataEditRequeted += DataConfirmationPage_OnDataEditRequeted;
                    await NavigationService.PushModalAsync(studentConfirmPage);
                }
                catch (Exception)
                {
                    // Any failure only removes the popup; no message is shown and no page is
                    // opened.
                    await LoadingPopup.Hide();
                }
            });
        });

        public ICommand ViewRegistrationCommand => new AsyncCommand(async () =>
        {
            bool isClosed = (bool)(await _RegisterationClient.IsCloseRegistrationAsync(-1)).ResultObject;
            // Viewing is allowed while registration is open, or after it closes only when the
            // stored registration has status ID 2. For example, closed with status 1 shows the
            // period-ended alert instead.
            if (!isClosed || (isClosed && _currentRegisteration.RegistrationsStatusID == 2))
            {
                BebrasRegistrationVm viewModel = new BebrasRegistrationVm();
                // Relies on _currentRegisteration having been set by LoadCommands before this
                // command was offered.
                await viewModel.InitializeDataAsync(_currentRegisteration);
                await NavigationService.PushAsync(new RegistrationDataView(viewModel));
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync("انتهت فترة التسجيل");
            }
        });

        public bool IsResultVisible
        {
            set => SetProperty(ref _isResultVisible, value);
            get => _isResultVisible;
        }

        public ICommand OpenResultCommand => new AsyncCommand(async () =>
        {
            // ServiceCaller wraps the call; the returned 0 only satisfies its generic return type.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ResultClient resultClient = new ResultClient();
                ApiResultOfResultDTO resultResponse = await resultClient.GetResultAsync(Ibda.IbdaUser.ID);
                // The page continues only when the result response passes the check against the
                // listed codes.
                if (await SharedCommands.CheckApiResponse<ResultDTO>(resultResponse, "OPP00|RES00|RES-1|RES02", null, null, true, true, "View the result".Translate()))
                {
                    Services.IbdaService.IbdaService ibdaClient = new Services.IbdaService.IbdaService();
                    // The user ID is encrypted and attached to the result before ResultView opens,
                    // so the result page receives both.
                    ApiResult data = await ibdaClient.EncryptData(Ibda.IbdaUser.ID.ToString());
                    if (await SharedCommands.CheckApiResponse<JToken>(data, "OPP00|RES00|RES-1|RES02", null, null, true, true, "View the result".Translate()))
                    {
                        resultResponse.ResultObject.EncryptedUserId = (string)data;
                        await NavigationService.PushAsync(new ResultView(resultResponse.ResultObject));
                    }
                }
                return 0;
            });
        });

        public bool IsNoActionsAvailable
        {
            set => SetProperty(ref _isNoActionsAvailable, value);
            get => _isNoActionsAvailable;
        }

        public IAsyncCommand OpenAboutPageCommand => new AsyncCommand(async () =>
        {
            await NavigationService.PushAsync(new NewWebPage("About kangaroo service".Translate(), "https://www.evvalix.org/Ar/programs/competitions/Pages/kangaroo.aspx"));
        });

        /// <summary>
        /// Opens the edit page, with a loading popup around the push.
        /// </summary>
        private void DataConfirmationPage_OnDataEditRequeted()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                await NavigationService.PushAsync(new StudentDataEdit());
                await LoadingPopup.Hide();
            });
        }

        /// <summary>
        /// On confirmation, builds the start-registration view model from the current registration,
        /// opens that view and logs the event.
        /// </summary>
        private void DataConfirmationPage_OnDataConfimred()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                var data = new AfterConfirmationBebrasRegVm();
                await data.InitializeDate(_currentRegisteration);
                await NavigationService.PushAsync(new StartRegistrationView(data));
                App.LogEvent(LoginEventsNames.BebrasOpened, "");
                await LoadingPopup.Hide();
                // Removes the topmost modal page only if one is open, so PopModalAsync is never
                // called on an empty modal stack.
                if (Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.Any())
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync();
                }
            });
        }
    }
}
