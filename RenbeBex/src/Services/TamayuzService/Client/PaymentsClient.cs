#pragma warning disable
namespace RenbeBex.Services.TamayuzService.Client {
    using System.Threading;
    using System.Threading.Tasks;
    using RenbeBex.Common;
    using RenbeBex.Views.WebViews.Payment;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.TamayuzService.Contracts;
    using static RenbeBex.Services.TamayuzService.Client.TamayuzApi;

    /// <summary>The program's fees: the student's bill, and the payment session of a bill.</summary>
    public class PaymentsClient : ClientBase {
        /// <summary>
        /// The host comes from TamayuzApi, the same class whose static members are imported above.
        /// </summary>
        protected override string BaseUrl => TamayuzApi.BaseUrl;
        /// <summary>
        /// Passes CancellationToken.None, as the two posts below do, so the caller can cancel none
        /// of these calls.
        /// </summary>
        public Task<ApiResultG<PaymentDetails>> GetStudentPaymentsInFoAsync(int id, long userId)
            => GetAsync<PaymentDetails>("/api/Payments/GetStudentPaymentsInFo", CancellationToken.None, Q("id", id, "userId", userId));
        public Task<ApiResultG<SessionResult>> GeneratePaymentAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>("/api/Payments/GeneratePayment", invoice, CancellationToken.None);
        public Task<ApiResultG<SessionResult>> GetSessionDataAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>("/api/Payments/GetSessionData", invoice, CancellationToken.None);
    }
}
