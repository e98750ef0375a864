/*
 * Builds the list of commands for the international programs landing page from the current user's
 * registration, invoice, follow-up and program responses, and provides commands that push the
 * registration, wishes and follow-up pages. LoadCommands runs RegistrationCheck and then
 * FollowupsAndInvoiceCheck inside one service call. Both checks write the shared button flags,
 * which LoadCommands reads to decide which commands to list. Any failed response routed to
 * SetErrorMessage stores an alert text and clears the flags, so the page then offers only the
 * registration command, and that command shows the alert instead of navigating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.InternationalPrograms.Followups.NewDesign;
using RenbeBex.Views.InternationalPrograms.RegistrationViews;
using RenbeBex.Views.InternationalPrograms.WishesViews;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace RenbeBex.Views.InternationalPrograms
{
    public class InternationalProgramsServiceLandingPage : ServiceLandingPageBase
    {
        bool _alertMessageIsVisible;
        bool _followupsButton;
        Invoice _invoice;
        InternationalProgram _program;
        List<InternationalProgram> _programs;
        bool _programAndPaymentButton;
        InternationalProgramsRegistration _registration;
        bool _registrationButton;
        bool _wishesButton;

        /// <summary>
        /// A new command is built on each read of the property. If an error was recorded, it only
        /// shows AlertMessage. Otherwise it loads the earlier registration when the view model has
        /// none, and tries again on each Appearing while it is still null.
        /// </summary>
        public AsyncCommand OpenRegistrationPage => new AsyncCommand(async () =>
        {
            if (_alertMessageIsVisible)
            {
                await UserDialogs.Instance.NewAlertAsync(AlertMessage);
                return;
            }

            InternationalProgramsRegistrationVm vm = new InternationalProgramsRegistrationVm();

            if (vm.Registration == null) await vm.LoadOldRegistration();

            ServicePage page = new ServicePage(new InternationalProgramsRegistrationView(vm), ServiceType.NoService);

            page.Appearing += async (sender, args) =>
            {
                if (vm.Registration == null) await vm.LoadOldRegistration();
            };

            await NavigationService.PushAsync(page);
        });

        public AsyncCommand OpenPaymentPage => new AsyncCommand(async () =>
        {
        });

        /// <summary>
        /// Nothing is pushed until FollowupsAndInvoiceCheck has stored a non-empty program list.
        /// The push is not awaited because this is a plain synchronous Command.
        /// </summary>
        public Command OpenFollowupsPage => new Command(() =>
        {
            if (_programs == null || _programs.Count == 0) return;
            NavigationService.PushAsync(new _NewFollowupsPage(_programs));
        });

        public AsyncCommand OpenWishesPage => new AsyncCommand(async () =>
        {
            // The server is asked on every tap, and the wishes page opens only when it reports
            // registration as open.
            if (!await IsRegistrationOpened()) return;


            WishesViewModel vm = new WishesViewModel(_registration);

            ServicePage page = new ServicePage(new WishesView(vm), ServiceType.NoService);

            page.Appearing += async (sender, args) =>
            {
                // Scores are loaded on the first appearance, and loading is retried on later
                // appearances while they are still null.
                if (vm.Scores == null) await vm.LoadInitials();
            };

            await NavigationService.PushAsync(page);
        });

        User CurrentUser => SharedStatuses.Ibda.IbdaUser;

        public override string ServiceName => "International Programs".Translate();
        public override ImageSource InfoGraphicImage => null;
        public override string HtmlIntroduction => null;
        public override bool IsFirstLoad => true;

        public override Func<Task<List<CommandData>>> LoadCommandsFunction =>
            new Func<Task<List<CommandData>>>(LoadCommands);

        public override string AlertMessage { get; set; }

        async Task<List<CommandData>> LoadCommands()
        {
            List<CommandData> commands = new List<CommandData>();


            // The order matters. FollowupsAndInvoiceCheck runs second, so when both an invoice and
            // a program exist, it overrides the registration and wishes flags that
            // RegistrationCheck set.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await RegistrationCheck();
                await FollowupsAndInvoiceCheck();

                return 0;
            });

            // After any error, the other flags are ignored and only the registration command is
            // listed. Tapping it shows the stored alert.
            if (_alertMessageIsVisible)
            {
                commands.Add(new CommandData(OpenRegistrationPage, "Registration".Translate(), null));
                return commands;
            }


            // When the registration check fails, RegistrationCheck leaves _registrationButton
            // unchanged, so it keeps its earlier value, which starts as false.
            if (!_hasRegistration)
            {
                if (_registrationButton) commands.Add(new CommandData(OpenRegistrationPage, "Registration".Translate(), null));
            }

            else
            {
                // With a registration, the same registration command is listed under a fixed,
                // untranslated label.
                commands.Add(new CommandData(OpenRegistrationPage, "تعديل التسجيل", null));
            }

            if (_wishesButton) commands.Add(new CommandData(OpenWishesPage, "Student desires and questionnaire".Translate(), null));

            if (_programAndPaymentButton) commands.Add(new CommandData(OpenPaymentPage, "استعراض القيمة المالية و تعليمات الدفع", null));

            if (_followupsButton) commands.Add(new CommandData(OpenFollowupsPage, "Upload Files".Translate(), null));

            return commands;
        }

        bool _hasRegistration;

        async Task FollowupsAndInvoiceCheck()
        {
            PaymentClient paymentClient = new PaymentClient();
            FollowUpFilesClient followUpFilesClient = new FollowUpFilesClient();
            LinkProgramStudentsClient linkProgramStudentsClient = new LinkProgramStudentsClient();

            // The three requests start together and are awaited with WhenAll, so the later reads
            // of .Result do not block.
            Task<ApiResultG<Invoice>> invoiceTask =
                paymentClient.GetStudentPaymentInstructionsForSADADAsync(CurrentUser.ID);
            Task<ApiResultG<bool>> showFollowUpsTask =
                followUpFilesClient.CheckCanOpenGeneralFollowUpAsync(CurrentUser.ID);
            Task<ApiResultG<InternationalProgram[]>> currentProgramTask = linkProgramStudentsClient
                .GetFollowupStudentProgramsAsync(CurrentUser.ID);

            await Task.WhenAll(invoiceTask, showFollowUpsTask, currentProgramTask);

            // A program counts only when the response passes the check and holds a non-empty
            // array. Failures reach SetErrorMessage without a dialog because showErrorMessage is
            // false.
            bool hasProgram =
                await SharedCommands.CheckApiResponse(currentProgramTask.Result, showErrorMessage: false,
                    showSuccessMessage: true, errorMessageAction: SetErrorMessage) &&
                currentProgramTask.Result.ResultObject != null &&
                currentProgramTask.Result.ResultObject.Length > 0;
            
            bool hasInvoice =
                await SharedCommands.CheckApiResponse(invoiceTask.Result, showErrorMessage: false,
                    showSuccessMessage: true, errorMessageAction: SetErrorMessage) &&
                invoiceTask.Result.ResultObject != null;
            bool followupTerminated = false;
            // For example, when an invoice and at least one program are returned, registration and
            // wishes are hidden and only the payment command is enabled, whatever
            // RegistrationCheck decided.
            if (hasInvoice && hasProgram)
            {
                _invoice = invoiceTask.Result.ResultObject;
                // The first program is taken as the current one, and the full list is kept for the
                // follow-ups page.
                _program = currentProgramTask.Result.ResultObject[0];
                _programs = currentProgramTask.Result.ResultObject != null
                    ? currentProgramTask.Result.ResultObject.ToList()
                    : new List<InternationalProgram>();

                if (_program != null)
                {
                    LinkProgramStudentsClient av = new LinkProgramStudentsClient();

                    InternationalProgram[] av2 = (await av.GetFollowupStudentProgramsAsync(CurrentUser.ID))?.ResultObject;
                }


                followupTerminated = _program.FollowUpTerminated == true;

                _registrationButton = false;
                _wishesButton = false;
                _programAndPaymentButton = true;
            }

            // When a follow-up response exists, its flag decides, but a terminated follow-up on
            // the current program still hides the button. Only without that response does the
            // invoice pay status fall back to one of two accepted codes. _invoice is not cleared
            // between loads, so it can still hold an earlier value.
            if (showFollowUpsTask.Result != null)
            {
                _followupsButton = showFollowUpsTask.Result.ResultObject && !followupTerminated;
            }

            else if (_invoice != null && (_invoice.PayStatus == "SPS02" || _invoice.PayStatus == "SPS03"))
            {
                _followupsButton = !followupTerminated;
            }
        }

        async Task RegistrationCheck()
        {
            RegisterationClient registrationApiClient = new RegisterationClient();

            ApiResultG<InternationalProgramsRegistration> registrationResponse =
                await registrationApiClient.GetRegisterationAsync(CurrentUser.ID);

            // The response check alone decides _hasRegistration. A passing response with a null
            // result still counts as registered, but it enables the registration button.
            _hasRegistration = await SharedCommands.CheckApiResponse(registrationResponse, showErrorMessage: false,
                showSuccessMessage: true, errorMessageAction: SetErrorMessage);

            if (_hasRegistration)
            {
                _registration = registrationResponse.ResultObject;
                _registrationButton = _registration == null;
                // Wishes need a saved registration, which here means one with a non-zero ID.
                _wishesButton = _registration != null && _registration.ID != 0;
            }
        }

        async Task<bool> IsRegistrationOpened()
        {
            RegisterationClient client = new RegisterationClient();

            ApiResult registrationIsOpenResponse =
                await client.CheckUserAndSettingsAsync(CurrentUser.ID);
            bool responseCheck =
                await SharedCommands.CheckApiResponse<JToken>(registrationIsOpenResponse, showErrorMessage: true,
                    showSuccessMessage: true, errorMessageAction: SetErrorMessage);
            // Unlike the load checks, errors here are shown to the user, and the response must
            // also carry "1" in MoreDetails to count as open.
            return responseCheck && registrationIsOpenResponse.MoreDetails == "1";
        }


        /// <summary>
        /// Passed as the error callback to every response check. Later code in
        /// FollowupsAndInvoiceCheck may set flags again, but LoadCommands stops at the alert branch
        /// once this has run.
        /// </summary>
        void SetErrorMessage(string message)
        {
            AlertMessage = message;
            _alertMessageIsVisible = true;
            _wishesButton = false;
            _followupsButton = false;
            _registrationButton = false;
            _programAndPaymentButton = false;
        }
    }
}
