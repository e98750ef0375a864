// PaymentClient's call that takes the common InvoiceDataModel.
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Common;
using RenbeBex.Views.WebViews.Payment;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.InternationalProgramsService.Client
{
    public partial class PaymentClient
    {
        public Task<ApiResultG<string>> GetPaymentSessionAsync(InvoiceDataModel invoice)
            => PostAsync<string>("/api/Payment/GetPaymentSession", invoice, CancellationToken.None);
    }
}
