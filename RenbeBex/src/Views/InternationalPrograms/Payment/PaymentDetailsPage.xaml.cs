/*
 * Drives a Xamarin.Forms page that shows one student's invoice and its payment request, and lets
 * the user pay, view a payment, cancel, refund, reissue or ask for an exemption. OnAppearing runs
 * InitialLoad, which fetches programs, payment settings, the fee configuration and the student's
 * payment requests in parallel. It fills the bindable properties only when the first three
 * responses pass their checks, then picks the request that matches the invoice. The cancel, refund
 * and reissue commands act on that request and call InitialLoad(true) afterwards, which also
 * reloads the invoice. The payment web views call InitializeDataAsync when they close, which
 * refreshes only the registration and the invoice.
 */
using RegisterationClient = RenbeBex.Services.Sofraa.RegisterationClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.InternationalProgramsService;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using RenbeBex.Services.PaymentGatewayService.Client;
using RenbeBex.Services.PaymentGatewayService.Contracts;
using RenbeBex.Services.Sofraa;
using RenbeBex.UserControls;
using RenbeBex.Views.WebViews.Payment;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentDetailsPage : ContentPage
    {
        /// <summary>
        /// One client instance, shared by every payment, refund, cancel and reissue call on this
        /// page.
        /// </summary>
        private readonly PaymentClient _paymentClient = new PaymentClient();

        private RegistrationDto _registration;

        private bool _hasRequests;

        private ComputedFields _computedFields;

        private ObservableCollection<InternationalProgram> _programsList =
            new ObservableCollection<InternationalProgram>();

        private PaymentsRequestDetails _currentProgramDetailDetails;

        private ExemptionFeeRequest _exemptionRequest;

        private ServiceFeesConfiguration _feesConfiguration;

        private Invoice _invoice;

        /// <summary>
        /// Becomes true only after a load whose checks all pass, so OnAppearing keeps retrying the
        /// load on later appearances until one succeeds.
        /// </summary>
        private bool _isCalledBefore;

        private bool _isTerminated;

        private PaymentSettings _paymentSettings;

        private InternationalProgram _program;

        private List<PaymentsRequestDetails> _requests;

        /// <summary>
        /// The registration and invoice are set before InitializeComponent, so both already hold
        /// values when the XAML is built.
        /// </summary>
        public PaymentDetailsPage(Invoice invoice, RegistrationDto registration)
        {
            CurrentRegistration = registration;
            Invoice = invoice;
            InitializeComponent();
        }

        public bool HasRequests
        {
            get { return _hasRequests; }
            set
            {
                if (value == _hasRequests) return;
                _hasRequests = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Besides raising its own change, the setter recomputes HasRequests, so an empty or null
        /// list hides whatever binds to HasRequests.
        /// </summary>
        public List<PaymentsRequestDetails> Requests
        {
            get { return _requests; }
            set
            {
                if (Equals(value, _requests)) return;
                _requests = value;
                OnPropertyChanged();
                HasRequests = value != null && value.Any();
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the same value is
        /// assigned again.
        /// </summary>
        public RegistrationDto CurrentRegistration
        {
            get { return _registration; }
            set
            {
                _registration = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The payment request tied to the current invoice, chosen in InitialLoad; the cancel,
        /// refund and reissue commands read its ID.
        /// </summary>
        public PaymentsRequestDetails CurrentProgramDetailDetails
        {
            get { return _currentProgramDetailDetails; }
            set
            {
                if (Equals(value, _currentProgramDetailDetails)) return;
                _currentProgramDetailDetails = value;
                OnPropertyChanged();
            }
        }

        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;

        public Invoice Invoice
        {
            get { return _invoice; }
            set
            {
                if (Equals(value, _invoice)) return;
                _invoice = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<InternationalProgram> ProgramsList
        {
            get { return _programsList; }
            set
            {
                if (Equals(value, _programsList)) return;
                _programsList = value;
                OnPropertyChanged();
            }
        }

        public InternationalProgram Program
        {
            get { return _program; }
            set
            {
                if (Equals(value, _program)) return;
                _program = value;
                OnPropertyChanged();
            }
        }

        public PaymentSettings PaymentSettings
        {
            get { return _paymentSettings; }
            set
            {
                if (Equals(value, _paymentSettings)) return;
                _paymentSettings = value;
                OnPropertyChanged();
            }
        }

        public ServiceFeesConfiguration FeesConfiguration
        {
            get { return _feesConfiguration; }
            set
            {
                if (Equals(value, _feesConfiguration)) return;
                _feesConfiguration = value;
                OnPropertyChanged();
            }
        }

        public ComputedFields ComputedFields
        {
            get { return _computedFields; }
            set
            {
                if (Equals(value, _computedFields)) return;
                _computedFields = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read of this property builds a new command; the same holds for the other command
        /// properties below.
        /// </summary>
        public IAsyncCommand OpenRefundCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var response = new LookupsClient();

                        // The reasons are fetched first; nothing is shown if this response fails
                        // its check.
                        var lookupResponse = await response.GetRefundReasonsAsync(-1);

                        if (await SharedCommands.CheckApiResponse(lookupResponse))
                        {
                            // The percentage becomes a fraction, for example 10 becomes 0.1.
                            var deductedFees = FeesConfiguration.RefundChargesPercent / 100.0f;

                            var cost = 0.0d;
                            var refundAmount = 0.0d;

                            // With ParticipationCost "1000" and a fraction of 0.1, the fee is 100
                            // and refundAmount is 900. If the text does not parse, TryParse leaves
                            // cost at 0 and refundAmount stays 0.
                            if (double.TryParse(Invoice.ParticipationCost, out cost)) refundAmount = cost - (cost * deductedFees);

                            // The loading popup is hidden before the picker opens and shown again
                            // only once a reason has been picked.
                            await LoadingPopup.Hide();

                            // The popup lists the reasons by their Name property, and its message
                            // is formatted with the fee and the refund amount as arguments.
                            var selectedItem = await SharedCommands.ShowSelectItemPopup<LookupValue>(
                                TranslateExtension.Translate("Reason for retrieval"), TranslateExtension.Translate("Cancellation"),
                                lookupResponse.ResultObject, "Name", null,
                                string.Format(TranslateExtension.Translate("Refund Fee {0} and refund {{}}"), cost * deductedFees, refundAmount));


                            // A null selection means the user closed the picker, so no refund
                            // request is sent.
                            if (selectedItem != null)
                            {
                                // The refund is recorded against the current payment request, with
                                // the computed refund amount and the chosen reason's name and id.
                                var refundRequest = new RefundRequest()
                                {
                                    RefundScienarioID = 1,
                                    RefundedAmount = refundAmount,
                                    RefundStatusID = 1,
                                    CreatedBy = CurrentUser.ID,
                                    Reason = selectedItem.Name,
                                    ReasonId = selectedItem.Id,
                                    PaymentID = CurrentProgramDetailDetails.ID
                                };

                                await LoadingPopup.Show(string.Empty);

                                if (await SharedCommands.CheckApiResponse(
                                    await _paymentClient.RefundPaymentRequestAsync(refundRequest)))
                                {
                                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("request sent"));
                                    // Passing true also reloads the invoice, so the page shows the
                                    // state after the refund request.
                                    await InitialLoad(true);
                                }
                            }
                        }

                        return 0;
                    });
                });
            }
        }


        public bool IsTerminated
        {
            get { return _isTerminated; }
            set
            {
                if (value == _isTerminated) return;
                _isTerminated = value;
                OnPropertyChanged();
            }
        }


        public IAsyncCommand ReissueCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The validator passed to the popup shows an alert and returns false for empty
                    // input, so the popup only confirms with a filled reason.
                    var (reason, confirmed) = await SharedCommands.ShowInputPopup(TranslateExtension.Translate("Request to reissue an invoice"),
                        TranslateExtension.Translate("The reason for re-issuing the invoice"),
                        TranslateExtension.Translate("Send the request"), (input) =>
                        {
                            if (!Validator.IsFilled(input))
                            {
                                UserDialogs.Instance.NewAlertAsync(
                                    TranslateExtension.Translate("The reason for re-issuing the invoice must be written."));
                                return false;
                            }

                            return true;
                        });

                    // A dismissed popup sends nothing.
                    if (!confirmed) return;

                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        // The bill amount and payment ID are taken from the current payment
                        // request, not from the invoice.
                        var request = new BillsReissueRequests()
                        {
                            CreatedBy = CurrentUser.ID,
                            BillAmount = CurrentProgramDetailDetails.BillAmount,
                            BillsReissueRequestStatusID = 1,
                            PaymentID = CurrentProgramDetailDetails.ID,
                            Reason = reason
                        };

                        if (await SharedCommands.CheckApiResponse(await _paymentClient.ReissuePaymentRequestAsync(request)))
                        {
                            await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("request sent"));
                            await InitialLoad(true);
                        }
                        return 0;
                    });
                });
            }
        }


        public IAsyncCommand CancelInvoiceCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // Cancellation needs an explicit yes; answering no leaves the invoice
                    // untouched.
                    if (!await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Do you want to cancel?"), null, TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")))
                        return;

                    await ServiceCaller.CallServiceFunction(
                        async () =>
                        {
                            // Only the payment request's ID and the acting user's ID are sent.
                            var request = new CancelRequest()
                            {
                                UpdatedBy = new UserBase() { UserId = CurrentUser.ID },
                                PaymentRequest = new Services.InternationalProgramsService.Contracts.Payment() { ID = CurrentProgramDetailDetails.ID }
                            };

                            if (await SharedCommands.CheckApiResponse(
                                await _paymentClient.CancelPaymentRequestAsync(request)))
                            {
                                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("The bill has been canceled"));
                                await InitialLoad(true);
                            }

                            return 0;
                        });
                });
            }
        }

        public IAsyncCommand OpenRequestsViewCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The requests list shown there is the one loaded by InitialLoad, together
                    // with the registration ID.
                    await SharedStatuses.NavigationService.PushAsync(new PaymentRequests.PaymentRequestsView(Requests, _registration.RegistrationId));
                });
            }
        }

        public IAsyncCommand OpenExemptionCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    var exemptionPopup = new ExemptionPopup(_registration);

                    await SharedStatuses.NavigationService.PushAsync(exemptionPopup);

                    // Done is subscribed after the push completes, so a reload runs when the
                    // exemption popup reports it is finished.
                    exemptionPopup.Done += InitialLoad;
                });
            }
        }

        protected override async void OnAppearing()
        {
            // Once a load has succeeded, returning to this page does not fetch the data again.
            if (_isCalledBefore) return;


            await ServiceCaller.CallServiceFunction(async () =>
            {
                await InitialLoad(false);
                return 0;
            });
        }

        /// <summary>
        /// loadInvoice is false for the first load, since the invoice already came through the
        /// constructor, and true after actions that change it.
        /// </summary>
        private async Task InitialLoad(bool loadInvoice)
        {
            var programsClient = new Services.InternationalProgramsService.Client.LinkProgramStudentsClient();
            var configurationClient = new Services.PaymentGatewayService.Client.ConfigurationClient();

            // These four requests and the optional invoice reload all start before the single
            // await, so they run at the same time.
            var programTask =
                programsClient.GetFollowupStudentProgramsAsync(CurrentUser.ID);
            var paymentSettingsTask = _paymentClient.GetPaymentSettingsAsync();
            var feesConfigurationTask =
                configurationClient.GetServiceLastFeesConfigurationAsync(2);

            var requestsTask = new PaymentsRequestsClient().GetPaymentsRequestsAsync(CurrentUser.ID, -1L);
            // The invoice reload finishes inside this await, so the code below builds
            // ComputedFields and matches the request against the updated Invoice.
            await Task.WhenAll(programTask, paymentSettingsTask, feesConfigurationTask, requestsTask, LoadInvoice(loadInvoice));

            // The checks stop at the first failure, and the requests response is never checked
            // here; if requestsTask has no result object, Requests becomes null.
            var check = await SharedCommands.CheckApiResponse(programTask.Result);

            if (check) check = await SharedCommands.CheckApiResponse(paymentSettingsTask.Result);

            if (check)
                check = await SharedCommands.CheckApiResponse(feesConfigurationTask.Result);

            if (check)
            {
                // This flag is set only on this branch, so a failed check leaves every bound
                // property unchanged and lets the next appearance retry.
                _isCalledBefore = true;
                var programsResult = programTask.Result?.ResultObject;
                ProgramsList = new ObservableCollection<InternationalProgram>(programsResult);
                FeesConfiguration = feesConfigurationTask.Result.ResultObject;
                PaymentSettings =
                    new PaymentSettings(paymentSettingsTask.Result.ResultObject.Select(p => (PaymentSettingsItem)p).ToList());
                // CanRefund is forced to false after construction, whatever ComputedFields works
                // out from the invoice and settings.
                ComputedFields = new ComputedFields(Invoice, PaymentSettings) { CanRefund = false };
                // The bill's payment request (cancel, refund and reissue act on it) and the student's requests.
                Requests = requestsTask.Result?.ResultObject?.Select(r => JObject.FromObject(r, Newtonsoft.Json.JsonSerializer.CreateDefault(new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore })).ToObject<PaymentsRequestDetails>()).ToList();
                // The first request whose ID equals the invoice's PaymentId; if none matches, or
                // Requests is null, this becomes null.
                CurrentProgramDetailDetails = Requests?.FirstOrDefault(r => r.ID == Invoice.PaymentId);


            }
        }

        /// <summary>
        /// When loadInvoice is false the returned task is already complete, so Task.WhenAll in
        /// InitialLoad does not wait on it.
        /// </summary>
        private async Task LoadInvoice(bool loadInvoice)
        {
            if (loadInvoice)
            {
                var client = new PaymentClient();

                var invoiceResponse =
                    await client.GetStudentPaymentInstructionsForSADADAsync(CurrentUser.ID);

                if (await SharedCommands.CheckApiResponse(invoiceResponse))
                {
                    Invoice = invoiceResponse.ResultObject;
                }
            }
        }

        /// <summary>
        /// The command parameter is appended to a fixed base address and opened through the shared
        /// URI command.
        /// </summary>
        public ICommand OpenUrlCommand
        {
            get
            {
                return new Command((parameter) => { SharedCommands.OpenUriCommand.Execute($"https://services.example{parameter}"); });
            }
        }

        /// <summary>
        /// Refreshes the registration and then the invoice in sequence, without error messages. Any
        /// exception is swallowed, so a failed refresh keeps the previous values.
        /// </summary>
        public async Task InitializeDataAsync()
        {
            try
            {
                var registrationResponse = await new RegisterationClient().GetRegisterationAsync(CurrentUser.ID);

                // The invoice is fetched only when the registration response passes its check.
                if (await SharedCommands.CheckApiResponse(registrationResponse, showErrorMessage: false))
                {
                    CurrentRegistration = registrationResponse.ResultObject;
                    var invoiceTask = _paymentClient.GetStudentPaymentInstructionsForSADADAsync(CurrentUser.ID);


                    if (await SharedCommands.CheckApiResponse(await invoiceTask, showErrorMessage: false))
                    {
                        // A null invoice from a successful response does not replace the one
                        // already shown.
                        if (invoiceTask.Result.ResultObject != null)
                            Invoice = invoiceTask.Result.ResultObject;
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Starts a new payment for the invoice and opens the payment page modally; the true
        /// argument is handed to CallServiceFunction with this call only.
        /// </summary>
        public ICommand StartPaymentCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        // The amount is read with Double.Parse, so ParticipationCost must hold
                        // numeric text here; unlike the refund path, there is no TryParse
                        // fallback.
                        var paymentOperationDTO = new PaymentOperationDTO
                        {
                            ReferenceId = Invoice.PaymentId,
                            UserId = SharedStatuses.Ibda.IbdaUser.ID,
                            Amount = Double.Parse(Invoice.ParticipationCost)
                        };

                        var response = await _paymentClient.GeneratePaymentAsync(paymentOperationDTO);

                        // Only a Succeeded result code opens the web view; any other code shows a
                        // fixed error alert.
                        if (response.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                        {
                            var paymentIntentResult = response.ResultObject;
                            await LoadingPopup.Show(string.Empty);
                            var hybridWebViewPage =
                                new HybridWebViewPage(paymentIntentResult, ServicesVariables.Bebras);
                            // When the modal payment page disappears, the handler refreshes the
                            // registration and the invoice, so the page reflects the payment's
                            // outcome.
                            hybridWebViewPage.Disappearing += PaymentPage_Disappearing;

                            await SharedStatuses.NavigationService.PushModalAsync(hybridWebViewPage);

                            await LoadingPopup.Hide();
                        }
                        else
                            Acr.UserDialogs.UserDialogs.Instance.Alert(
                                "تعذر إصدار الفاتورة",
                                "خطأ");

                        return 0;
                    }, true);
                });
            }
        }

        /// <summary>
        /// Reopens an existing payment session rather than generating a new one; the session is
        /// looked up by the invoice's EvvalixPaymentMapId.
        /// </summary>
        public ICommand ViewPaymentCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        var invoiceDataModel = new InvoiceDataModel()
                        {
                            ServicesID = 4,
                            UserId = SharedStatuses.Ibda.IbdaUser.ID,
                            SystemUniqueID = Invoice.EvvalixPaymentMapId
                        };

                        var response = await _paymentClient.GetPaymentSessionAsync(invoiceDataModel);

                        // This lookup checks for the Founded result code, not the Succeeded code
                        // that StartPaymentCommand checks.
                        if (response.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                        {
                            var paymentIntentResult = response.ResultObject;
                            await LoadingPopup.Show(string.Empty);
                            var hybridWebViewPage =
                                new HybridWebViewPage(paymentIntentResult, ServicesVariables.Bebras);
                            hybridWebViewPage.Disappearing += PaymentPage_Disappearing;

                            await SharedStatuses.NavigationService.PushModalAsync(hybridWebViewPage);

                            await LoadingPopup.Hide();
                        }
                        else
                            Acr.UserDialogs.UserDialogs.Instance.Alert(
                                "تعذر إصدار الفاتورة",
                                "خطأ");

                        return 0;
                    });
                    return;
                });
            }
        }

        public Command GoBackCommand
        {
            get { return new Command(async () => { await SharedStatuses.NavigationService.PopAsync(); }); }
        }


        /// <summary>
        /// Runs on the main thread because it shows popups and changes bound properties once the
        /// web view closes.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>

            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");
                await InitializeDataAsync();

                // The half-second pause keeps the reload popup on screen briefly after
                // InitializeDataAsync returns, before it is hidden.
                await Task.Delay(500);

                await LoadingPopup.Hide();
            });
        }
    }
}
