/*
 * Lets the user file a refund for one payment request. Each time the popup appears it fetches
 * refund reasons into ReasonsList. The user's choice writes the reason id into a single
 * RefundRequest held by the page. SubmitAsync then fills the remaining fields from the payment
 * request and the current user, and sends the request. The SelectedReason setter and
 * OnReasonSelectedCommand both write the same ReasonId, so the latest selection wins.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.Sofraa;
using RenbeBex.UserControls;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefundPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        List<LookupValue> _reasonsList = new List<LookupValue>();
        LookupValue _selectedReason = new LookupValue();
        /// <summary>
        /// Supplies PaymentID and RefundedAmount at submit time; it is set once in the constructor.
        /// </summary>
        public PaymentRequestDto CurrentRequest { get; }
        public List<LookupValue> ReasonsList
        {
            get
            {
                return _reasonsList;
            }
            set
            {
                _reasonsList = value;
                // Raises change notification so bound views pick up the list that OnAppearing
                // replaces.
                OnPropertyChanged();
            }
        }
        public LookupValue SelectedReason
        {
            get => _selectedReason; set
            {
                _selectedReason = value;
                // Keeps the pending request in step with the selection. This works because field
                // initializers run before the constructor body, so CurrentRefundRequest exists
                // before InitializeComponent sets up any binding.
                CurrentRefundRequest.ReasonId = value.Id;
                OnPropertyChanged();
            }
        }
        public RefundPopup(PaymentRequestDto currentRequest)
        {
            InitializeComponent();
            CurrentRequest = currentRequest;
        }

        /// <summary>
        /// Runs on every appearance, so the reasons are fetched again and ReasonsList is replaced
        /// each time the popup is shown.
        /// </summary>
        protected override async void OnAppearing()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                LookupsClient client = new LookupsClient();
                var res = await client.GetRefundReasonsAsync();
                ReasonsList = res.ResultObject.ToList();
                return 0;
            });
        }

        RefundRequest CurrentRefundRequest = new RefundRequest();
        public Command<LookupValue> OnReasonSelectedCommand
        {
            get
            {

                // Each read of the property builds a new Command instance.
                return new Command<LookupValue>(OnReasonSelected);
            }
        }

        private void OnReasonSelected(LookupValue parameter)
        {
            CurrentRefundRequest.ReasonId = parameter.Id;
        }

        public AsyncCommand SubmitCommand
        {
            get
            {
                return new AsyncCommand(SubmitAsync);
            }
        }
        async Task SubmitAsync()
        {
            // Submission stops with an alert while no reason id has been set through either
            // selection path.
            if (CurrentRefundRequest.ReasonId == null)
            {
                await UserDialogs.Instance.NewAlertAsync("يجب تحديد سبب طلب الإسترجاع");
                return;
            }
            CurrentRefundRequest.PaymentID = CurrentRequest.ID;
            // Scenario and status ids are fixed at 1 for every request sent from this popup.
            CurrentRefundRequest.RefundScienarioID = 1;
            CurrentRefundRequest.CreatedBy = SharedStatuses.Ibda.IbdaUser.ID;
            CurrentRefundRequest.RefundedAmount = CurrentRequest.RefundAmount;
            CurrentRefundRequest.RefundStatusID = 1;
            PaymentClient client = new PaymentClient();
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = await client.RefundPaymentRequestAsync(CurrentRefundRequest);
                // Only result code OPP00 shows the fixed alert and closes this popup. Any other
                // code leaves the popup open and shows the service's ResultMessage, so the user
                // can submit again.
                if (result.ResultCode == "OPP00")
                {
                    await UserDialogs.Instance.AlertAsync("تم ارسال طلب الاسترجاع بنجاح");
                    await PopupNavigation.Instance.RemovePageAsync(this);   // the loading popup is on top
                }
                else
                {
                    await UserDialogs.Instance.AlertAsync(result.ResultMessage);
                }
                return 0;
            });
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
