// The international programs service clients, on ClientBase: <BaseUrl>/api/<Controller>/<Action>,
// simple arguments as query parameters, one object argument as the JSON body.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.InternationalProgramsService.Contracts;

namespace RenbeBex.Services.InternationalProgramsService.Client
{
    /// <summary>Query parameters from name/value pairs; untyped results as ApiResult.</summary>
    internal static class Query
    {
        public static Dictionary<string, object> Of(params object[] pairs)
        {
            var q = new Dictionary<string, object>();
            // Reads pairs as name then value: Of("id", 3, "userId", 7) gives id=3 and userId=7. A
            // trailing odd element is ignored and a repeated name keeps its last value. A
            // non-string name throws InvalidCastException, and a null name throws
            // ArgumentNullException.
            for (int i = 0; i + 1 < pairs.Length; i += 2) q[(string)pairs[i]] = pairs[i + 1];
            return q;
        }

        /// <summary>
        /// Copies the four result fields of the JToken response into an untyped ApiResult. An
        /// exception from the awaited call propagates unchanged.
        /// </summary>
        public static async Task<ApiResult> AsResult(this Task<ApiResultG<JToken>> call)
        {
            var r = await call;
            return new ApiResult { ResultCode = r.ResultCode, ResultMessage = r.ResultMessage, ResultObject = r.ResultObject, MoreDetails = r.MoreDetails };
        }
    }

    /// <summary>The current system period (its Id is stamped on registrations and comments).</summary>
    public class SystemPeriod
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class RegisterationClient : ClientBase
    {
        public Task<ApiResultG<InternationalProgramsRegistration>> GetRegisterationAsync(int userId)
            => GetAsync<InternationalProgramsRegistration>("/api/Registeration/GetRegisteration", CancellationToken.None, Query.Of("userId", userId));

        public Task<ApiResult> CheckUserAndSettingsAsync(int userId)
            => GetAsync<JToken>("/api/Registeration/CheckUserAndSettings", CancellationToken.None, Query.Of("userId", userId)).AsResult();

        public Task<ApiResultG<StudentCategory>> GetUserStatusAndCategoryAsync(int userId)
            => GetAsync<StudentCategory>("/api/Registeration/GetUserStatusAndCategory", CancellationToken.None, Query.Of("userId", userId));

        /// <summary>
        /// No query dictionary is passed, so the request carries no parameters.
        /// </summary>
        public Task<ApiResultG<SystemPeriod>> GetCurrentSystemPeriodAsync()
            => GetAsync<SystemPeriod>("/api/Registeration/GetCurrentSystemPeriod", CancellationToken.None);

        public Task<ApiResult> UpdateRegisterationAsync(InternationalProgramsRegistration registration)
            => PostAsync<JToken>("/api/Registeration/UpdateRegisteration", registration, CancellationToken.None).AsResult();
    }

    public class DesiresClient : ClientBase
    {
        public Task<ApiResultG<Scores>> GetStudentScoresAsync(int userId)
            => GetAsync<Scores>("/api/Desires/GetStudentScores", CancellationToken.None, Query.Of("userId", userId));

        public Task<ApiResultG<DesirePrograms[]>> GetDesireProgramsAsync(int userId)
            => GetAsync<DesirePrograms[]>("/api/Desires/GetDesirePrograms", CancellationToken.None, Query.Of("userId", userId));

        public Task<ApiResultG<string>> GetProgramsInformationInstructionsAsync()
            => GetAsync<string>("/api/Desires/GetProgramsInformationInstructions", CancellationToken.None);

        /// <summary>
        /// The desires collection is the JSON body; registrationId and userId go in the query.
        /// </summary>
        public Task<ApiResult> SaveDesireProgramsAsync(ObservableCollection<DesirePrograms> desires, int registrationId, int userId)
            => PostAsync<JToken>("/api/Desires/SaveDesirePrograms", desires, CancellationToken.None, Query.Of("registrationId", registrationId, "userId", userId)).AsResult();

        public Task<ApiResultG<DesireStudentInformation>> GetDesireSurveyAsync(int desireId)
            => GetAsync<DesireStudentInformation>("/api/Desires/GetDesireSurvey", CancellationToken.None, Query.Of("desireId", desireId));

        public Task<ApiResult> SaveDesireSurveyAsync(DesireStudentInformation survey)
            => PostAsync<JToken>("/api/Desires/SaveDesireSurvey", survey, CancellationToken.None).AsResult();
    }

    public partial class PaymentClient : ClientBase
    {
        public Task<ApiResultG<Invoice>> GetStudentPaymentInstructionsForSADADAsync(int userId)
            => GetAsync<Invoice>("/api/Payment/GetStudentPaymentInstructionsForSADAD", CancellationToken.None, Query.Of("userId", userId));

        public Task<ApiResultG<List<PaymentSettingsItem>>> GetPaymentSettingsAsync()
            => GetAsync<List<PaymentSettingsItem>>("/api/Payment/GetPaymentSettings", CancellationToken.None);

        public Task<ApiResult> RefundPaymentRequestAsync(RefundRequest request)
            => PostAsync<JToken>("/api/Payment/RefundPaymentRequest", request, CancellationToken.None).AsResult();

        public Task<ApiResult> ReissuePaymentRequestAsync(BillsReissueRequests request)
            => PostAsync<JToken>("/api/Payment/ReissuePaymentRequest", request, CancellationToken.None).AsResult();

