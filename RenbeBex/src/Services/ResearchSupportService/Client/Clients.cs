using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ResearchSupportService.Contracts;
using RenbeBex.ViewModels.ResearchSupport;

// The research-support service (https://api.portal.example/ResearchSupportService/api/<Controller>/<Action>).
namespace RenbeBex.Services.ResearchSupportService.Client
{
    /// <summary>
    /// Every path in this file is written without a leading slash, and new actions should use the
    /// same form. Calls pass CancellationToken.None throughout.
    /// </summary>
    public class RequestsClient : ClientBase
    {
        /// <summary>
        /// Q takes (name, value) tuples. A repeated name keeps its last value, a null name makes
        /// the dictionary throw ArgumentNullException, and no arguments give an empty dictionary.
        /// </summary>
        static Dictionary<string, object> Q(params (string k, object v)[] args) { var d = new Dictionary<string, object>(); foreach (var (k, v) in args) d[k] = v; return d; }

        /// <summary>
        /// The query key is "Requester", matching the parameter name exactly.
        /// </summary>
        public Task<ApiResultG<List<ResearchSupportRequestVm>>> GetRequestsAsync(int Requester) =>
            GetAsync<List<ResearchSupportRequestVm>>("api/Requests/GetRequests", CancellationToken.None, Q(("Requester", Requester)));

        /// <summary>
        /// GetRequest answers a FinancialSupportRequest, while GetRequestForAgreement answers an
        /// InformationSupportRequest.
        /// </summary>
        public Task<ApiResultG<FinancialSupportRequest>> GetRequestAsync(int id) =>
            GetAsync<FinancialSupportRequest>("api/Requests/GetRequest", CancellationToken.None, Q(("id", id)));

        public Task<ApiResultG<InformationSupportRequest>> GetRequestForAgreementAsync(int id) =>
            GetAsync<InformationSupportRequest>("api/Requests/GetRequestForAgreement", CancellationToken.None, Q(("id", id)));

        /// <summary>
        /// Each insert and update posts the whole request and gets a request of the same type back.
        /// </summary>
        public Task<ApiResultG<InformationSupportRequest>> InsertInformationSupportRequestAsync(InformationSupportRequest request) =>
            PostAsync<InformationSupportRequest>("api/Requests/InsertInformationSupportRequest", request, CancellationToken.None);

        public Task<ApiResultG<InformationSupportRequest>> UpdateInformationSupportRequestAsync(InformationSupportRequest request) =>
            PostAsync<InformationSupportRequest>("api/Requests/UpdateInformationSupportRequest", request, CancellationToken.None);

        public Task<ApiResultG<FinancialSupportRequest>> InsertFinanceSupportRequestAsync(FinancialSupportRequest request) =>
            PostAsync<FinancialSupportRequest>("api/Requests/InsertFinanceSupportRequest", request, CancellationToken.None);

        public Task<ApiResultG<FinancialSupportRequest>> UpdateFinanceRequestAsync(FinancialSupportRequest request) =>
            PostAsync<FinancialSupportRequest>("api/Requests/UpdateFinanceRequest", request, CancellationToken.None);

        public Task<ApiResultG<ConsultationSupportRequest>> InsertConsultationSupportRequestAsync(ConsultationSupportRequest request) =>
            PostAsync<ConsultationSupportRequest>("api/Requests/InsertConsultationSupportRequest", request, CancellationToken.None);

        public Task<ApiResultG<ConsultationSupportRequest>> UpdateConsultationSupportRequestAsync(ConsultationSupportRequest request) =>
            PostAsync<ConsultationSupportRequest>("api/Requests/UpdateConsultationSupportRequest", request, CancellationToken.None);

        /// <summary>
        /// Nothing is posted in the body; id and userId go in the query. DeleteRequestAsync does
        /// the same.
        /// </summary>
        public Task<ApiResultG<bool>> CancelRequestAsync(int id, int userId) =>
            PostAsync<bool>("api/Requests/CancelRequest", null, CancellationToken.None, Q(("id", id), ("userId", userId)));

        public Task<ApiResultG<bool>> DeleteRequestAsync(int id, int userId) =>
            PostAsync<bool>("api/Requests/DeleteRequest", null, CancellationToken.None, Q(("id", id), ("userId", userId)));

        /// <summary>
        /// The whole request is posted, and the answer is only a bool.
        /// </summary>
        public Task<ApiResultG<bool>> UploadUserAggreementAsync(InformationSupportRequest request) =>
            PostAsync<bool>("api/Requests/UploadUserAggreement", request, CancellationToken.None);
    }

    public class LookupsClient : ClientBase
    {
        public Task<ApiResultG<List<LookupValue>>> GetEducationalLevelsAsync() =>
            GetAsync<List<LookupValue>>("api/Lookups/GetEducationalLevels", CancellationToken.None);

        public Task<ApiResultG<List<LookupValue>>> GetRequiredInformationTypesAsync() =>
            GetAsync<List<LookupValue>>("api/Lookups/GetRequiredInformationTypes", CancellationToken.None);

        /// <summary>
        /// This lookup answers a single LookupValue, not a list.
        /// </summary>
        public Task<ApiResultG<LookupValue>> GetAggrementFileTemplateUrlAsync() =>
            GetAsync<LookupValue>("api/Lookups/GetAggrementFileTemplateUrl", CancellationToken.None);
    }

    public class SubjectsClient : ClientBase
    {
        public Task<ApiResultG<List<Subjects>>> GetSubjectsAsync() =>
            GetAsync<List<Subjects>>("api/Subjects/GetSubjects", CancellationToken.None);

        /// <summary>
        /// domainId is the only query entry.
        /// </summary>
        public Task<ApiResultG<List<Subjects>>> GetSubjectsByDomainAsync(int domainId) =>
            GetAsync<List<Subjects>>("api/Subjects/GetSubjectsByDomain", CancellationToken.None, new Dictionary<string, object> { ["domainId"] = domainId });
    }
}
