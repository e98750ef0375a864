// Routes of research support (requests for information, consultation and financial support, their
// undertaking, lookups and subjects) and of the Shawer consultations (consultations, replies, action
// history, evaluations, categories). Requests live in "research-requests", consultations in
// "shawer-consultations" (with "shawer-replies", "shawer-actions", "shawer-evaluations"); lookups come
// from data/research-lookups.json and data/research-shawer.json.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        const string RsRequests = "research-requests", ShConsultations = "shawer-consultations", ShReplies = "shawer-replies",
            ShActions = "shawer-actions", ShEvaluations = "shawer-evaluations";

        JToken RsLookup(string name) => Store.Data("research-lookups")[name];
        JToken ShLookup(string name) => Store.Data("research-shawer")[name];
        static int RsInt(BackendRequest r, string name) => int.TryParse(r.Arg(name), out var v) ? v : 0;
        static object RsList(IEnumerable<JToken> rows) { var list = new JArray(rows); return Result(list.Count > 0 ? "RES00" : "RES-1", list); }
        JObject RsRequest(int id) => Store.Find(RsRequests, "ID", id);
        static bool RsEditable(JObject q) => q["Status"]?.Type != JTokenType.Object || q["Status"].Value<int?>("Id") is null or 1 or 5;
        static bool RsOwner(JObject q, long userId) => q["RequestedBy"]?.Value<long?>("UserId") == userId;

        /// <summary>Saves a request of the given type: a new one (Id 0, status Received) or an edit of the sender's own editable request.</summary>
        object RsSave(BackendRequest r, int type, bool isNew)
        {
            if (r.Json is not JObject q || q["RequestType"]?.Value<int?>("Id") != type)
                return Result("ERR01", null, "نوع الطلب غير صحيح");
            if (string.IsNullOrWhiteSpace((string)q["ResearchTitle"]) || q["RequestedBy"]?.Value<long?>("UserId") is null or 0)
                return Result("ERR02", null, "بيانات الطلب غير مكتملة");
            if (isNew)
            {
                q.Remove("Id"); q.Remove("ID");
                q["Status"] = RsLookup("RequestStatuses")[0].DeepClone();
            }
            else
            {
                var old = RsRequest(q.Value<int>("Id"));
                if (old == null || !RsOwner(old, q["RequestedBy"].Value<long>("UserId")) || !RsEditable(old))
                    return Result("ERR03", null, "لا يمكن تعديل هذا الطلب");
                q["ID"] = old["ID"]; q["CreatedOn"] = old["CreatedOn"];
                q["Status"] = RsLookup("RequestStatuses")[0].DeepClone();
            }
            var id = Store.Insert(RsRequests, q);
            q["Id"] = id;
            var answer = (JObject)Result(isNew ? "OPP00" : "RES02", q);
            answer["MoreDetails"] = id.ToString();
            return answer;
        }

        /// <summary>Cancels (status 4) or deletes the sender's own request while it is still editable.</summary>
        object RsCancelOrDelete(BackendRequest r, bool delete)
        {
            var q = RsRequest(RsInt(r, "id"));
            if (q == null || !RsOwner(q, r.Long("userId")))
                return Result("ERR04", null, "الطلب غير موجود");
            if (!RsEditable(q))
                return Result("ERR03", null, "لا يمكن إلغاء أو حذف الطلب في حالته الحالية");
            if (delete) Store.Table(RsRequests).Remove(q);
            else q["Status"] = RsLookup("RequestStatuses").First(s => s.Value<int>("Id") == 4).DeepClone();
            return Result("OPP00", true);
        }

        /// <summary>A consultation as the app reads it: its texts for display and what the user may do.</summary>
        JObject ShView(JObject c)
        {
            var v = (JObject)c.DeepClone();
            var status = c.Value<int?>("Status") ?? 0;
            v["Id"] = c["ID"];
            v["StatusId"] = status;
            v["StatusToDisplay"] = ShLookup("Statuses")[status.ToString()];
            v["AboutToDisplay"] = ShLookup("About")[(c.Value<int?>("About") ?? 0).ToString()];
            v["AgeGroupToDisplay"] = ShLookup("Ages")[(c.Value<int?>("Age") ?? 0).ToString()];
            v["CreateOnToDisplay"] = c.Value<DateTime?>("CreatedOn")?.ToString("yyyy-MM-dd");
            v["LastUpdateToDisplay"] = c.Value<DateTime?>("LastUpdate")?.ToString("yyyy-MM-dd");
            v["UserCanReply"] = status == 6;
            foreach (var key in new[] { "Category", "SubCategory" })
                if (c[key] is JObject cat)
                    v[key]["CategoryName"] = ShLookup("Categories").FirstOrDefault(x => x.Value<int>("Id") == cat.Value<int?>("Id"))?["CategoryName"];
            return v;
        }

        JObject ShConsultation(int id) => Store.Table(ShConsultations).FirstOrDefault(c => c.Value<int>("ID") == id && c.Value<bool?>("IsDeleted") != true);

        void ShAction(int consultationId, int actionId, long userId, string details) =>
            Store.Insert(ShActions, new JObject { ["ConsultationId"] = consultationId, ["ActionId"] = actionId, ["CreatedBy"] = new JObject { ["UserId"] = userId },
                ["Details"] = details, ["ReadByUser"] = false, ["ActionDateToDisplay"] = DateTime.Now.ToString("yyyy-MM-dd") });

        [Routes]
        void MapResearch()
        {
            const string rs = "/ResearchSupportService/api/", sh = "/ShawerService/api/";

            // ---- research support requests ----
            Map("GET", rs + "Requests/GetRequests", r => RsList(Store.Table(RsRequests).Where(q => RsOwner(q, r.Long("Requester")))
                .Select(q => new JObject { ["Id"] = q["ID"], ["Status"] = q["Status"], ["RequestType"] = q["RequestType"], ["ResearchTitle"] = q["ResearchTitle"] })));
            Map("GET", rs + "Requests/GetRequest", r => RsRequest(RsInt(r, "id")) is JObject q ? Result("RES00", q) : Result("ERR04", null, "الطلب غير موجود"));
            Map("GET", rs + "Requests/GetRequestForAgreement", r => RsRequest(RsInt(r, "id")) is JObject q && q["RequestType"]?.Value<int?>("Id") == 2
                ? Result("RES00", q) : Result("ERR04", null, "الطلب غير موجود"));
            Map("POST", rs + "Requests/InsertFinanceSupportRequest", r => RsSave(r, 1, true));
            Map("POST", rs + "Requests/UpdateFinanceRequest", r => RsSave(r, 1, false));
            Map("POST", rs + "Requests/InsertInformationSupportRequest", r => RsSave(r, 2, true));
            Map("POST", rs + "Requests/UpdateInformationSupportRequest", r => RsSave(r, 2, false));
            Map("POST", rs + "Requests/InsertConsultationSupportRequest", r => RsSave(r, 3, true));
            Map("POST", rs + "Requests/UpdateConsultationSupportRequest", r => RsSave(r, 3, false));
            Map("POST", rs + "Requests/CancelRequest", r => RsCancelOrDelete(r, false));
            Map("POST", rs + "Requests/DeleteRequest", r => RsCancelOrDelete(r, true));
            Map("POST", rs + "Requests/UploadUserAggreement", r =>
            {
                var q = r.Json is JObject body ? RsRequest(body.Value<int>("Id")) : null;
                if (q == null || q["RequestType"]?.Value<int?>("Id") != 2)
                    return Result("ERR04", null, "الطلب غير موجود");
                if (string.IsNullOrWhiteSpace((string)r.Json["UserAgreementFileUrl"]))
                    return Result("ERR02", null, "يجب إرفاق ملف التعهد");
                q["UserAgreementFileUrl"] = r.Json["UserAgreementFileUrl"];
                return Result("OPP00", true);
            });

            // ---- research support lookups and subjects ----
            Map("GET", rs + "Lookups/GetEducationalLevels", r => Result("RES00", RsLookup("EducationalLevels")));
            Map("GET", rs + "Lookups/GetRequiredInformationTypes", r => Result("RES00", RsLookup("RequiredInformationTypes")));
            Map("GET", rs + "Lookups/GetAggrementFileTemplateUrl", r => Result("RES00", RsLookup("AgreementTemplate")));
            Map("GET", rs + "Subjects/GetSubjects", r => RsList(RsLookup("Subjects").Children()));
            Map("GET", rs + "Subjects/GetSubjectsByDomain", r => RsList(RsLookup("Subjects").Where(s => s["Domain"].Value<int>("Id") == RsInt(r, "domainId"))));

            // ---- Shawer consultations ----
            Map("GET", sh + "Lookups/GetCategories", r => Result("RES00", new JArray(ShLookup("Categories")
                .Where(c => c.Value<int>("ParentId") == RsInt(r, "parentId") && c.Value<int>("SubsystemId") == RsInt(r, "subsystemId")))));
            Map("GET", sh + "Consultations/GetConsultations", r => RsList(Store.Table(ShConsultations)
                .Where(c => c.Value<bool?>("IsDeleted") != true
                            && (r.Arg("creatorId") == null || c["CreatedBy"]?.Value<long?>("UserId") == r.Long("creatorId"))
                            && (r.Arg("consultationType") == null || c["Subsystem"]?.Value<int?>("Id") == RsInt(r, "consultationType"))
                            && (RsInt(r, "number") == 0 || c.Value<int>("ID") == RsInt(r, "number"))
                            && (RsInt(r, "status") == 0 || c.Value<int?>("Status") == RsInt(r, "status")))
                .Select(ShView)));
            Map("POST", sh + "Consultations/SaveNewConsultation", r =>
            {
                if (r.Json is not JObject c || ((string)c["Title"])?.Length < 10 || ((string)c["Subject"])?.Length < 50 || c["CreatedBy"]?.Value<long?>("UserId") is null or 0)
                    return Result("ERR02", null, "بيانات الاستشارة غير مكتملة");
                c.Remove("Id"); c.Remove("ID");
                c["Status"] = 1; c["CreatedOn"] = c["LastUpdate"] = DateTime.Now; c["ReadByUser"] = true; c["IsDeleted"] = false;
                var id = (int)Store.Insert(ShConsultations, c);
                ShAction(id, 0, c["CreatedBy"].Value<long>("UserId"), "طلب استشارة جديد");
                return Result("RES00", ShView(c));
            });
            Map("POST", sh + "Consultations/UpdateConsultation", r =>
            {
                var old = r.Json is JObject c ? ShConsultation(c.Value<int>("Id")) : null;
                var status = old?.Value<int?>("Status");
                if (old == null || old["CreatedBy"]?.Value<long?>("UserId") != r.Json["CreatedBy"]?.Value<long?>("UserId") || status is not (1 or 3))
                    return Result("ERR03", null, "لا يمكن تعديل هذه الاستشارة");
                foreach (var key in new[] { "Title", "Subject", "About", "OtherAbout", "Age", "Nationality", "Gender", "Category", "SubCategory", "AdditionalInfo" })
                    old[key] = r.Json[key]?.DeepClone();
                old["CreatedBy"]["Mobile"] = r.Json["CreatedBy"]?["Mobile"];
                old["Status"] = status == 3 ? 4 : 1; old["LastUpdate"] = DateTime.Now;
                return Result("RES02", ShView(old));
            });
            Map("POST", sh + "Consultations/DeleteConsultation", r =>
            {
                var c = ShConsultation(RsInt(r, "id"));
                if (c == null || c.Value<int?>("Status") != 1)
                    return Result("ERR03", null, "لا يمكن حذف هذه الاستشارة");
                c["IsDeleted"] = true;
                return Result("OPP00", true);
            });
            Map("GET", sh + "Consultations/GetRelatedConsultationsCategory", r => RsList(ShLookup("Faq").Where(f => f.Value<int>("CategoryId") == RsInt(r, "categoryId"))));
            Map("GET", sh + "Consultations/GetConsultationReplys", r => RsList(Store.Table(ShReplies)
                .Where(x => x["Consultation"]?.Value<int?>("Id") == RsInt(r, "consultationId")).OrderBy(x => x.Value<int>("ID"))
                .Select(x => { var v = (JObject)x.DeepClone(); v["Id"] = x["ID"]; v["DateToDisplay"] = x.Value<DateTime?>("CreatedOn")?.ToString("yyyy-MM-dd"); return v; })));
            Map("GET", sh + "Consultations/GetActionHistory", r => RsList(Store.Table(ShActions).Where(a => a.Value<int>("ConsultationId") == RsInt(r, "consultationId"))
                .Select(a => { var v = (JObject)a.DeepClone(); v["Id"] = a["ID"]; return v; })));
            Map("GET", sh + "Consultations/IsUserEvaluated", r => Result("RES00", Store.Table(ShEvaluations)
                .Any(e => e["Consultation"]?.Value<int?>("Id") == RsInt(r, "consultationId") && e["User"]?.Value<long?>("UserId") == r.Long("userId"))));
            Map("POST", sh + "Consultations/MakeLastActionReaded", r =>
            {
                var last = Store.Table(ShActions).Where(a => a.Value<int>("ConsultationId") == RsInt(r, "consultationId") && a.Value<int>("ActionId") == RsInt(r, "actionId"))
                    .OrderBy(a => a.Value<int>("ID")).LastOrDefault();
                if (last != null) last["ReadByUser"] = true;
                if (ShConsultation(RsInt(r, "consultationId")) is JObject c) c["ReadByUser"] = true;
                return Result("RES00", last != null);
            });
            Map("POST", sh + "Consultations/SaveConsultationReply", r =>
            {
                var c = r.Json is JObject x ? ShConsultation(x["Consultation"]?.Value<int?>("Id") ?? 0) : null;
                if (c == null || string.IsNullOrWhiteSpace((string)r.Json["Reply"]))
                    return Result("ERR02", null, "بيانات الرد غير مكتملة");
                if (r.Json.Value<int?>("ReplyType") == 2 && c.Value<int?>("Status") != 6)
                    return Result("ERR03", null, "لا يمكن طلب توضيح على هذه الاستشارة");
                var reply = (JObject)r.Json.DeepClone();
                reply.Remove("Id");
                var id = Store.Insert(ShReplies, reply);
                if (reply.Value<int?>("ReplyType") == 2)
                {
                    c["Status"] = 15; c["LastUpdate"] = DateTime.Now;
                    ShAction(c.Value<int>("ID"), 15, reply["ReplyBy"]?.Value<long?>("UserId") ?? 0, (string)reply["Reply"]);
                }
                return Result("OPP00", id);
            });
            Map("POST", sh + "Consultations/AddEvaluation", r =>
            {
                var e = r.Json as JObject;
                var id = e?["Consultation"]?.Value<int?>("Id") ?? 0;
                var user = e?["User"]?.Value<long?>("UserId") ?? 0;
                if (ShConsultation(id) == null || !Store.Table(ShReplies).Any(x => x["Consultation"]?.Value<int?>("Id") == id && x.Value<int?>("ReplyType") == 1))
                    return Result("ERR03", null, "لا يمكن تقييم استشارة لم يرد عليها");
                if (Store.Table(ShEvaluations).Any(x => x["Consultation"]?.Value<int?>("Id") == id && x["User"]?.Value<long?>("UserId") == user))
                    return Result("ERR05", null, "تم تقييم الاستشارة من قبل");
                var row = new JObject { ["Consultation"] = new JObject { ["Id"] = id }, ["User"] = e["User"], ["Consultant"] = e["Consultant"], ["Note"] = e["Note"] };
                foreach (var key in new[] { "SelectedSpeed", "SelectedQuality", "SelectedSimple", "SelectedComplete" })
                    row[key] = e[key]?.Type == JTokenType.Object ? e[key]["Id"] ?? e[key]["ID"] : null;
                Store.Insert(ShEvaluations, row);
                return Result("OPP00", true);
            });
        }
    }
}
