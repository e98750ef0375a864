// PaymentClient's calls on the payment gateway's session types (RenbeBex.Views.WebViews.Payment).
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views.WebViews.Payment;

namespace RenbeBex.Services.InternationalProgramsService.Client
{
    public partial class PaymentClient
    {
        /// <summary>
        /// Both calls pass CancellationToken.None, so a request cannot be cancelled once it starts.
        /// The first posts the operation and the second posts the invoice, each as the body.
        /// </summary>
        public Task<ApiResultG<SessionResult>> GeneratePaymentAsync(PaymentOperationDTO operation)
            => PostAsync<SessionResult>("/api/Payment/GeneratePayment", operation, CancellationToken.None);

        public Task<ApiResultG<SessionResult>> GetPaymentSessionAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>("/api/Payment/GetPaymentSession", invoice, CancellationToken.None);
    }
}
