namespace RenbeBex.Services.IbdaService
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using RenbeBex.Services.CommonContracts;

    /// <summary>Base of the competition's compact clients: https://api.portal.example/Ibda, answers read as ApiResult.</summary>
    public abstract class IbdaClientBase : ClientBase
    {
        /// <summary>
        /// Every path below is relative to this base; ProfileClientBase does not override BaseUrl.
        /// </summary>
        protected override string BaseUrl => "https://api.portal.example/Ibda";
        /// <summary>
        /// A GET here never carries a body, and a null query sends no parameters.
        /// </summary>
        protected Task<ApiResult> Get(string path, Dictionary<string, object> query = null) => SendAsync<ApiResult>(HttpMethod.Get, path, null, CancellationToken.None, query);
        protected Task<ApiResult> Post(string path, object body, Dictionary<string, object> query = null) => SendAsync<ApiResult>(HttpMethod.Post, path, body, CancellationToken.None, query);
    }

    /// <summary>
    /// Paths here are written out rather than taken from member names, so a method can be renamed
    /// without changing its route. Spelled paths such as GetProjecQuestiontData must stay as the
    /// server expects them.
    /// </summary>
    public class CompleteProjectsClient : IbdaClientBase
    {
        public Task<ApiResult> GetProjectDataAsync(int projectId, int userId) => Get("/api/CompleteProjects/GetProjectData", new Dictionary<string, object> { { "projectId", projectId }, { "userId", userId } });
        /// <summary>
        /// This overload sends userId as -1 rather than leaving it out of the query.
        /// </summary>
        public Task<ApiResult> GetProjectDataAsync(int projectId) => GetProjectDataAsync(projectId, -1);
        public Task<ApiResult> GetProjecQuestiontDataAsync(int projectId) => Get("/api/CompleteProjects/GetProjecQuestiontData", new Dictionary<string, object> { { "projectId", projectId } });
        public Task<ApiResult> UpdateProjectPhase2Async(ProjectCompletionQuestionsAnswersDTO dto) => Post("/api/CompleteProjects/UpdateProjectPhase2", dto);
        public Task<ApiResult> GetProjectFileTemplateAsync() => Get("/api/CompleteProjects/GetProjectFileTemplate");
        public Task<ApiResult> SaveUserProjectFileAsync(ProjectUserFilesDTO dto) => Post("/api/CompleteProjects/SaveUserProjectFile", dto);
        public Task<ApiResult> GetUserProjectFileAsync(int projectId, int userId) => Get("/api/CompleteProjects/GetUserProjectFile", new Dictionary<string, object> { { "projectId", projectId }, { "userId", userId } });
        /// <summary>
        /// This overload sends userId as -1 rather than leaving it out of the query.
        /// </summary>
        public Task<ApiResult> GetUserProjectFileAsync(int projectId) => GetUserProjectFileAsync(projectId, -1);
        /// <summary>
        /// Every argument travels in the query and the body is null, so notes is sent as query
        /// text.
        /// </summary>
        public Task<ApiResult> UpdateProjectStatusAsync(int projectId, int projectStatusId, string notes, int currentUserId) => Post("/api/CompleteProjects/UpdateProjectStatus", null, new Dictionary<string, object> { { "projectId", projectId }, { "projectStatusId", projectStatusId }, { "notes", notes }, { "currentUserId", currentUserId } });
        public Task<ApiResult> IsDeletedAsync(int userProjectFileId, string rejectReason, long modifiedBy) => Post("/api/CompleteProjects/IsDeleted", null, new Dictionary<string, object> { { "userProjectFileId", userProjectFileId }, { "rejectReason", rejectReason }, { "modifiedBy", modifiedBy } });
        public Task<ApiResult> GetProjectAnswerDataAsync(int userId, int projectId) => Get("/api/CompleteProjects/GetProjectAnswerData", new Dictionary<string, object> { { "userId", userId }, { "projectId", projectId } });
        public Task<ApiResult> GetAssignProjectForArbitratorCountAsync(int arbitratorUserId, int projectDomainId, int projectId) => Get("/api/CompleteProjects/GetAssignProjectForArbitratorCount", new Dictionary<string, object> { { "arbitratorUserId", arbitratorUserId }, { "projectDomainId", projectDomainId }, { "projectId", projectId } });
    }

    public class VolunteerClient : IbdaClientBase
    {
        public Task<ApiResult> GetVolunteerArbitratorAsync(long userId) => Get("/api/Volunteer/GetVolunteerArbitrator", new Dictionary<string, object> { { "userId", userId } });
        public Task<ApiResult> SaveRegisterationAsync(VolunteerArbitrator volunteer) => Post("/api/Volunteer/SaveRegisteration", volunteer);
    }

    public class CentralExhibitionClient : IbdaClientBase
    {
        /// <summary>
        /// projectId may be null and is still put into the query dictionary with a null value.
        /// </summary>
        public Task<ApiResult> GetProjectsForFinalArbitrationForEvaluatorOfCentralExhibitionAsync(int projectDomainId, string projectCode, int? projectId) => Get("/api/CentralExhibition/GetProjectsForFinalArbitrationForEvaluatorOfCentralExhibition", new Dictionary<string, object> { { "projectDomainId", projectDomainId }, { "projectCode", projectCode }, { "projectId", projectId } });
        public Task<ApiResult> GetCentralExhibitionEvaluationTypeAsync() => Get("/api/CentralExhibition/GetCentralExhibitionEvaluationType");
        public Task<ApiResult> GetProjectEvaluatorOfCentralExhibitionAssignProjectsAsync(int projectId, int evaluatorUserId) => Get("/api/CentralExhibition/GetProjectEvaluatorOfCentralExhibitionAssignProjects", new Dictionary<string, object> { { "projectId", projectId }, { "evaluatorUserId", evaluatorUserId } });
        /// <summary>
        /// All nine values are sent in the query with a null body, including both free-text notes.
        /// </summary>
        public Task<ApiResult> SaveEvaluatorOfCentralExhibitionAsync(long id, int evaluatorUserId, int projectId, int statusId, int evaluationTypeId, string noteForStudent, string note, int currentUserId, bool isFinal)
            => Post("/api/CentralExhibition/SaveEvaluatorOfCentralExhibition", null, new Dictionary<string, object> { { "id", id }, { "evaluatorUserId", evaluatorUserId }, { "projectId", projectId }, { "statusId", statusId }, { "evaluationTypeId", evaluationTypeId }, { "noteForStudent", noteForStudent }, { "note", note }, { "currentUserId", currentUserId }, { "isFinal", isFinal } });
    }

    public class IbdaaClient : IbdaClientBase
    {
        public Task<ApiResult> GetArbitrationCriteriaOptionsAsync() => Get("/api/Ibdaa/GetArbitrationCriteriaOptions");
        public Task<ApiResult> GetArbitratorCriteriaResultsByProjectIDAsync(int projectId, int userId) => Get("/api/Ibdaa/GetArbitratorCriteriaResultsByProjectID", new Dictionary<string, object> { { "projectId", projectId }, { "userId", userId } });
    }

    public class ScientificCommitteesClient : IbdaClientBase
    {
        public Task<ApiResult> GetProjectAssignForScientificCommitteeAsync(int projectId, int userId, int? projectDomainId, string projectCode) => Get("/api/ScientificCommittees/GetProjectAssignForScientificCommittee", new Dictionary<string, object> { { "projectId", projectId }, { "userId", userId }, { "projectDomainId", projectDomainId }, { "projectCode", projectCode } });
    }
}