        public Task<ApiResult> CancelPaymentRequestAsync(CancelRequest request)
            => PostAsync<JToken>("/api/Payment/CancelPaymentRequest", request, CancellationToken.None).AsResult();

        public Task<ApiResult> InsertExemptionRequestsAsync(ExemptionFeeRequest request)
            => PostAsync<JToken>("/api/Payment/InsertExemptionRequests", request, CancellationToken.None).AsResult();
    }

    public class FollowUpFilesClient : ClientBase
    {
        public Task<ApiResultG<bool>> CheckCanOpenGeneralFollowUpAsync(int userId)
            => GetAsync<bool>("/api/FollowUpFiles/CheckCanOpenGeneralFollowUp", CancellationToken.None, Query.Of("userId", userId));

        /// <summary>
        /// ResultObject can be null as well as true or false.
        /// </summary>
        public Task<ApiResultG<bool?>> IsGeneralFollowUpFilesApprovedAsync(int userId)
            => GetAsync<bool?>("/api/FollowUpFiles/IsGeneralFollowUpFilesApproved", CancellationToken.None, Query.Of("userId", userId));

        public Task<ApiResultG<GeneralFollowupFile[]>> GetGeneralFilesAsync(int userId)
            => GetAsync<GeneralFollowupFile[]>("/api/FollowUpFiles/GetGeneralFiles", CancellationToken.None, Query.Of("userId", userId));

        /// <summary>
        /// statusId may be null; the pair is still added to the query with a null value.
        /// </summary>
        public Task<ApiResultG<List<FollowUpStatus>>> GetFollowUpStatusesAsync(int? statusId)
            => GetAsync<List<FollowUpStatus>>("/api/FollowUpFiles/GetFollowUpStatuses", CancellationToken.None, Query.Of("statusId", statusId));

        public Task<ApiResult> InsertGeneralFollowupFilesAsync(GeneralFollowupFile file)
            => PostAsync<JToken>("/api/FollowUpFiles/InsertGeneralFollowupFiles", file, CancellationToken.None).AsResult();

        public Task<ApiResult> InsertLinkProgramStudentFollowupFilesAsync(LinkProgramStudentFollowupFile file)
            => PostAsync<JToken>("/api/FollowUpFiles/InsertLinkProgramStudentFollowupFiles", file, CancellationToken.None).AsResult();

        /// <summary>
        /// The delete is sent as a GET, with id and userId in the query.
        /// </summary>
        public Task<ApiResult> DeleteLinkProgramStudentFollowupFilesAsync(int id, long userId)
            => GetAsync<JToken>("/api/FollowUpFiles/DeleteLinkProgramStudentFollowupFiles", CancellationToken.None, Query.Of("id", id, "userId", userId)).AsResult();
    }

    public class LinkProgramStudentsClient : ClientBase
    {
        public Task<ApiResultG<InternationalProgram[]>> GetFollowupStudentProgramsAsync(int userId)
            => GetAsync<InternationalProgram[]>("/api/LinkProgramStudents/GetFollowupStudentPrograms", CancellationToken.None, Query.Of("userId", userId));

        /// <summary>
        /// statusId may be null; the pair is still added with a null value alongside userId and
        /// programId.
        /// </summary>
        public Task<ApiResultG<LinkProgramStudentFollowupFile[]>> GetLinkProgramStudentFollowupFilesAsync(int userId, int programId, int? statusId)
            => GetAsync<LinkProgramStudentFollowupFile[]>("/api/LinkProgramStudents/GetLinkProgramStudentFollowupFiles", CancellationToken.None, Query.Of("userId", userId, "programId", programId, "statusId", statusId));
    }

    public class LookupsClient : ClientBase
    {
        public Task<ApiResultG<List<DomainItem>>> GetAllFutureDomainsAsync()
            => GetAsync<List<DomainItem>>("/api/Lookups/GetAllFutureDomains", CancellationToken.None);

        /// <summary>
        /// With no argument, id=-1 is still sent as a query parameter.
        /// </summary>
        public Task<ApiResultG<List<LookupValue>>> GetRefundReasonsAsync(int id = -1)
            => GetAsync<List<LookupValue>>("/api/Lookups/GetRefundReasons", CancellationToken.None, Query.Of("id", id));
    }

    public class FollowUpCommentsClient : ClientBase
    {
        public Task<ApiResultG<List<FollowUpComments>>> GetFollowUpCommentsAsync(int userId)
            => GetAsync<List<FollowUpComments>>("/api/FollowUpComments/GetFollowUpComments", CancellationToken.None, Query.Of("userId", userId));

        /// <summary>
        /// The insert answers with the list of comments, deserialized as that list rather than as
        /// an untyped ApiResult.
        /// </summary>
        public Task<ApiResultG<List<FollowUpComments>>> InsertFollowUpCommentsAsync(FollowUpComments comment)
            => PostAsync<List<FollowUpComments>>("/api/FollowUpComments/InsertFollowUpComments", comment, CancellationToken.None);
    }

    /// <summary>A payment to generate: the bill's reference, its payer and amount.</summary>
    public class PaymentOperationDTO
    {
        public int ReferenceId { get; set; }
        public int UserId { get; set; }
        public double Amount { get; set; }
    }
}
