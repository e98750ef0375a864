#pragma warning disable
namespace RenbeBex.Services.Qiyas {
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using RenbeBex.Services.CommonContracts;

    /// <summary>The Qiyas grade (https://api.portal.example/Qiyas/api/Qiyas/...).</summary>
    public class QiyasClient : ClientBase {
        /// <summary>Sends the user a code by SMS to the given mobile.</summary>
        public Task<ApiResultG<bool?>> SendVerificationCodeAsync(QiyasRequest request)
            => PostAsync<bool?>("/api/Qiyas/SendVerificationCode", request, CancellationToken.None);
        /// <summary>The grade, once the code sent is given back.</summary>
        public Task<ApiResultG<QiyasResult>> GetQiyasResultAsync(long userId, string code)
            => GetAsync<QiyasResult>("/api/Qiyas/GetQiyasResult", CancellationToken.None, new Dictionary<string, object> { { "userId", userId }, { "code", code } });
    }

    /// <summary>
    /// Body of the send-code call. The same UserId must later go with the received code to
    /// GetQiyasResultAsync.
    /// </summary>
    public class QiyasRequest {
        public long UserId { get; set; }
        public string Mobile { get; set; }
        public string GuardianName { get; set; }
        public string GuardianMobile { get; set; }
    }

    /// <summary>
    /// The page view model copies Grade and both lists from this straight into its bindable
    /// properties, with no null check on the lists.
    /// </summary>
    public class QiyasResult {
        public string Grade { get; set; }
        public List<QualifiedProgram> QualifiedPrograms { get; set; }
        public List<GradeExplanation> ExplainGrades { get; set; }
    }

    public class QualifiedProgram {
        public string Title { get; set; }
        public string Instructions { get; set; }
    }

    public class GradeExplanation {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
