#pragma warning disable
namespace RenbeBex.Services.PaymentService {
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.Kangaroo.Contracts;

    /// <summary>The contests' bills (https://api.portal.example/PaymentService/api/...).</summary>
    public class PaymentsClient : ClientBase {
        public Task<ApiResultOfPaymentInstructionsDTO> GetPaymentInstructionsAsync()
            => SendAsync<ApiResultOfPaymentInstructionsDTO>(System.Net.Http.HttpMethod.Get, "/api/Payments/GetPaymentInstructions", null, CancellationToken.None);
    }

    public class PPBillsClient : ClientBase {
        /// <summary>The bill of the (encrypted) service, user and item; made when there is none yet.</summary>
        public Task<ApiResultG<BillsViewModel>> CreateBillIfExistGetBillAsync(BillsDTO bill)
            => PostAsync<BillsViewModel>("/api/PPBills/CreateBillIfExistGetBill", bill, CancellationToken.None);
    }

    public class ApiResultOfPaymentInstructionsDTO : ApiResultG<PaymentInstructionsDTO> { }

    /// <summary>The ids of a bill, each encrypted as text.</summary>
    public class BillsDTO {
        public string ServicesID { get; set; }
        public string UserID { get; set; }
        public string SystemUniqueID { get; set; }
    }

    /// <summary>An invoice: amounts, VAT, the account to pay into and its status.</summary>
    public class BillsViewModel {
        public long? ID { get; set; }
        public double? Amount { get; set; }
        public double? VatAmount { get; set; }
        public double? VatAmountValue { get; set; }
        public double? TotalAmount { get; set; }
        public string TaxNumber { get; set; }
        public string BillingAccount { get; set; }
        public int? BillsStatusID { get; set; }
        public string BillsStatusName { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public DateTime? LastRefundDate { get; set; }
    }
}
