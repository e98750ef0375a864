/*
 * Builds the landing-page model for the Kangaroo competition service. LoadCommands asks for the
 * user type and the registration open/close status at the same time, sets a group of visibility
 * flags from the answers, and then turns those flags into the CommandData list exposed through
 * LoadCommandsFunction. Each command property creates a fresh AsyncCommand that opens the matching
 * page. Student registration goes through a modal confirmation page whose two events lead either
 * to an edit page or to the submit form. The commands read _userType, regMsg and OldRegistration,
 * which only LoadCommands sets, so a load has to run before they behave as intended.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.Kangaroo;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using RenbeBex.Views.Tamyouz.Registration;
using RenbeBex.Views.WebViews;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace RenbeBex.Views.Kangaroo
{
    using Ibda = RenbeBex.Services.SharedStatuses.Ibda;
    public class KangarooServiceLandingPage : ServiceLandingPageBase
    {
        bool _isNoActionsAvailable;

        bool _isParentRegistrationVisible;

        bool _isRegistrationDataVisible;

        bool _isResultVisible;

        bool _isStudentRegistrationVisible;

        bool _isStudentsListVisible;

        /// <summary>
        /// Set by LoadCommands from the user-type response and handed to the parent-registration
        /// and submit-registration view models. It keeps the enum default until a load returns a
        /// type.
        /// </summary>
        KangarooUserType _userType;

        /// <summary>
        /// Message that came with the registration status. OpenStudentRegistrationCommand shows it
        /// when student registration is hidden, and shows nothing while it is empty.
        /// </summary>
        string regMsg = "";
        public bool IsStudentRegistrationVisible
        {
            get => _isStudentRegistrationVisible;
            set => SetProperty(ref _isStudentRegistrationVisible, value);
        }

        /// <summary>
        /// Each read builds a new AsyncCommand. If student registration is visible, it starts the
        /// confirmation flow. Otherwise it shows regMsg as an error alert, or does nothing when
        /// there is no message.
        /// </summary>
        public ICommand OpenStudentRegistrationCommand =>
            new AsyncCommand(async () =>
            {
                if (IsStudentRegistrationVisible)
                    OpenStudentDataConfirmationPage();
                else if (!string.IsNullOrEmpty(regMsg))
                    await UserDialogs.Instance.NewAlertAsync(regMsg, "Error".Translate(), "OK".Translate());
            });

        public bool IsParentRegistrationVisible
        {
            get => _isParentRegistrationVisible;
            set => SetProperty(ref _isParentRegistrationVisible, value);
        }

        public ICommand OpenParentRegistrationCommand =>
            new AsyncCommand(async () =>
            {
                // Teachers and parents both reach this view; the view model gets _userType to tell
                // them apart.
                await NavigationService.PushAsync(new ServicePage(new ParentRegistration.ParentRegistrationView(new ParentRegistrationVm{UserType = _userType})));
            });

        public bool IsRegistrationDataVisible
        {
            get => _isRegistrationDataVisible;
            set => SetProperty(ref _isRegistrationDataVisible, value);
        }

        public ICommand OpenRegistrationDataCommand =>
            new AsyncCommand(async () =>
            {
                // OldRegistration is filled only for a student who is already registered. Any
                // exception while loading or pushing ends the command with no navigation.
                try
                {
                    var viewModel = new KangarooViewViewModel();
                    await viewModel.InitializeDataAsync(OldRegistration);
                    await NavigationService.PushAsync(new NewRegistrationDataView(viewModel));
                }
                catch (Exception)
                {
                }
            });

        private void OpenStudentDataConfirmationPage()
        {
            // On the main thread, shows a loading popup, loads the student data and opens the
            // confirmation page modally. Both events are wired before the push so the handlers
            // below are in place when the user answers. The popup stays up until the modal push
            // has finished.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await UserControls.LoadingPopup.Show("جاري التحقق ...");
                var vm = new StudentDataConfirmationVM();
                await vm.InitializeDataAsync();
         
                var cnfrmDataPage = new StudentDataConfirmation("مسابقة كنجارو", vm);
                cnfrmDataPage.OnDataConfimred += DataConfirmationPage_OnDataConfimred;
                cnfrmDataPage.OnDataEditRequeted += DataConfirmationPage_OnDataEditRequeted;
       
                await NavigationService.PushModalAsync(cnfrmDataPage);
               
                await UserControls.LoadingPopup.Hide();
            });
        }

        private void DataConfirmationPage_OnDataEditRequeted()
        {
            // The edit path sets MawhoobConditionsAccepted on the current user before opening
            // StudentDataEdit. Unlike the confirm path, it leaves the confirmation modal open.
            Device.BeginInvokeOnMainThread(async () =>
            {
                CurrentAppUser.MawhoobConditionsAccepted = true;
                await UserControls.LoadingPopup.Show(string.Empty);
                await NavigationService.PushAsync(new StudentDataEdit());
                
                await UserControls.LoadingPopup.Hide();
            });
        }

        private async void DataConfirmationPage_OnDataConfimred()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await UserControls.LoadingPopup.Show(string.Empty);
                // Carries the _userType from the last LoadCommands run into the submit form's view
                // model.
                var kingarooViewModel = new StudentRegistration.NewDesign.SubmitRegistrationViewModel {UserType = this._userType};

                await kingarooViewModel.InitializeDataAsync();

                await NavigationService.PushAsync(new StudentRegistration.NewDesign.SubmitRegistrationView(kingarooViewModel));
                await UserControls.LoadingPopup.Hide();
                // The confirmation modal is closed once the form is open (as Bebras does).
                if (Application.Current.MainPage.Navigation.ModalStack.Count > 0)
                    await Application.Current.MainPage.Navigation.PopModalAsync();

            });
        }
        public bool IsResultVisible
        {
            get => _isResultVisible;
            set => SetProperty(ref _isResultVisible, value);
        }

        public ICommand OpenResultCommand =>
            new AsyncCommand(async () =>
            {
                // Both the result fetch and the encryption of the user ID must pass
                // CheckApiResponse, with errors shown, before ResultView is pushed. If either
                // check fails, nothing is opened.
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var resultClient = new ResultClient();
                    var resultResponse = await resultClient.GetResultAsync(Ibda.IbdaUser.ID);

                    // The same code list is passed to every CheckApiResponse call in this file.
                    if (await resultResponse.CheckApiResponse("OPP00|RES00|RES-1|RES02", showErrorMessage: true, serviceDisplayName: "View the result".Translate()))
                    {
                        var client = new RenbeBex.Services.IbdaService.IbdaService();
                        var data = await client.EncryptData(Ibda.IbdaUser.ID.ToString());

                        if (await data.CheckApiResponse("OPP00|RES00|RES-1|RES02", showErrorMessage: true, serviceDisplayName: "View the result".Translate()))
                        {
                            // The encryption response is cast to string, and that string becomes
                            // the result's EncryptedUserId.
                            resultResponse.ResultObject.EncryptedUserId = (string) data;
                            await NavigationService.PushAsync(new ResultView(resultResponse.ResultObject));
                        }
                    }

                    return 0;
                },
                    true);
            });

        public bool IsStudentsListVisible
        {
            get => _isStudentsListVisible;
            set => SetProperty(ref _isStudentsListVisible, value);
        }

        public ICommand OpenStudentsListCommand =>
            new AsyncCommand(async () =>
            {
                await NavigationService.PushAsync(new ParentRegistration.StudentsListView());
            });

        /// <summary>
        /// The first registration returned for a student in LoadCommands;
        /// OpenRegistrationDataCommand reads it.
        /// </summary>
        public RegistrationsToExamViewModel OldRegistration { get; set; }

        /// <summary>
        /// When true, LoadCommands adds no commands at all.
        /// </summary>
        public bool IsNoActionsAvailable
        {
            get => _isNoActionsAvailable;
            set => SetProperty(ref _isNoActionsAvailable, value);
        }

        public  IAsyncCommand OpenAboutPageCommand =>
            new AsyncCommand(async () =>
            {
                await NavigationService.PushAsync(new NewWebPage("About kangaroo service".Translate(), "https://www.foundation.example/Ar/programs/competitions/Pages/kangaroo.aspx"));

            });

        public override string ServiceName => "Kangaroo Mathematics Competition".Translate();
        public override ImageSource InfoGraphicImage => null;
        public override string HtmlIntroduction => null;
        public override bool IsFirstLoad => true;

        /// <summary>
        /// The base class reaches the loading logic only through this delegate.
        /// </summary>
        public override Func<Task<List<CommandData>>> LoadCommandsFunction => LoadCommands;

        public override string AlertMessage { get; set; }

        /// <summary>
        /// Sets the flags inside ServiceCaller.CallServiceFunction, then builds the command list
        /// from them once that call has returned.
        /// </summary>
        private async Task<List<CommandData>> LoadCommands()
        {
            var commands = new List<CommandData>();

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var userClient = new UsersClient();
                var registrationClient = new RegistrationsClient();

                // Both requests start before either is awaited, so they run concurrently. After
                // Task.WhenAll, reading .Result does not block.
                var getUserTypeTask = userClient.GetKangarooUserTypeAsync(Ibda.IbdaUser.ID);
                var getRegistrationStatus = registrationClient.GetRegistrationOpenCloseStatusAsync();

                await Task.WhenAll(getUserTypeTask, getRegistrationStatus);

                // If either the user-type check or the status check fails, all action flags are
                // cleared and IsNoActionsAvailable is set; see the two else branches below.
                if (await getUserTypeTask.Result.CheckApiResponse("OPP00|RES00|RES-1|RES02", serviceDisplayName: "User type".Translate()))
                {
                    if (await getRegistrationStatus.Result.CheckApiResponse("OPP00|RES00|RES-1|RES02", serviceDisplayName: "Registration is open / closed".Translate()))
                    {
                        // Registration counts as closed when the response or its object is null.
                        // In that case regMsg is not updated and keeps its earlier value.
                        var registrationStatus = false;
                        if (getRegistrationStatus.Result != null)
                        {
                            if (getRegistrationStatus.Result.ResultObject != null)
                            {
                                registrationStatus = (bool)getRegistrationStatus.Result.ResultObject;
                                regMsg = getRegistrationStatus.Result.ResultMessage;
                            }
                        }
                        
                        // With a null user-type object no flag changes, so the commands come from
                        // the previous flag values. On a first load those are all false, which
                        // still yields one Registration entry bound to
                        // OpenStudentRegistrationCommand.
                        if (getUserTypeTask.Result?.ResultObject != null)
                        {
                            _userType = (KangarooUserType) getUserTypeTask.Result.ResultObject;
                            // A user type found clears an earlier load's "no actions"; NotAllowed sets it again.
                            IsNoActionsAvailable = false;
                            
                            switch (_userType)
                            {
                                case KangarooUserType.Student:
                                    // Looks up existing exam registrations for this user.
                                    var data = await registrationClient.GetRegistrationsToExamAsync(-1, Ibda.IbdaUser.ID, -1, -1);

                                    // A Succeeded code means the student is already registered:
                                    // registration is hidden and registration data is shown. Any
                                    // other code shows the registration button only while
                                    // registration is open.
                                    if (data.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                                    {
                                        OldRegistration = data.ResultObject[0];

                                        IsStudentRegistrationVisible = false;
                                        IsParentRegistrationVisible = false;

                                        
                                        IsRegistrationDataVisible = true;

                                        IsStudentsListVisible = false;

                                        var resultClient = new ResultClient();
                                        var resultResponse = await resultClient.GetResultAsync(Ibda.IbdaUser.ID);

                                        // This lookup only decides whether the Result entry
                                        // appears. OpenResultCommand fetches the result again when
                                        // it is used.
                                        IsResultVisible = resultResponse.ResultCode == GenericAPIResultEnum.Founded.ResultCode;
                                    }
                                    else
                                    {
                                        IsStudentRegistrationVisible = registrationStatus;
                                        IsParentRegistrationVisible = false;

                                        IsRegistrationDataVisible = false;
                                        IsResultVisible = false;
                                        IsStudentsListVisible = false;
                                    }

                                    break;

                                // Teachers and parents are handled alike: they can register while
                                // registration is open, and they always see the
                                // registered-students list.
                                case KangarooUserType.Teacher:
                                case KangarooUserType.Parent:

                                    IsStudentRegistrationVisible = false;
                                    IsParentRegistrationVisible = registrationStatus;

                                    IsRegistrationDataVisible = false;
                                    IsResultVisible = false;
                                    IsStudentsListVisible = true;

                                    break;

                                case KangarooUserType.NotAllowed:
                                    IsStudentRegistrationVisible = false;
                                    IsParentRegistrationVisible = false;

                                    IsRegistrationDataVisible = false;
                                    IsResultVisible = false;
                                    IsStudentsListVisible = false;
                                    IsNoActionsAvailable = true;
                                    break;

                                default:
                                    // A KangarooUserType value not covered above throws
                                    // ArgumentOutOfRangeException.
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                    }
                    else
                    {
                        IsStudentRegistrationVisible = false;
                        IsParentRegistrationVisible = false;

                        IsRegistrationDataVisible = false;
                        IsResultVisible = false;
                        IsStudentsListVisible = false;
                        IsNoActionsAvailable = true;
                    }
                }
                else
                {
                    IsStudentRegistrationVisible = false;
                    IsParentRegistrationVisible = false;

                    IsRegistrationDataVisible = false;
                    IsResultVisible = false;
                    IsStudentsListVisible = false;
                    IsNoActionsAvailable = true;
                }

                return 0;
            },
                true);

            if (!IsNoActionsAvailable)
            {
                // Registration is offered whenever registration data is hidden, even if
                // registration is closed. It uses the parent command only when
                // IsParentRegistrationVisible is true; otherwise it uses the student command,
                // which then shows regMsg instead of opening the form. Example: a parent while
                // registration is closed gets Registration (the student command, so the alert) and
                // Registered students.
                if (!IsRegistrationDataVisible)
                    commands.Add(new CommandData(IsParentRegistrationVisible ? OpenParentRegistrationCommand : OpenStudentRegistrationCommand, "Registration".Translate()));

                if (IsRegistrationDataVisible)
                    commands.Add(new CommandData(OpenRegistrationDataCommand, "Registration Data".Translate()));

                // Example: a registered student with a Founded result gets Registration Data and
                // Result, with no Registration entry.
                if (IsResultVisible)
                    commands.Add(new CommandData(OpenResultCommand, "Result".Translate()));

                if (IsStudentsListVisible)
                    commands.Add(new CommandData(OpenStudentsListCommand, "Registered students".Translate()));
            }

            // Set on every load, whatever the outcome.
            AlertMessage = "The current user cannot register for the service either because the registration period has expired or because he is not eligible to register.".Translate();
            return commands;
        }
    }
}
