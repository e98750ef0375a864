/*
 * Builds the list of commands for the International Programs landing page of the current student.
 * LoadCommands first asks the Sofraa registration client for a user and settings check.
 * FindRegistrationAsync then loads the student's registration into model, and
 * FollowupsAndInvoiceCheckAsync sets the payment and follow-up flags. These results, plus the
 * alert state written by SetErrorMessage, decide which commands appear and whether opening
 * registration shows an alert instead. The command handlers read model, _invoice and _programs as
 * LoadCommands left them, so they depend on it having run first.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.Sofraa;
using RenbeBex.Views.InternationalPrograms.Followups.NewDesign;
using RenbeBex.Views.InternationalPrograms.MyRequests;
using RenbeBex.Views.InternationalPrograms.Payment;
using RenbeBex.Views.InternationalPrograms.WishesViews;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using RenbeBex.Views.Sofraa.Registration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.Sofraa
{
    public class SofaraaServiceLandingPage : ServiceLandingPageBase
    {
        /// <summary>
        /// Set by FindRegistrationAsync; it decides between the Registration command and the modify
        /// or view commands.
        /// </summary>
        private bool _hasRegistration = false;

        /// <summary>
        /// Set to true only by SetErrorMessage and never cleared here, so after any reported error
        /// OpenRegistrationPageAsync shows AlertMessage for the rest of this page object's life.
        /// </summary>
        private bool _alertMessageIsVisible = false;

        private bool _registrationButton;

        public override string ServiceName => "International Programs".Translate();

        public override ImageSource InfoGraphicImage => null;

        public override string HtmlIntroduction => null;

        public override bool IsFirstLoad => true;

        /// <summary>
        /// Hands the base class LoadCommands as the function that produces the landing page
        /// commands.
        /// </summary>
        public override Func<Task<List<CommandData>>> LoadCommandsFunction => LoadCommands;
        public override string AlertMessage { get; set; }

        /// <summary>
        /// Shared view model whose CurrentUser.ID keys most service calls on this page;
        /// OpenRegistrationPageAsync also gives it model before opening the wizard.
        /// </summary>
        RegistrationViewModel DataContext { get; set; } = new RegistrationViewModel();
        /// <summary>
        /// Starts true and turns false only when FindRegistrationAsync gets the UnAuthorize result
        /// code.
        /// </summary>
        private bool _authorizeToRegister = true;

        private async Task<List<CommandData>> LoadCommands()
        {
            List<CommandData> commands = new List<CommandData>();
            //check if it's open.
            APIResult userAndSettingsResult = await registrationClient.CheckUserAndSettingsAsync(DataContext.CurrentUser.ID);
            // FindRegistrationAsync must finish before the branch below, since it sets
            // _hasRegistration, _authorizeToRegister and model.
            await FindRegistrationAsync();

            // Sets the wishes, payment and follow-up flags read at the end of this method.
            await FollowupsAndInvoiceCheckAsync();
            if (!_authorizeToRegister)
            {
                SetErrorMessage(GenericAPIResultEnum.UnAuthorize.ResultMessage);
            }
            // The user and settings result is only checked when there is no registration yet; an
            // existing registration always gets its commands.
            if (!_hasRegistration)
            {
                //check if it's work properly.
                if (userAndSettingsResult.ResultCode != GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    // A failed check shows the service message and returns an empty list, so no
                    // other command is added, not even payment or follow-ups.
                    await UserDialogs.Instance.NewAlertAsync(userAndSettingsResult.ResultMessage);
                    return commands;
                }

                // The Registration command opens the confirmation page first;
                // OpenRegistrationPageAsync is passed in as the command it is given to run
                // afterwards.
                StudentConfirmationProvider StudentConfirmationProvider = new StudentConfirmationProvider("سفراء التميز",
                                                                new AsyncCommand(this.OpenRegistrationPageAsync));
                commands.Add(new CommandData()
                {
                    SelectedCommand = new Command(StudentConfirmationProvider.OpenStudentDataConfirmationPage),
                    Title = "Registration".Translate()
                }
                );
            }
            else
            {
                // Saved lets the student edit; any other status only shows the data, and above
                // Saved the requests list is added too.
                var regStatus = model.RegistrationStatusID == (int)SofraaRegistrationStatuses.Saved ? "Modify the registry" : "Registration data";
                // Saved and non-Saved registrations both open the same wizard; only the title
                // changes.
                commands.Add(new CommandData() { SelectedCommand = new AsyncCommand(OpenRegistrationPageAsync), Title = regStatus.Translate() });
                if (model.RegistrationStatusID > 1)
                {
                    commands.Add(new CommandData() { SelectedCommand = new AsyncCommand(OpenMyRequestsPageAsync), Title = "My requests".Translate() });
                }
            }

            if (_wishesButton)
                commands.Add(new CommandData() { SelectedCommand = new AsyncCommand(OpenWishesPageAsync), Title = "Student desires and questionnaire".Translate() });

            if (_programAndPaymentButton)
                commands.Add(new CommandData() { SelectedCommand = OpenPaymentPage, Title = "استعراض القيمة المالية و تعليمات الدفع"});

            if (_followupsButton)
                commands.Add(new CommandData()
                {
                    SelectedCommand = new Command(async (args) =>
                    {
                        // _programs is filled only when FollowupsAndInvoiceCheckAsync found both
                        // an invoice and a program.
                        await NavigationService.PushAsync(new _NewFollowupsPage(_programs));
                    }),
                    Title = "Upload Files".Translate(),
                });

            return commands;
        }
        /// <summary>
        /// Looks the registration up by the Ibda user ID, not by DataContext.CurrentUser.ID like
        /// the other calls.
        /// </summary>
        private async Task FindRegistrationAsync()
        {
            var result = await registrationClient.GetRegisterationAsync(Services.SharedStatuses.Ibda.IbdaUser.ID);
            // The check result is a first value; the Founded and NotFounded codes below overwrite
            // it, while other codes, UnAuthorize included, leave it as is.
            _hasRegistration = await SharedCommands.CheckApiResponse(result, "OPP00|RES00|RES-1|RES02", null, null, false, true, null, SetErrorMessage);
            // model is replaced on every load with whatever object came back.
            model = result.ResultObject;
            if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                _hasRegistration = true;
            }
            else if (result.ResultCode == GenericAPIResultEnum.NotFounded.ResultCode)
            {
                _hasRegistration = false;
            }
            else if (result.ResultCode == GenericAPIResultEnum.UnAuthorize.ResultCode)
            {
                _authorizeToRegister = false;
            }
        }

        /// <summary>
        /// Returns true only when the response passes CheckApiResponse and its MoreDetails equals
        /// the string "1"; other cases return false, and SetErrorMessage is passed in as the error
        /// callback.
        /// </summary>
        private async Task<bool> IsRegistrationOpenedAsync()
        {
            APIResult registrationIsOpenResponse = await new RenbeBex.Services.Sofraa.RegisterationClient().CheckUserAndSettingsAsync(DataContext.CurrentUser.ID);

            return (await SharedCommands.CheckApiResponse(registrationIsOpenResponse, "OPP00|RES00|RES-1|RES02", null, null, true, true, null, SetErrorMessage)
                    &&
                    registrationIsOpenResponse.MoreDetails == "1");
        }

        private async Task OpenRegistrationPageAsync()
        {
            try
            {
                // A stored error blocks the wizard: the user sees the message, and no page is
                // pushed.
                if (_alertMessageIsVisible)
                {
                    await UserDialogs.Instance.NewAlertAsync(AlertMessage);
                    return;
                }
                // The wizard works on the registration loaded by FindRegistrationAsync, so the
                // view model is set up with it before InitializeViewModelAsync runs.
                DataContext.RegistrationModel = model;
                await DataContext.InitializeViewModelAsync();
                var page = new ServicePage(new RegistrationWizardContainerView(DataContext));
                await NavigationService.PushAsync(page);
                // After the wizard is pushed, any open modal page is popped so it does not stay on
                // top.
                if (Application.Current.MainPage.Navigation.ModalStack.Any())
                {
                    await Application.Current.MainPage.Navigation.PopModalAsync();
                }
            }
            catch (Exception e)
            {
            }
        }
        private async Task OpenMyRequestsPageAsync()
        {
            var page = new RequestsIndex();
            await NavigationService.PushAsync(page);
        }
        private async Task OpenWishesPageAsync()
        {
            // This if fore check if the registration is close or not
            if (!(await IsRegistrationOpenedAsync())) return;
            
            // This local client comes from InternationalProgramsService and hides the Sofraa
            // registrationClient field of the same name.
            RenbeBex.Services.InternationalProgramsService.Client.RegisterationClient registrationClient = new RenbeBex.Services.InternationalProgramsService.Client.RegisterationClient();
            
            InternationalProgramsRegistration currentRegistration = (await registrationClient.GetRegisterationAsync(DataContext.CurrentUser.ID)).ResultObject;

            WishesViewModel vm = new WishesViewModel(currentRegistration);
            
            ServicePage page = new ServicePage(new WishesView(vm));
            
            // Initial data loads when the page appears, and only while vm.Scores is still null, so
            // coming back to the page after a successful load does not fetch it again.
            page.Appearing += async (sender, args) =>
            {
                if (vm.Scores == null)
                {
                    await vm.LoadInitials();
                }
            };

            await NavigationService.PushAsync(page);
        }

        private bool _wishesButton;
        private bool _programAndPaymentButton;
        private bool _followupsButton;

        /// <summary>
        /// Starts as an empty object until FindRegistrationAsync replaces it with the service
        /// result.
        /// </summary>
        private RegistrationDto model = new RegistrationDto();
        private RenbeBex.Services.Sofraa.RegisterationClient registrationClient = new RenbeBex.Services.Sofraa.RegisterationClient();

        private Invoice _invoice;
        private InternationalProgram _program;
        private List<InternationalProgram> _programs;

        /// <summary>
        /// Sends the invoice, follow-up permission and student program requests together, then
        /// derives the payment and follow-up command flags from their results.
        /// </summary>
        private async Task FollowupsAndInvoiceCheckAsync()
        {
            var paymentClient = new PaymentClient();
            var followUpFilesClient = new FollowUpFilesClient();
            var linkProgramStudentsClient = new LinkProgramStudentsClient();

            var invoiceTask = paymentClient.GetStudentPaymentInstructionsForSADADAsync(DataContext.CurrentUser.ID);
            var showFollowUpsTask = followUpFilesClient.CheckCanOpenGeneralFollowUpAsync(DataContext.CurrentUser.ID);

            var currentProgramTask = linkProgramStudentsClient.GetFollowupStudentProgramsAsync(DataContext.CurrentUser.ID);

            // Waiting on all three tasks here means the .Result reads below return finished values
            // without blocking.
            await Task.WhenAll(invoiceTask, showFollowUpsTask, currentProgramTask);

            // hasProgram is true only if the response passes the check and holds at least one
            // program, which keeps the [0] index below in range.
            var hasProgram = ((await SharedCommands.CheckApiResponse<InternationalProgram[]>(currentProgramTask.Result,
                                                                 "OPP00|RES00|RES-1|RES02",
                                                                 null,
                                                                 null,
                                                                 false,
                                                                 true,
                                                                 null,
                                                                 SetErrorMessage)
                                                             &&
                                                             currentProgramTask.Result.ResultObject != null &&
                                                             currentProgramTask.Result.ResultObject.Length > 0));

            var searchForInvoice = (await SharedCommands.CheckApiResponse<Invoice>(invoiceTask.Result,
                                                                  "OPP00|RES00|RES-1|RES02",
                                                                  null, null, false, true, null,
                                                                  this.SetErrorMessage))
                                && (invoiceTask.Result.ResultObject != null);

            var closed = false;
            // Payment details are offered only when both an invoice and a program exist; in that
            // case the wishes button is turned off.
            if (searchForInvoice && hasProgram)
            {
                _invoice = invoiceTask.Result.ResultObject;
                _program = currentProgramTask.Result.ResultObject[0];
                _programs = currentProgramTask.Result.ResultObject != null ? currentProgramTask.Result.ResultObject.ToList() : new List<InternationalProgram>();

                if (_program != null)
                {
                    var followupClient = new LinkProgramStudentsClient();

                    var programs = (await followupClient.GetFollowupStudentProgramsAsync(DataContext.CurrentUser.ID))?.ResultObject;
                }

                // Only an explicit true stops follow-ups; closed stays false when no invoice or
                // program was found.
                closed = _program.FollowUpTerminated == true;

                _registrationButton = false;
                _wishesButton = false;
                _programAndPaymentButton = true;
            }

            // The follow-up service answer wins when present; otherwise follow-ups depend on the
            // invoice pay status being SPS02 or SPS03, and are still cut off when closed.
            if (showFollowUpsTask.Result != null)
            {
                _followupsButton = showFollowUpsTask.Result.ResultObject && !closed;
            }
            else
            {
                if (_invoice != null && (_invoice.PayStatus == "SPS02" || _invoice.PayStatus == "SPS03"))
                {
                    _followupsButton = !closed;
                }
            }
        }

        /// <summary>
        /// Passed as the error callback to each CheckApiResponse call, so any failure reported
        /// there stores the message and raises the alert flag.
        /// </summary>
        private void SetErrorMessage(string message)
        {
            AlertMessage = message;
            _alertMessageIsVisible = true;
        }

        /// <summary>
        /// Each read builds a new command; it opens PaymentDetailsPage only when both _invoice and
        /// model are set, and alerts otherwise.
        /// </summary>
        public AsyncCommand OpenPaymentPage
        {
            get
            {
                return new AsyncCommand(
                    execute: async () =>
                    {
                        if (_invoice != null & model != null)
                        {
                            await NavigationService.PushAsync(new PaymentDetailsPage(_invoice, model));
                        }
                        else
                        {
                            await UserDialogs.Instance.NewAlertAsync("You can't open this because Invoice or Registration isn't exist");
                        }
                    }
                    );
            }
        }
    }
}
