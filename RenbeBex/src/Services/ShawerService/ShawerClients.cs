using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ShawerService.Contracts;

// The Shawer (consultations) service: https://api.portal.example/ShawerService/api/<Controller>/<Action>.
namespace RenbeBex.Services.ShawerService
{
    /// <summary>
    /// This client sets no BaseUrl, so its requests go to the address ClientBase supplies. Its
    /// paths begin with "api/" without a leading slash.
    /// </summary>
    public class ConsultationsClient : ClientBase
    {
        /// <summary>
        /// Every filter is optional and defaults to null. The dictionary always holds all thirteen
        /// keys, null ones included, so you leave a filter out by passing null, not by dropping its
        /// key.
        /// </summary>
        public Task<ApiResultG<Consultation[]>> GetConsultationsAsync(int? id = null, int? creatorId = null, int? consultantId = null,
            int? organizerId = null, int? categoryId = null, int? subCategoryId = null, DateTime? fromDate = null, DateTime? toDate = null,
            int? number = null, string title = null, bool? readByUser = null, int? consultationType = null, string status = null) =>
            GetAsync<Consultation[]>("api/Consultations/GetConsultations", CancellationToken.None, new Dictionary<string, object>
            {
                ["id"] = id, ["creatorId"] = creatorId, ["consultantId"] = consultantId, ["organizerId"] = organizerId,
                ["categoryId"] = categoryId, ["subCategoryId"] = subCategoryId, ["fromDate"] = fromDate, ["toDate"] = toDate,
                ["number"] = number, ["title"] = title, ["readByUser"] = readByUser, ["consultationType"] = consultationType, ["status"] = status
            });

        public Task<ApiResultG<Consultation>> SaveNewConsultationAsync(Consultation consultation) =>
            PostAsync<Consultation>("api/Consultations/SaveNewConsultation", consultation, CancellationToken.None);

        public Task<ApiResultG<Consultation>> UpdateConsultationAsync(Consultation consultation) =>
            PostAsync<Consultation>("api/Consultations/UpdateConsultation", consultation, CancellationToken.None);

        /// <summary>
        /// This is a POST with no body, so the id travels only as a query parameter.
        /// MakeLastActionReadedAsync below has the same shape, with two ids.
        /// </summary>
        public Task<ApiResultG<bool>> DeleteConsultationAsync(int id) =>
            PostAsync<bool>("api/Consultations/DeleteConsultation", null, CancellationToken.None, new Dictionary<string, object> { ["id"] = id });

        public Task<ApiResultG<RelatedConsultation[]>> GetRelatedConsultationsCategoryAsync(int categoryId) =>
            GetAsync<RelatedConsultation[]>("api/Consultations/GetRelatedConsultationsCategory", CancellationToken.None, new Dictionary<string, object> { ["categoryId"] = categoryId });

        public Task<ApiResultG<ConsultationReply[]>> GetConsultationReplysAsync(int consultationId) =>
            GetAsync<ConsultationReply[]>("api/Consultations/GetConsultationReplys", CancellationToken.None, new Dictionary<string, object> { ["consultationId"] = consultationId });

        public Task<ApiResultG<ActionHistoryItem[]>> GetActionHistoryAsync(int consultationId) =>
            GetAsync<ActionHistoryItem[]>("api/Consultations/GetActionHistory", CancellationToken.None, new Dictionary<string, object> { ["consultationId"] = consultationId });

        public Task<ApiResultG<bool>> IsUserEvaluatedAsync(int consultationId, int userId) =>
            GetAsync<bool>("api/Consultations/IsUserEvaluated", CancellationToken.None, new Dictionary<string, object> { ["consultationId"] = consultationId, ["userId"] = userId });

        public Task<ApiResultG<bool>> MakeLastActionReadedAsync(int consultationId, int actionId) =>
            PostAsync<bool>("api/Consultations/MakeLastActionReaded", null, CancellationToken.None, new Dictionary<string, object> { ["consultationId"] = consultationId, ["actionId"] = actionId });

        /// <summary>
        /// The result stays a raw JToken, so callers must pick fields out of it themselves instead
        /// of getting a typed reply.
        /// </summary>
        public Task<ApiResultG<JToken>> SaveConsultationReplyAsync(ConsultationReply reply) =>
            PostAsync<JToken>("api/Consultations/SaveConsultationReply", reply, CancellationToken.None);

        public Task<ApiResultG<bool>> AddEvaluationAsync(ConEvaluation evaluation) =>
            PostAsync<bool>("api/Consultations/AddEvaluation", evaluation, CancellationToken.None);
    }

    /// <summary>A consultation category or subcategory.</summary>
    public class Category
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a null Id or CategoryName is left out of the written
        /// JSON. On reading, a JSON null leaves the property as it was.
        /// </summary>
        [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }

        [JsonProperty("CategoryName", NullValueHandling = NullValueHandling.Ignore)]
        public string CategoryName { get; set; }
    }

    /// <summary>The consultant that an evaluation rates.</summary>
    public class Consultant
    {
        [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }
    }

    /// <summary>A user's rating of a replied consultation: four 1-3 grades and a note.</summary>
    public class ConEvaluation
    {
        /// <summary>
        /// These properties carry no JsonProperty, so their JSON names are the property names as
        /// written. Renaming one changes what is sent.
        /// </summary>
        public Consultation Consultation { get; set; }
        public CounselUser User { get; set; }
        public Consultant Consultant { get; set; }
        /// <summary>
        /// The four Selected values are the grades named in the summary.
        /// </summary>
        public LookupValue SelectedSpeed { get; set; }
        public LookupValue SelectedQuality { get; set; }
        public LookupValue SelectedSimple { get; set; }
        public LookupValue SelectedComplete { get; set; }
        public string Note { get; set; }
    }

    /// <summary>The ActionId of the consultation's history entries.</summary>
    public enum ActionHistoryTypes
    {
        /// <summary>
        /// These numbers are matched against the ActionId of history entries, so renumbering them
        /// changes which entry each name stands for.
        /// </summary>
        Response = 1,
        Rejection = 2,
        AskForMoreInfo = 3
    }
}

namespace RenbeBex.Services.ShawerService.Service
{
    public class LookupsClient : ClientBase
    {
        /// <summary>
        /// LookupsClient sets its own address, while ConsultationsClient in the same file keeps the
        /// inherited one.
        /// </summary>
        protected override string BaseUrl => "https://api.portal.example/ShawerService";

        public Task<ApiResultG<List<Category>>> GetCategoriesAsync(int parentId, int subsystemId) =>
            GetAsync<List<Category>>("api/Lookups/GetCategories", CancellationToken.None, new Dictionary<string, object> { ["parentId"] = parentId, ["subsystemId"] = subsystemId });
    }
}
