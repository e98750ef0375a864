/*
 * Backs the payment requests screens: it loads the current user's requests into a bindable list,
 * or one request by Id into RequestModel, and exposes commands for navigation, payment and
 * refunds. Loading runs inside ServiceCaller and writes properties that raise change notifications
 * through SetProperty. LoadRequestsByIdAsync must finish before the refund command runs, because
 * it also fetches the fee configuration that GetRefundsAsync reads. A refund passes three checks
 * in order (an earlier refund, the deadline, then the minimum amount), and only when all pass does
 * it open RefundPopup with the computed amount.
 */
using RegisterationClient = RenbeBex.Services.Sofraa.RegisterationClient;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.PaymentGatewayService.Client;
using RenbeBex.Services.PaymentGatewayService.Contracts;
using RenbeBex.Services.Sofraa;
using static RenbeBex.Services.SharedStatuses;
using static RenbeBex.Services.SharedStatuses.Ibda;
using RenbeBex.Views.InternationalPrograms.MyRequests;
using RenbeBex.Views.InternationalPrograms.Payment;
using System;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.MyRequests
{
    public class MyRequestsViewModel : NotifyPropertyChange
    {
        private PaymentRequestDto _requestModel = new PaymentRequestDto();
        private ObservableCollection<PaymentRequestDto> _requestsList = new ObservableCollection<PaymentRequestDto>();

        /// <summary>
        /// Must be set before LoadRequestsByIdAsync, which passes it as the request to fetch.
        /// </summary>
        public long Id { get; set; }
        public PaymentRequestDto RequestModel
        {
            get => _requestModel;
            set => SetProperty(ref _requestModel, value, nameof(RequestModel));
        }
        public ObservableCollection<PaymentRequestDto> RequestsList
        {
            get => _requestsList;
            set => SetProperty(ref _requestsList, value, nameof(RequestsList));
        }
        /// <summary>
        /// True only when the reject reason is neither null nor empty. It is computed from the
        /// current RequestModel each time it is read.
        /// </summary>
        public bool IsRefundRejected => (RequestModel.RefundRejectReason != null && RequestModel.RefundRejectReason != "");
        private bool _showEmptyMessage;
        public bool ShowEmptyMessage { get => _showEmptyMessage; set => SetProperty(ref _showEmptyMessage, value, nameof(ShowEmptyMessage)); }

        public PaymentsRequestsClient ServiceClient { get; set; } = new PaymentsRequestsClient();

        /// <summary>
        /// Filled only by LoadRequestsByIdAsync and read by GetRefundsAsync, so it stays null until
        /// that load has run.
        /// </summary>
        private ServiceFeesConfiguration FeesConfiguration { get; set; }

        #region Data Loadig
        public async Task LoadRequestsAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The -1L second argument is what separates this list call from the single-request
                // call, which passes Id instead.
                var response = await ServiceClient.GetPaymentsRequestsAsync(IbdaUser.ID, -1L);
                if (response.ResultCode == "RES00")
                {
                    // The whole collection is replaced rather than refilled, so the RequestsList
                    // setter raises a change notification for the binding.
                    RequestsList = new ObservableCollection<PaymentRequestDto>(response.ResultObject);
                }
                // Set whatever the result code is, so the empty message follows the count of
                // whatever came back.
                ShowEmptyMessage = response.ResultObject.Count() == 0;

                // The 0 returned here is not used by this method.
                return 0;
            });
        }

        public async Task LoadRequestsByIdAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = await ServiceClient.GetPaymentsRequestsAsync(IbdaUser.ID, Id);
                if (result.ResultCode == "RES00")
                {
                    // Takes the first match, or the default value if none came back.
                    RequestModel = result.ResultObject.FirstOrDefault();
                }

                //اجلب الاعدادات الخاص بالخدمة
                //يجب ان يكون نوع الخدمة 2 استرجاع المصروفات
                ConfigurationClient conf = new ConfigurationClient();
                var confResult = await conf.GetServiceLastFeesConfigurationAsync(2);
                FeesConfiguration = confResult.ResultObject;

                return 0;
            });
        }
        #endregion

        #region Commands
        //Back Command
        public AsyncCommand GoBackCommand => new AsyncCommand(GoBackAsync);

        private async Task GoBackAsync()
        {
            await NavigationService.PopAsync();
        }

        //To  Full Model Details
        public AsyncCommand<PaymentRequestDto> OpenRegistrationPageCommand => new AsyncCommand<PaymentRequestDto>(OpenRegistrationPageAsync);

        /// <summary>
        /// Opens the details page for the tapped item, passing only its ID.
        /// </summary>
        private async Task OpenRegistrationPageAsync(PaymentRequestDto request)
        {
            var page = new RequestDetails(request.ID);
            await NavigationService.PushAsync(page);
        }

        //To Payment Command
        public AsyncCommand OpenPaymentCommand => new AsyncCommand(OpenPaymentAsync);

        /// <summary>
        /// Both lookups use the current user's ID and run one after the other, outside
        /// ServiceCaller. The payment page opens only when both return a non-null object. Otherwise
        /// an alert is shown.
        /// </summary>
        private async Task OpenPaymentAsync()
        {
            PaymentClient client = new PaymentClient();
            var result = await client.GetStudentPaymentInstructionsForSADADAsync(IbdaUser.ID);
            var invoice = result.ResultObject;

            RegisterationClient registerationClient = new RegisterationClient();
            var regResult = await registerationClient.GetRegisterationAsync(IbdaUser.ID);
            var registration = regResult.ResultObject;
            if (invoice != null && registration != null)
            {
                await NavigationService.PushAsync(new PaymentDetailsPage(invoice, registration));
            }
            else
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("You can't open this because Invoice or Registration isn't exist");
            }
        }



        //To RefundRequest Command
        public AsyncCommand CancelPaymentRequestCommand => new AsyncCommand(CancelPaymentRequestAsync);

        private async Task CancelPaymentRequestAsync()
        {
            // A RefundStatusID above zero other than 10 counts as an existing refund request and
            // blocks a new one.
            if (RequestModel.RefundStatusID > 0 && RequestModel.RefundStatusID != 10)
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("يوجد طلب إرجالع سابق على هذا  الطلب");
            }
            else
            {
                // The refund deadline is checked only when PayStatus is "SPS02".
                if (RequestModel.PayStatus == "SPS02" && DateTime.Now > RequestModel.LastRefundDate)
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("عفوا إنتهت الفترة الممنوحة لتنفيذ طلب إسترجاع علي هذا الطلب");
                    return;
                }

                await GetRefundsAsync();
            }
        }

        private async Task<bool> GetRefundsAsync()
        {
            //احسب قيمة الإسترجاع بناء على الكلفة الإدارية
            var feesPercent = FeesConfiguration.RefundChargesPercent / 100f;
            // The fee is a percentage of the bill. With BillAmount 200 and RefundChargesPercent 5,
            // feesPercent is 0.05, fees is 10 and RefundAmount is 190.
            double? fees = RequestModel.BillAmount * feesPercent;
            // This writes the computed amount onto RequestModel itself, so RefundPopup later
            // receives it with the model.
            RequestModel.RefundAmount = (float)(RequestModel.BillAmount - fees);

            //تحقق من الحد الدنى للإسترجاع
            if (RequestModel.RefundAmount < FeesConfiguration.MinimumAmountForRefund)
            {
                var message = $"عفوا لايمكن تنفيذ طلب إسترجاع على هذا الطلب لان قيمة الطلب {RequestModel.RefundAmount} أقل من الحد الأدنى للإسترجاع وهو :{FeesConfiguration.MinimumAmountForRefund}";
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(message);
                // Returns false without opening the popup when the amount is below
                // MinimumAmountForRefund.
                return false;
            }

            // The popup is pushed through the Rg.Plugins.Popup navigation stack, not through
            // NavigationService.
            RefundPopup popup = new RefundPopup(RequestModel);
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
            return true;
        }
        #endregion
    }
}
