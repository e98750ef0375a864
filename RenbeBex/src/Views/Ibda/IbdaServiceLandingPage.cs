/*
 * Builds the command menu for the Ibda competition landing page and opens the pages those commands
 * lead to. LoadCommandsFunction queries the Ibda services for the user in
 * SharedStatuses.Ibda.IbdaUser and picks registration or project commands from what it finds.
 * LoadIbdaRoles then appends role-based commands and the commands every user gets. The load stores
 * the registration in _registration and the newest release in CurrentProjectRelease.
 * OpenRegistrationPage and OpenProjectPage rely on those fields, so they expect the load to have
 * run first. Role results are also written into SharedStatuses.Ibda, which lives beyond this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Ibda.CentralExhibitions;
using RenbeBex.Ibda.Volunteers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Ibda;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Ibda.Arbitration;
using RenbeBex.Views.Ibda.CompleteProject;
using RenbeBex.Views.Ibda.Registration;
using RenbeBex.Views.Ibda.ScientificCommittees;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using RenbeBex.Views.Tamyouz.Registration;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Views.Ibda
{
    /// <summary>
    /// Landing page for the Ibda service. The base class takes its title, intro content and command
    /// list from the overrides at the bottom of this class.
    /// </summary>
    public class IbdaServiceLandingPage : ServiceLandingPageBase
    {
        private readonly IbdaService _ibdaService = new IbdaService();
        private readonly CompleteProjectsClient completeProjectClient = new CompleteProjectsClient();
        private readonly VolunteerClient volunteerClient = new VolunteerClient();
        /// <summary>
        /// Holds the first registration found by the last command load, or null when none was
        /// found. OpenRegistrationPage checks it to stop a second registration.
        /// </summary>
        private RenbeBex.Services.IbdaService.Registration _registration;
        private bool _isArbitrator;
        private bool _isArbitratorAdmin;
        /// <summary>
        /// The flags below back bindable properties and are written only by the command load and
        /// LoadIbdaRoles.
        /// </summary>
        private bool _isProjectRegistrationShown;
        private bool _isProjectRegistrationClosed;


        public bool IsRegistrationShown
        {
            get => _isRegistrationShown;
            set => SetProperty(ref _isRegistrationShown, value);
        }
        /// <summary>
        /// Starts true so the registration entry stays visible until a load finds an existing
        /// registration and sets this to false.
        /// </summary>
        private bool _isRegistrationShown = true;

        public bool IsProjectRegistrationShown
        {
            get => _isProjectRegistrationShown;
            set => SetProperty(ref _isProjectRegistrationShown, value);
        }

        public bool IsArbitrator { get => _isArbitrator; set => SetProperty(ref _isArbitrator, value); }
        public bool IsArbitratorAdmin { get => _isArbitratorAdmin; set => SetProperty(ref _isArbitratorAdmin, value); }

        public bool IsProjectRegistrationClosed {
            get => _isProjectRegistrationClosed;
            set => SetProperty(ref _isProjectRegistrationClosed, value);
        }


        public Command OpenVolunteerRegisterPage
        {
            // A new Command is built on every read of this property. The handler fetches the
            // user's volunteer-judge record before deciding whether to navigate.
            get  => new Command(async (parameter) =>
            {
                var volunteerDataResult = await volunteerClient.GetVolunteerArbitratorAsync(SharedStatuses.Ibda.IbdaUser.ID);
                // Navigation to the volunteer form happens only in the else branch, that is, when
                // the result code is not Founded.
                if (volunteerDataResult.ResultCode == Models.GenericAPIResultEnum.Founded.ResultCode)
                {
                    var volunteerData =
                        JsonConvert.DeserializeObject<VolunteerArbitrator>(volunteerDataResult.ResultObject.ToString());
                    if (volunteerData != null)
                    {
                        // An Id above zero is taken as an existing volunteer record, so the user
                        // gets an already-registered alert and stays on this page.
                        if (volunteerData.Id > 0)
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert("عفوا قمت بالتسجيل كمحكم متطوع من قبل لايمكنك التسجيل مرتين", "تنبيه", "حسناً");
                            return;
                        }
                    }
                }
                else
                {
                    var model = new VolunteerRegisterViewModel();
                    await model.InitializeDataAsync();
                    await SharedStatuses.NavigationService.PushAsync(new ServicePage(new VolunteerRegisterView(model), ServiceType.NoService));
                }
            });
        }

        public Command OpenScientificCommitteePage
        {
            get
            {
                return new Command(async (parameter) =>
                {
                    await SharedStatuses.NavigationService.PushAsync(new ScientificCommitteeSearch()); 
                });
            }
        }

        public Command OpenCentralExhibitionsPage
        {
            get
            {
                return new Command(async (parameter) => { await SharedStatuses.NavigationService.PushAsync(new CentralExhibitionsSearch()); }); 
            }
        }

        public Command OpenCompleteProjectPage
        {
            get
            {
                return new Command(async (parameter) =>
                {
                    var viewModel = new CompleteProjectParentViewModel();
                    // -1 is passed as the id, the same value the command load passes to
                    // GetProjectDataAsync when it looks up the user's project.
                    await viewModel.InitializeDataAsync(-1);
                    await SharedStatuses.NavigationService.PushAsync(new ServicePage(new CompleteProjectView(viewModel), ServiceType.NoService));
                });
            }
        }

        public Command OpenProjectPage
        {
            get
            {
                return new Command(async (parameter) =>
                {
                    // Navigation goes ahead only when the user-validity response carries one of
                    // the listed accepted codes. Otherwise CheckApiResponse is asked to show the
                    // error under the translated service name.
                    if (await SharedCommands.CheckApiResponse(await new IbdaService().IsValidUser(SharedStatuses.Ibda.IbdaUser.ID),"OPP00|RES00|RES-1|RES02", showErrorMessage: true, serviceDisplayName: "Verifying access to the service".Translate()))
                    {
                        // The parameter comes from the CommandData that built the menu entry:
                        // "Project" or "ProjectRelease". For any other value, including null, both
                        // flags become false.
                        IsProjectClicked = (string)parameter == "Project";
                        IsReleasesMode = (string)parameter == "ProjectRelease";
                        // This page itself is passed to the registration view, so the view
                        // receives these two flags together with CurrentProjectRelease.
                        await SharedStatuses.NavigationService.PushAsync(new ServicePage(new IbdaProjectRegistrationView(this), ServiceType.IbdaRegistration));
                    }
                });
            }
        }

        public Command OpenRegistrationPage
        {
            get
            {
                return new Command(async (parameter) =>
                {

                    // _registration is filled by the last command load, so a user already
                    // registered gets an alert and a log event instead of the registration flow.
                    if (_registration != null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("تم تسجيلكم من قبل بنجاح");
                        App.LogEvent(LoginEventsNames.IbdaFailed, "تم تسجيلكم من قبل بنجاح");
                        return;
                    }

                    // Each path in this lambda returns 0. The value is only there for the generic
                    // service call and is not inspected here.
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var ibdaService = new IbdaService();
                        var regClosedRequest = await ibdaService.IsRegisterationClosed(SharedStatuses.Ibda.IbdaUser.ID);
                        if (await SharedCommands.CheckApiResponse(regClosedRequest, "OPP00|RES00|RES-1|RES02", showErrorMessage: true, serviceDisplayName: "Log in to Ibdaa service".Translate()))
                        {
                            // An accepted response whose result is true means the registration
                            // window has closed. The user is alerted and the flow stops before the
                            // validity check.
                            if (regClosedRequest.ResultObject)
                            {
                                await UserDialogs.Instance.NewAlertAsync("عفواً انتهت فترة التسجيل");
                                App.LogEvent(LoginEventsNames.IbdaFailed, "عفواً انتهت فترة التسجيل");
                                return 0;
                            }
                        }
                        else
                        {
                            // A rejected closed-check response is logged with its message, or an
                            // empty string when the response is null, and the flow ends.
                            App.LogEvent(LoginEventsNames.IbdaFailed, regClosedRequest == null ? "" : regClosedRequest.ResultMessage);

                            return 0;
                        }

                        var validUserRequest = await ibdaService.IsValidUser(SharedStatuses.Ibda.IbdaUser.ID);

                        if (await SharedCommands.CheckApiResponse(validUserRequest, "OPP00|RES00|RES-1|RES02", showErrorMessage: true, serviceDisplayName: "Verifying access to the service".Translate()))
                        {
                            var vm = new StudentDataConfirmationVM();
                            await vm.InitializeDataAsync();
                            // The confirmation page is pushed modally. Its two events decide where
                            // the user goes next: on to registration or to editing their data.
                            var page = new StudentDataConfirmation("الأولمبياد الوطني للإبداع العلمي (إبداع)",vm);
                            page.OnDataConfimred += DataConfirmationPage_OnDataConfimred;
                            page.OnDataEditRequeted += DataConfirmationPage_OnDataEditRequeted;
                            await SharedStatuses.NavigationService.PushModalAsync(page);
                        }
                        else
                        {
                            App.LogEvent(LoginEventsNames.IbdaFailed, validUserRequest == null ? "" : validUserRequest.ResultMessage);
                        }
                        return 0;
                    }, true, null, null, true);
                });
            }
        }

        private void DataConfirmationPage_OnDataEditRequeted()
        {
            // Work is dispatched to the main thread because the handler pushes pages and shows the
            // loading popup.
            Device.BeginInvokeOnMainThread(async () =>
            {
                CurrentAppUser.MawhoobConditionsAccepted = true;
                await LoadingPopup.Show(string.Empty);
                await SharedStatuses.NavigationService.PushAsync(new StudentDataEdit());
                await LoadingPopup.Hide();
            });
        }

        private void DataConfirmationPage_OnDataConfimred()
        {
            // After the registration view is pushed, the modal confirmation page is popped if the
            // modal stack still has anything on it. This leaves the user on the registration view.
            Device.BeginInvokeOnMainThread(async () =>
            {
                CurrentAppUser.MawhoobConditionsAccepted = true;
                await LoadingPopup.Show(string.Empty);
                var viewModel = new AfterConfirmationIbdaRegVm();
                await viewModel.InitializeDate();
                await SharedStatuses.NavigationService.PushAsync(new StartRegistrationView(viewModel));
                App.LogEvent(LoginEventsNames.IbdaOpened, "User is confirmed data and opened registration page");
                await LoadingPopup.Hide();
                if (Application.Current.MainPage.Navigation.ModalStack.Any())
                {
                    await Application.Current.MainPage.Navigation.PopModalAsync();
                }
                
            });
        }

        /// <summary>
        /// Set by OpenProjectPage from the command parameter just before the project registration
        /// view opens.
        /// </summary>
        public bool IsProjectClicked { get; set; }
        public bool IsReleasesMode { get; set; }

        public Command OpenWinnersPage
        {
            get { return SharedCommands.OpenServiceCommand(ServiceType.IbdaWinners); }
        }

        public Command OpenSearchView
        {
            get
            {
                // The parameter is the string "True" or "False" supplied by LoadIbdaRoles. It is
                // parsed into the shared admin flag before the search view is pushed, so one view
                // serves both judging and project assignment.
                return new Command((isArbitratorAdmin) =>
                {
                    SharedStatuses.Ibda.IsArbitratorAdmin = bool.Parse((string)isArbitratorAdmin);
                    SharedStatuses.NavigationService.PushAsync(new SearchCriteriaView());
                });
            }
        }

        /// <summary>
        /// Most recently created release with status 1 for the user's project. It is reset to null
        /// on each load and stays null when no project or release is found.
        /// </summary>
        public ProjectRelease CurrentProjectRelease { get; set; }

        public override Func<Task<List<CommandData>>> LoadCommandsFunction
        {
            get
            {
                // Each call builds a fresh command list. A user with no registration gets only the
                // registration entry. A registered user gets project entries that depend on
                // whether project registration is closed and whether a project and a release
                // exist. Role commands are appended in every case.
                return async () =>
                {
                    var commands = new List<CommandData>();

                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var ibdaRegisteration = await _ibdaService.GetRegistrationV2(SharedStatuses.Ibda.IbdaUser.ID);

                        if (ibdaRegisteration.ResultObject != null && ibdaRegisteration.ResultObject.Any())
                        {
                            // Only the first registration in the result is kept.
                            _registration = ibdaRegisteration.ResultObject.FirstOrDefault();
                            var isProjectRegClosed =  await _ibdaService.IsProjectRegistrationClosed(SharedStatuses.Ibda.IbdaUser.ID);

                            // The project-closed flag is computed once and read twice: once to set
                            // the bindable property and once to choose the branch.
                            IsProjectRegistrationClosed = SharedCommands.GetValueFromApiResponse<bool>(isProjectRegClosed).value;
                            if (!SharedCommands.GetValueFromApiResponse<bool>(isProjectRegClosed).value)
                            {
                                 IsProjectRegistrationShown =  _registration != null ;
                                
                                ProjectEntity projectExists = null;


                                CurrentProjectRelease = null;
                                // The project lookup uses -1 plus the user id, and only a Founded
                                // result is deserialised. Any other code leaves projectExists
                                // null, so the plain project registration entry is offered.
                                var projectDataResult = await completeProjectClient.GetProjectDataAsync(-1, SharedStatuses.Ibda.IbdaUser.ID);
                                if (projectDataResult.ResultCode == Models.GenericAPIResultEnum.Founded.ResultCode)
                                {
                                    projectExists = JsonConvert
                                        .DeserializeObject<List<ProjectEntity>>(
                                            projectDataResult.ResultObject.ToString()).FirstOrDefault();
                                }


                                if (projectExists != null)
                                {
                                    // Only releases with status 1 are searched. If any exist, the
                                    // entry opens the project view in release mode with the newest
                                    // one; otherwise it opens the project details.
                                    var lst = await _ibdaService.SearchProjectsReleases(new ReleaseSearchOptions()
                                    {
                                        projectId = projectExists.ProjectID,
                                        releaseStatusId = 1
                                    });

                                    if (lst.List != null && lst.List.Any())
                                    {
                                        CurrentProjectRelease = lst.List.OrderByDescending(a => a.Created).Take(1)
                                            .FirstOrDefault();
                                        commands.Add(new CommandData(OpenProjectPage, "تعديل نموذج المشروع", "ProjectRelease"));
                                    }
                                    else
                                    {
                                        commands.Add(new CommandData(OpenProjectPage,"Project Details".Translate(), "Project"));
                                    }


                                    // The complete-project command is added only when
                                    // ProjectStatusID is PendingApprovalOfScientificCommittee or later, alongside the project
                                    // command already added above.
                                    if (projectExists.ProjectStatusID == (int)ProjectStatuses.PendingAttachedProjectForms || projectExists.ProjectStatusID >= (int)ProjectStatuses.PendingApprovalOfScientificCommittee)
                                    {
                                        commands.Add(new CommandData(OpenCompleteProjectPage, "إستكمال بيانات المشروع"));
                                    }
                                }
                                else
                                {
                                    commands.Add(new CommandData(OpenProjectPage, "تسجيل المشروع", "Project"));
                                }
                                
                            }
                            else
                            {
                                // While project registration is closed, the project entry is still
                                // listed, but it only shows an unavailable alert instead of
                                // opening the project flow.
                                IsProjectRegistrationShown = false;
                                commands.Add(new CommandData(new AsyncCommand(async () =>
                                {
                                    await UserDialogs.Instance.NewAlertAsync("عفواً التسجيل في المشروع غير متاح الآن");
                                }), "تسجيل المشروع","Project"));
                            }
                            
                        }
                        else
                        {
                            _registration = null;
                            commands.Add(new CommandData(OpenRegistrationPage, "Registration".Translate(), "Registration"));
                        }
                        // The registration entry is shown only when no registration was found in
                        // this load.
                        IsRegistrationShown = _registration == null;
                        await LoadIbdaRoles(commands);
                        return true;
                    }, true, "Logging in to the service...".Translate());


                    // Commands come back in the order they were added: the registration or project
                    // entries first, then the role entries.
                    return commands;
                };
            }
        }

        /// <summary>
        /// The user's roles in the competition (judge, head of judges, scientific committee,
        /// central exhibition evaluator) from their service calls, and the pages each role opens.
        /// </summary>
        private async Task LoadIbdaRoles(List<CommandData> commands)
        {
            // The three service calls run one after another for the same user. A null roles
            // response, or a null result inside it, becomes an empty list.
            var userId = SharedStatuses.Ibda.IbdaUser.ID;
            var arbitrator = await _ibdaService.IsArbitrator(userId);
            var arbitratorAdmin = await _ibdaService.IsArbitratorAdmin(userId);
            var roles = (await _ibdaService.GetUserIbdaaRoles(userId))?.ResultObject ?? new List<SystemUserWithRole>();
            // The judge and head-of-judges objects are kept only when the response code is RES00.
            // Any other code, or a null response, clears them to null and turns the matching flag
            // off.
            SharedStatuses.Ibda.Arbitrator = arbitrator?.ResultCode == "RES00" ? arbitrator.ResultObject : null;
            SharedStatuses.Ibda.ArbitratorAdmin = arbitratorAdmin?.ResultCode == "RES00" ? arbitratorAdmin.ResultObject : null;
            IsArbitrator = SharedStatuses.Ibda.IsArbitrator = SharedStatuses.Ibda.Arbitrator != null;
            IsArbitratorAdmin = SharedStatuses.Ibda.ArbitratorAdmin != null;
            SharedStatuses.Ibda.IsScientificCommeettee = roles.Any(r => r.RoleID == (int)SystemUsersRules.ScientificCommittee);
            SharedStatuses.Ibda.IsExhibitionAdmin = roles.Any(r => r.RoleID == (int)SystemUsersRules.EvaluatorOfCentralExhibition);
            // The exhibition user id is set to the current user only for exhibition evaluators;
            // everyone else gets -1.
            SharedStatuses.Ibda.ExhibitionUserId = SharedStatuses.Ibda.IsExhibitionAdmin ? userId : -1;
            // Only the first returned role is kept as the current role, or None when the user has
            // no roles. For example, roles [ScientificCommittee, EvaluatorOfCentralExhibition]
            // give ScientificCommittee.
            SharedStatuses.Ibda.CurrentUserIbdaaRole = roles.Select(r => (SystemUsersRules)r.RoleID).DefaultIfEmpty(SystemUsersRules.None).First();
            // The judges' marks 0-10 and their labels (10 excellent, 8 good, 5 acceptable, below weak).
            SharedStatuses.IbdaaEaluationDegrees = Enumerable.Range(0, 11).ToDictionary(d => d, d => d == 10 ? "ممتاز" : d >= 8 ? "جيد" : d >= 5 ? "مقبول" : "ضعيف");
            // The "False" and "True" parameters feed OpenSearchView's bool.Parse, which separates
            // the judging search from the head-of-judges assignment search.
            if (IsArbitrator) commands.Add(new CommandData(OpenSearchView, "Arbitration".Translate(), "False"));
            if (IsArbitratorAdmin) commands.Add(new CommandData(OpenSearchView, "Assign projects".Translate(), "True"));
            if (SharedStatuses.Ibda.IsScientificCommeettee) commands.Add(new CommandData(OpenScientificCommitteePage, "مراجعة نماذج المشاريع", null));
            if (SharedStatuses.Ibda.IsExhibitionAdmin) commands.Add(new CommandData(OpenCentralExhibitionsPage, "تقييم مشاريع المعرض المركزي", null));
            // The volunteer-judge and winners entries are added for every user, after any role
            // entries.
            commands.Add(new CommandData(OpenVolunteerRegisterPage, "التسجيل كمحكم متطوع", null));
            commands.Add(new CommandData(OpenWinnersPage, "Winners".Translate(), null));
        }

        public override string ServiceName => "Ibda".Translate();
        /// <summary>
        /// No infographic image and no HTML introduction are supplied, and IsFirstLoad always
        /// reports true.
        /// </summary>
        public override ImageSource InfoGraphicImage => null;
        public override string HtmlIntroduction => null;
        public override bool IsFirstLoad => true;
        public override string AlertMessage { get; set; }
    }
}
