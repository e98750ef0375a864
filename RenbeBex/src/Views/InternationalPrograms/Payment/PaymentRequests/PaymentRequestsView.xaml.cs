/*
 * Xamarin.Forms page that takes a list of payment request details and an optional registration id,
 * and exposes the list and an exemption fee request as properties. Each property raises a change
 * notification only when a different value is assigned.
 */
using RenbeBex.Common;
using RenbeBex.Services.InternationalProgramsService;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment.PaymentRequests
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentRequestsView : ContentPage
    {
        /// <summary>
        /// Read-only after construction; holds null when the caller passes no registration id.
        /// </summary>
        private readonly int? _registrationId;
        private ExemptionFeeRequest _exemptionRequest;
        private List<PaymentsRequestDetails> _requests;
        public PaymentRequestsView(List<PaymentsRequestDetails> requests, int? registrationId)
        {
            _registrationId = registrationId;
            // Runs before InitializeComponent, so the list is already in place when the XAML
            // loads.
            Requests = requests;
            InitializeComponent();
        }
        public ExemptionFeeRequest ExemptionRequest
        {
            get => _exemptionRequest;
            set
            {
                // Skips the notification when the value is equal to the stored one under that
                // type's equality.
                if (value == _exemptionRequest) return;
                _exemptionRequest = value;
                OnPropertyChanged();
            }
        }
        public List<PaymentsRequestDetails> Requests
        {
            get => _requests;
            set
            {
                // For List this is a reference check, so changing items inside the same list
                // raises no notification.
                if (value == _requests) return;
                _requests = value;
                OnPropertyChanged();
            }
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
