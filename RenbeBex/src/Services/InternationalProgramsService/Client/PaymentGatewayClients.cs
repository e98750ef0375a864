// The payment gateway service's clients that the international programs pages call (fees
// configuration, payment requests), on ClientBase: <BaseUrl>/api/<Controller>/<Action>.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.PaymentGatewayService.Contracts;
using RenbeBex.Services.Sofraa;

namespace RenbeBex.Services.PaymentGatewayService.Client
{
    public class ConfigurationClient : ClientBase
    {
        public Task<ApiResultG<ServiceFeesConfiguration>> GetServiceLastFeesConfigurationAsync(int serviceId)
            => GetAsync<ServiceFeesConfiguration>("/api/Configuration/GetServiceLastFeesConfiguration", CancellationToken.None, new Dictionary<string, object> { { "serviceId", serviceId } });
    }

    public class PaymentsRequestsClient : ClientBase
    {
        public Task<ApiResultG<List<PaymentRequestDto>>> GetPaymentsRequestsAsync(int userId, long id)
            => GetAsync<List<PaymentRequestDto>>("/api/PaymentsRequests/GetPaymentsRequests", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "id", id } });
    }
}

namespace RenbeBex.Services.PaymentGatewayService.Contracts
{
    /// <summary>A service's fees configuration: the share kept on a refund and the least refundable amount.</summary>
    public class ServiceFeesConfiguration
    {
        public int ID { get; set; }
        public int ServiceID { get; set; }
        public double RefundChargesPercent { get; set; }
        public double MinimumAmountForRefund { get; set; }
    }
}
