/*
 * Shows one registration's payment details. It loads a payment-instructions link for the current
 * period and opens a web-view popup, either to generate a new bill or to reopen an existing bill
 * session. When that popup closes, the page reloads the registration and payment info. Each
 * network call goes through ServiceCaller.CallServiceFunction with an int dummy result. The
 * setters of Registration, PaymentDetails and PaymentInstructionsFileUrl raise OnPropertyChanged
 * so bound views refresh, and InitialLoad must fill _periodId before GetInstructionsLink reads it.
 */
using System;
using System.Linq;
using System.Windows.Input;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.Views.WebViews.Payment;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Payments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPaymentDetails : ContentPage
    {
        public ViewPaymentDetails(PaymentDetails paymentDetails, Registeration registration)
        {
            try
            {
                // Both bindable properties are assigned before InitializeComponent, so the XAML
                // bindings already find data when they are first built.
                PaymentDetails = paymentDetails;
                Registration = registration;
                // The trim runs only when both the registration and its status exist; the status
                // Name itself is not null-checked.
                if (registration != null && registration.RegisterationStatus != null)
                {
                    registration.RegisterationStatus.Name = registration.RegisterationStatus.Name.Trim();
                }
                bool hasInvoice = registration.HasInvoice;

                // Any exception from the steps above or from building the XAML is written to the
                // console and then rethrown with its stack intact, so the page is never
                // constructed half-initialized.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        private string _paymentInstructionsFileUrl;
        /// <summary>
        /// One client instance serves both payment commands and the reload in InitializeDataAsync.
        /// </summary>
        private readonly PaymentsClient _paymentClient = new PaymentsClient();
        private RefundCancelRequest _refundCancelRequest;


        public bool CanRefund { get; set; }
        public bool CanCancel { get; set; }

        private Registeration _registration;

        public Registeration Registration
        {
            get { return _registration; }
            set
            {
                _registration = value;
                OnPropertyChanged(nameof(Registration));
            }
        }
        (bool, int) _periodId;

        /// <summary>
        /// Starts as an empty instance so bindings read an object rather than null until the
        /// constructor assigns the real one.
        /// </summary>
        private PaymentDetails _paymentDetails = new PaymentDetails();

        public PaymentDetails PaymentDetails
        {
            get { return _paymentDetails; }
            set
            {
                _paymentDetails = value;
                OnPropertyChanged(nameof(PaymentDetails));
            }
        }
        public string PaymentInstructionsFileUrl
        {
            get { return _paymentInstructionsFileUrl; }
            set
            {
                // Equal values return early, so assigning the same URL raises no change
                // notification.
                if (value == _paymentInstructionsFileUrl)
                    return;
                _paymentInstructionsFileUrl = value;
                OnPropertyChanged("PaymentInstructionsFileUrl");
            }
        }
        /// <summary>
        /// As an async void override, base.OnAppearing runs only after InitialLoad has finished
        /// awaiting its service calls.
        /// </summary>
        protected override async void OnAppearing()
        {
            await InitialLoad();
            base.OnAppearing();
        }
        async System.Threading.Tasks.Task InitialLoad()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                // The registration's period id is resolved to the current one; when no period is
                // found (Item1 false), the instructions link stays unset.
                _periodId = await TamyouzHelper.GetCurrentPeriodId(Registration.SystemPeriodIdAsInt);
                if (_periodId.Item1)
                {
                    await GetInstructionsLink();
                }
                return 0;
            }, true);
        }
        async System.Threading.Tasks.Task GetInstructionsLink()
        {
            var client = new SettingsAndTermsAndConditionsClient();
            var linksResponse = await client.GetCurrentTermAndConditionSettingsAsync(-1, null, _periodId.Item2);
            // The URL is only updated when the response carries one of the listed accepted codes;
            // otherwise the previous value is kept.
            if (await SharedCommands.CheckApiResponse(linksResponse, "OPP00|RES00|RES-1|RES02"))
            {
                // Takes the Value of the first setting whose ID is 4; a null result list or no
                // match sets the URL to null.
                PaymentInstructionsFileUrl = linksResponse.ResultObject?.FirstOrDefault(x => x.ID == 4)?.Value;
            }
        }

        /// <summary>
        /// The getter builds a new AsyncCommand on every read.
        /// </summary>
        public ICommand StartPaymentCommand
        {
            get
            {
                return new Helpers.AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        // A new bill is requested for this registration's ID.
                        InvoiceDataModel requestModel = new InvoiceDataModel()
                        {
                            ServicesID = 5,
                            UserId = SharedStatuses.Ibda.IbdaUser.ID,
                            SystemUniqueID = Registration.ID
                        };
                        var generatePaymentResult = await _paymentClient.GeneratePaymentAsync(requestModel);
                        if (generatePaymentResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                        {
                            var responseModel = generatePaymentResult.ResultObject;

                            // The loading popup covers building the web-view popup. The
                            // Disappearing handler is attached before the push, so closing the
                            // payment popup always triggers a reload.
                            await LoadingPopup.Show("");
                            HybridWebViewPopup hybridWebViewPopup = new HybridWebViewPopup(responseModel, ServicesVariables.Tamayoz);
                            (hybridWebViewPopup as HybridWebViewPopup).Disappearing += PaymentPage_Disappearing;
                            await LoadingPopup.Hide();
                            await PopupNavigation.Instance.PushAsync(hybridWebViewPopup);
                        }
                        else
                        {
                            // Any result code other than success shows an alert and opens no
                            // popup.
                            Acr.UserDialogs.UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                        }

                        return 0;
                    });

                });
            }
        }
        /// <summary>
        /// Follows the same flow as StartPaymentCommand, but fetches the data of the existing bill
        /// session identified by PaymentDetails.BillsSessionID instead of generating a new bill.
        /// </summary>
        public ICommand ViewPaymentCommand
        {
            get
            {
                return new Helpers.AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        InvoiceDataModel requestModel = new InvoiceDataModel()
                        {
                            ServicesID = 5,
                            UserId = SharedStatuses.Ibda.IbdaUser.ID,
                            SystemUniqueID = PaymentDetails.BillsSessionID
                        };
                        var generatePaymentResult = await _paymentClient.GetSessionDataAsync(requestModel);
                        if (generatePaymentResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                        {
                            var responseModel = generatePaymentResult.ResultObject;

                            await LoadingPopup.Show("");
                            HybridWebViewPopup hybridWebViewPopup = new HybridWebViewPopup(responseModel, ServicesVariables.Tamayoz);
                            (hybridWebViewPopup as HybridWebViewPopup).Disappearing += PaymentPage_Disappearing;
                            await LoadingPopup.Hide();
                            await PopupNavigation.Instance.PushAsync(hybridWebViewPopup);
                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                        }

                        return 0;
                    });

                });
            }
        }


        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            // Marshalled to the main thread because the popup and the bound properties are UI
            // state.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");
                await InitializeDataAsync();
                // Keeps the loading popup up for another half second after the reload returns
                // before hiding it.
                await System.Threading.Tasks.Task.Delay(500);
                await LoadingPopup.Hide();
            });
        }
        async System.Threading.Tasks.Task InitializeDataAsync()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                RegisterationClient client = new RegisterationClient();
                var registrationResponse = await client.GetStudentRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID);

                // If the registration response is rejected, the method returns before the payment
                // request, so neither property changes.
                if (!await SharedCommands.CheckApiResponse(registrationResponse, "OPP00|RES00|RES-1|RES02"))
                    return 0;

                Registration = registrationResponse.ResultObject;
                // The pay step may have issued the bill, so its session is read again too.
                var paymentResponse = await _paymentClient.GetStudentPaymentsInFoAsync(-1, SharedStatuses.Ibda.IbdaUser.ID);
                // PaymentDetails is replaced only when its own response passes; a rejected payment
                // response keeps the old details alongside the freshly loaded Registration.
                if (await SharedCommands.CheckApiResponse(paymentResponse, "OPP00|RES00|RES-1|RES02"))
                    PaymentDetails = paymentResponse.ResultObject;

                return 0;
            });
        }

    }
}
