// Routes of the innovation competition (Ibda): registration, the project form, its completion
// files and the committee's review, judging, the central exhibition, volunteers and winners.
// Everything is answered from the tables below; lookups come from data/ibda-*.json.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        const string IbdaProjects = "ibda-projects", IbdaRegs = "ibda-registrations", IbdaFiles = "ibda-user-files",
            IbdaAnswers = "ibda-phase2-answers", IbdaReleases = "ibda-releases", IbdaJudges = "ibda-arbitrators",
            IbdaAssign = "ibda-assignments", IbdaArbitrations = "ibda-arbitrations", IbdaEvaluations = "ibda-evaluations",
            IbdaVolunteers = "ibda-volunteers", IbdaRoles = "ibda-system-users", IbdaSettings = "ibda-settings";

        JToken IbdaLookup(string name) => Store.Data("ibda-lookups")[name];
        bool IbdaSetting(string name) => Store.Table(IbdaSettings).Any(s => s.Value<bool?>(name) == true);
        static int IbdaInt(BackendRequest r, string name) => int.TryParse(r.Arg(name), out var v) ? v : -1;
        static object Found(IEnumerable<JToken> rows) { var list = new JArray(rows); return Result(list.Count > 0 ? "RES00" : "RES-1", list); }
        JObject IbdaProject(long id) => Store.Find(IbdaProjects, "ProjectID", id);
        IEnumerable<JObject> IbdaProjectsOf(long userId) => Store.Table(IbdaProjects).Where(p => p.Value<long>("userId") == userId);
        JObject IbdaJudge(long userId) => Store.Find(IbdaJudges, "UserID", userId);

        /// <summary>The project with the lookup names and counts that its readers show.</summary>
        JObject IbdaProjectView(JObject p)
        {
            var v = (JObject)p.DeepClone();
            var domain = IbdaLookup("Domains").FirstOrDefault(d => d.Value<int>("ProjectDomainId") == p.Value<int>("ProjectDomainID"));
            v["ProjectDomainName"] = domain?["ArabicName"]; v["ConcatProjectDomainName"] = domain?["ConcatName"];
            v["ProjectDomainDetailName"] = IbdaLookup("DomainDetails").FirstOrDefault(d => d["ProjectDomainDetailID"].ToString() == p["ProjectDomainDetailID"]?.ToString())?["ArabicName"];
            v["ProjectStatusName"] = IbdaLookup("ProjectStatuses").FirstOrDefault(s => s.Value<int>("ID") == p.Value<int>("ProjectStatusID"))?["ArabicName"];
            var school = Store.Data("Schools").FirstOrDefault(s => s["ID"].ToString() == Store.Find(IbdaRegs, "UserID", p["userId"])?["SchoolID"]?.ToString());
            v["EducationRegionName"] = Store.Data("EducationAdministrations").FirstOrDefault(a => a["ID"].ToString() == school?["EducationAdministrationID"]?.ToString())?["ArabicName"];
            v["IsUserProjectFileSaved"] = Store.Table(IbdaFiles).Any(f => f.Value<long>("ProjectID") == p.Value<long>("ProjectID"));
            v["ArbitratorTotalEvaluations"] = Store.Table(IbdaArbitrations).Count(a => a["Project"]?.Value<long>("ProjectID") == p.Value<long>("ProjectID") && a["ArbitrationStatus"]?.Value<int>("Id") == 2);
            return v;
        }

        /// <summary>The questions of a type with IsSelected set from the answer ids given.</summary>
        IEnumerable<JToken> IbdaQuestions(Func<string, bool> type, ICollection<int> selected) =>
            Store.Data("ibda-questions").Where(q => type(q.Value<string>("QuestionType"))).Select(q =>
            {
                var c = (JObject)q.DeepClone();
                foreach (var a in c["QuestionAnswers"]) a["IsSelected"] = selected.Contains(a.Value<int>("AnswerID"));
                return (JToken)c;
            });

        static List<int> IbdaIds(params string[] lists) => lists.Where(s => !string.IsNullOrWhiteSpace(s))
            .SelectMany(s => s.Split(',')).Select(s => int.TryParse(s.Trim(), out var i) ? i : 0).Where(i => i > 0).ToList();

        List<int> IbdaPhase2(long projectId) => Store.Table(IbdaAnswers).Where(a => a.Value<long>("ProjectID") == projectId).Select(a => a.Value<int>("AnswerID")).ToList();

        object IbdaJudgeProjects(Func<JObject, bool> filter) => Result("RES00", new JArray(Store.Table(IbdaProjects).Where(filter).Select(IbdaProjectView)));

        [Routes]
        void MapIbda()
        {
            // ---- registration ----
            Map("GET", "/Ibda/api/Registeration/IsRegisterationClosed", r => Result("RES00", IbdaSetting("RegistrationClosed")));
            Map("GET", "/Ibda/api/Registeration/isValidUser", r => r.Long("userId") > 0 ? Result("RES00", "") : Result("RES-401", null, "غير مصرح بالدخول فى هذه الخدمة"));
            Map("GET", "/Ibda/api/RegisterationV2/GetNewRegistrationDataV2", r => Found(Store.Table(IbdaRegs).Where(x => x.Value<long>("UserID") == r.Long("userId"))));
            Map("POST", "/Ibda/api/RegisterationV2/NewSaveRegisterationV2", r =>
            {
                if (IbdaSetting("RegistrationClosed")) return Result("ERR00", null, "عفواً انتهت فترة التسجيل");
                if (Store.Find(IbdaRegs, "UserID", r.Long("pUserID")) != null) return Result("RES-2", null, "تم تسجيلكم من قبل");
                var reg = new JObject { ["UserID"] = r.Long("pUserID") };
                Store.Insert(IbdaRegs, reg);
                return Result("OPP00", reg);
            });
            Map("POST", "/Ibda/api/Registeration/SaveRegisteration", r =>
            {
                if (IbdaSetting("RegistrationClosed")) return Result("ERR00", null, "عفواً انتهت فترة التسجيل");
                var reg = Store.Find(IbdaRegs, "UserID", r.Long("pUserID")) ?? new JObject { ["UserID"] = r.Long("pUserID") };
                foreach (var q in r.Query) reg[q.Key.StartsWith("p") ? q.Key.Substring(1) : q.Key] = q.Value;
                reg["UserID"] = r.Long("pUserID");
                reg["RegistrationId"] = Store.Insert(IbdaRegs, reg);
                return Result("OPP00", reg["RegistrationId"]);
            });
            Map("GET", "/Ibda/api/Registeration/GetRegisteration", r => Found(Store.Table(IbdaRegs).Where(x => x.Value<long>("UserID") == r.Long("userId") && x["SchoolID"] != null).Select(x =>
            {
                // The names the edit form shows: the school's administration and region, the class's grade, the city and the kinship.
                JObject Row(JToken rows, object id) => rows.OfType<JObject>().FirstOrDefault(o => o["ID"]?.ToString() == id?.ToString());
                var school = Row(Store.Data("Schools"), x["SchoolID"]); var admin = Row(Store.Data("EducationAdministrations"), school?["EducationAdministrationID"]);
                var area = Row(Store.Data("Areas"), admin?["AreaID"]); var cls = Row(IbdaLookup("Classes"), x["ClassID"]); var kinship = Row(Store.Data("KinshipTypes"), x["GurdianKinshipTypeID"]);
                return new JObject
                {
                    ["RegistrationId"] = x["ID"], ["UserId"] = x["UserID"], ["SchoolId"] = x["SchoolID"], ["SchoolName"] = school?["ArabicName"], ["ClassId"] = x["ClassID"], ["ClassName"] = cls?["ArabicName"],
                    ["School_Eduction_Grade_ID"] = cls?["LevelID"] ?? 0, ["CityId"] = x["cityId"], ["CityName"] = Row(Store.Data("Cities"), x["cityId"])?["ArabicName"],
                    ["AreaId"] = area?["ID"] ?? 0, ["AreaName"] = area?["ArabicName"], ["EducationRegionsId"] = admin?["ID"] ?? 0, ["EducationRegionsName"] = admin?["ArabicName"],
                    ["MobileNumber"] = x["MobileNumber"], ["HomePhoneNumber"] = x["PhoneNumber"], ["GurdianName"] = x["GurdianName"], ["GurdianKinshipTypeId"] = x["GurdianKinshipTypeID"],
                    ["GurdianKinshipType"] = kinship, ["GurdianMobileNumber"] = x["GurdianMobileNumber"], ["GurdianEmailAddress"] = x["GurdianEmailAddress"]
                };
            })));

            // ---- the project form ----
            Map("GET", "/Ibda/api/Projects/IsProjectRegisterationClosed", r => Result("RES00", IbdaSetting("ProjectRegistrationClosed")));
            Map("GET", "/Ibda/api/Projects/IsProjectRegisterationClosedByUserId", r => Result("RES00", IbdaSetting("ProjectRegistrationClosed")));
            Map("GET", "/Ibda/api/Projects/IsCloseProjectPhase2", r => Result("RES00", IbdaSetting("Phase2Closed")));
            Map("GET", "/Ibda/api/ProjectsV2/GetProjectData", r =>
            {
                long pid = r.Long("pProjectID"), uid = r.Long("pUserID");
                return Found(Store.Table(IbdaProjects).Where(p => pid > 0 ? p.Value<long>("ProjectID") == pid : p.Value<long>("userId") == uid).Select(IbdaProjectView));
            });
            Map("GET", "/Ibda/api/ProjectsV2/GetProjectAttacheFiles", r => Found((IbdaProject(r.Long("pProjectID"))?["projectAttachmentList"] as JArray)?.ToList() ?? new List<JToken>()));
            Func<BackendRequest, object> saveProject = r =>
            {
                var p = (JObject)r.Json;
                var old = IbdaProject(p.Value<long>("ProjectID"));
                if (old == null && IbdaProjectsOf(p.Value<long>("userId")).Any()) old = IbdaProjectsOf(p.Value<long>("userId")).First();
                if (old == null && IbdaSetting("ProjectRegistrationClosed")) return Result("ERR00", null, "عفواً التسجيل في المشروع غير متاح الآن");
                if (old != null && old.Value<bool>("IsSend") && r.Method == "PUT" && !Store.Table(IbdaReleases).Any(x => x.Value<long>("ProjectId") == old.Value<long>("ProjectID") && x.Value<int>("ReleaseState") == 1))
                    return Result("ERR00", null, "لا يمكن التعديل على مشروع تم إرساله");
                p["ID"] = p["ProjectID"] = old?.Value<long>("ProjectID") ?? 0;
                var id = Store.Insert(IbdaProjects, p);
                p["ProjectID"] = id;
                p["ProjectCode"] = old?["ProjectCode"] ?? $"IB{id:D5}";
                p["ProjectDate"] = old?["ProjectDate"] ?? DateTime.Today.ToString("yyyy-MM-dd");
                p["ProjectStartDate"] = DateTime.Parse((string)p["ProjectStartDate"], System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");   // kept as a date, answered in the portal's form
                p["ProjectStatusID"] = old != null && old.Value<int>("ProjectStatusID") > 1 ? old["ProjectStatusID"] : p.Value<bool>("IsSend") ? 11 : 1;
                if (p.Value<bool>("IsSend")) p["SendDate"] = old?["SendDate"] ?? DateTime.Today.ToString("yyyy-MM-dd");
                return Result("OPP00", IbdaProjectView(p));
            };
            Map("POST", "/Ibda/api/ProjectsV2/InsertProject", saveProject);
            Map("PUT", "/Ibda/api/ProjectsV2/UpdateProject", saveProject);
            Map("GET", "/Ibda/api/Lookups/GetProjectDomains", r => Result("RES00", IbdaLookup("Domains")));
            Map("GET", "/Ibda/api/Lookups/GetProjectDomainDetails", r => Result("RES00", new JArray(IbdaLookup("DomainDetails").Where(d => d.Value<long>("ProjectDomainID") == r.Long("domainId")))));
            Map("GET", "/Ibda/api/Lookups/GetSummerPrograms", r => Result("RES00", IbdaLookup("SummerPrograms")));
            Map("GET", "/Ibda/api/Lookups/GetEducationRegions", r => Result("RES00", new JArray(IbdaLookup("EducationRegions").Select(x => new JObject { ["Id"] = x["ID"], ["Name"] = x["ArabicName"], ["ArabicName"] = x["ArabicName"], ["ID"] = x["ID"] }))));
            Map("GET", "/Ibda/api/Projects/GetProjectTemplateData", r => Found(IbdaLookup("FileTemplates").Select(t => new JObject { ["FilePath"] = t["ArabicFilePath"], ["EnglishFilePath"] = t["EnglishFilePath"], ["FileName"] = t["ArabicName"], ["IsSend"] = IbdaProject(r.Long("pProjectID"))?.Value<bool>("IsSend") ?? false })));
            Map("GET", "/Ibda/api/Projects/GetProjecQuestiontData", r =>
            {
                var p = IbdaProject(r.Long("data"));
                return Result("RES00", new JArray(IbdaQuestions(t => t != "IQT01", IbdaIds(p?.Value<string>("QuestinAnswer"), p?.Value<string>("SurveyAnswer")))));
            });
            Map("GET", "/Ibda/api/Helpers/GetEncryptData", r => Result("OPP00", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(r.Arg("text") ?? ""))));
            Map("POST", "/IbdaArbitration/api/ProjectsReleases/SearchProjectsReleases", r =>
            {
                var o = r.Json;
                var list = Store.Table(IbdaReleases).Where(x => (o.Value<long>("projectId") <= 0 || x.Value<long>("ProjectId") == o.Value<long>("projectId"))
                                                           && (o.Value<int>("releaseStatusId") <= 0 || x.Value<int>("ReleaseState") == o.Value<int>("releaseStatusId"))).ToList();
                return new JObject { ["List"] = new JArray(list), ["Success"] = true, ["ResultPaging"] = new JObject { ["RecordsTotal"] = list.Count, ["RecordsFiltered"] = list.Count } };
            });
            Map("POST", "/IbdaArbitration/api/ProjectsReleases/UpdateProjectReleaseStatus", r =>
            {
                var release = Store.Find(IbdaReleases, "Id", r.Json.Value<long>("releaseId"));
                if (release == null) return new JObject { ["Success"] = false, ["Message"] = "release not found" };
                release["ReleaseState"] = r.Json["releaseStatusId"]; release["ModifiedBy"] = r.Json["modifiedBy"]; release["Modified"] = r.Json["modifiedOn"];
                return new JObject { ["List"] = new JArray(release), ["Success"] = true };
            });

            // ---- completing the project: questions, files, committee review ----
            Map("GET", "/Ibda/api/CompleteProjects/GetProjectData", r =>
            {
                long pid = r.Long("projectId"), uid = r.Long("userId");
                return Found(Store.Table(IbdaProjects).Where(p => (pid <= 0 || p.Value<long>("ProjectID") == pid) && (uid <= 0 || p.Value<long>("userId") == uid)).Select(IbdaProjectView));
            });
            Map("GET", "/Ibda/api/CompleteProjects/GetProjecQuestiontData", r => Found(IbdaQuestions(t => t == "IQT01", IbdaPhase2(r.Long("projectId")))));
            Map("GET", "/Ibda/api/CompleteProjects/GetProjectAnswerData", r =>
            {
                var p = IbdaProject(r.Long("projectId"));
                var ids = IbdaIds(p?.Value<string>("QuestinAnswer"), p?.Value<string>("SurveyAnswer"));
                ids.AddRange(IbdaPhase2(r.Long("projectId")));
                return Found(IbdaQuestions(t => true, ids).SelectMany(q => q["QuestionAnswers"]).Where(a => a.Value<bool>("IsSelected")));
            });
            Map("POST", "/Ibda/api/CompleteProjects/UpdateProjectPhase2", r =>
            {
                var o = r.Json; var p = IbdaProject(o.Value<long>("ProjectId"));
                if (p == null || IbdaSetting("Phase2Closed")) return Result("ERR00", null, "لا يمكن التعديل على بيانات المشروع الآن");
                Store.Table(IbdaAnswers).RemoveAll(a => a.Value<long>("ProjectID") == p.Value<long>("ProjectID"));
                foreach (var a in o["QuestionsAnswers"]) Store.Insert(IbdaAnswers, new JObject { ["ProjectID"] = p["ProjectID"], ["AnswerID"] = int.Parse((string)a) });
                p["ProjectStatusID"] = o["ProjectStatusId"];
                return Result("OPP00", p["ProjectID"]);
            });
            Map("GET", "/Ibda/api/CompleteProjects/GetProjectFileTemplate", r => Result("RES00", IbdaLookup("FileTemplates")));
            Map("POST", "/Ibda/api/CompleteProjects/SaveUserProjectFile", r =>
            {
                var o = r.Json; var p = IbdaProject(o.Value<long>("ProjectID"));
                if (p == null || p.Value<long>("userId") != o.Value<long>("UserID")) return Result("ERR00", null, "المشروع غير موجود");
                foreach (JObject f in o["UserAttachment"])
                {
                    if (o.Value<bool>("IsUpdated"))   // a returned file is replaced by the new upload
                        Store.Table(IbdaFiles).RemoveAll(x => x.Value<long>("ProjectID") == p.Value<long>("ProjectID") && x.Value<string>("AttachmentTypeCode") == f.Value<string>("AttachmentTypeCode") && x.Value<string>("StatusCode") == "AST04");
                    f["ID"] = 0; f["ProjectID"] = p["ProjectID"]; f["StatusCode"] = "AST01"; f["StatusName"] = "قيد المراجعة"; f["IsDeleted"] = false;
                    Store.Insert(IbdaFiles, f);
                }
                p["ProjectStatusID"] = 14;
                return Result("OPP00", p["ProjectID"]);
            });
            Map("GET", "/Ibda/api/CompleteProjects/GetUserProjectFile", r => Found(Store.Table(IbdaFiles).Where(f => f.Value<long>("ProjectID") == r.Long("projectId")
                && (r.Long("userId") <= 0 || IbdaProject(r.Long("projectId"))?.Value<long>("userId") == r.Long("userId")))
                .Select(f => new JObject(f) { ["ProjectFileArURL"] = IbdaLookup("FileTemplates").FirstOrDefault(t => t["FileID"].ToString() == (string)f["AttachmentTypeCode"])?["ArabicFilePath"] })));
            Map("POST", "/Ibda/api/CompleteProjects/IsDeleted", r =>
            {
                var f = Store.Find(IbdaFiles, "ID", r.Long("userProjectFileId"));
                if (f == null) return Result("ERR00", null, "الملف غير موجود");
                f["IsDeleted"] = true; f["AttachmentRejectReason"] = r.Arg("rejectReason"); f["StatusCode"] = "AST04"; f["StatusName"] = "معاد"; f["ModifiedBy"] = r.Long("modifiedBy");
                return Result("OPP00", f["ID"]);
            });
            Map("POST", "/Ibda/api/CompleteProjects/UpdateProjectStatus", r =>
            {
                var p = IbdaProject(r.Long("projectId"));
                if (p == null) return Result("ERR00", null, "المشروع غير موجود");
                var status = IbdaInt(r, "projectStatusId");
                p["ProjectStatusID"] = status; p["ProjectArbitratorNote"] = r.Arg("notes");
                if (status == 17) foreach (var f in Store.Table(IbdaFiles).Where(f => f.Value<long>("ProjectID") == p.Value<long>("ProjectID") && f.Value<string>("StatusCode") == "AST01")) { f["StatusCode"] = "AST02"; f["StatusName"] = "منشور"; }
                return Result("OPP00", p["ProjectID"]);
            });
            Map("GET", "/Ibda/api/ScientificCommittees/GetProjectAssignForScientificCommittee", r =>
                Store.Find(IbdaRoles, "UserID", r.Long("userId"))?.Value<int>("RoleID") != 11 ? Result("RES-401", null, "غير مصرح")
                : Found(Store.Table(IbdaProjects).Where(p => p.Value<int>("ProjectStatusID") >= 14 && p.Value<int>("ProjectStatusID") <= 17
                    && (string.IsNullOrEmpty(r.Arg("projectCode")) || p.Value<string>("ProjectCode") == r.Arg("projectCode")) && (IbdaInt(r, "projectDomainId") <= 0 || p.Value<int>("ProjectDomainID") == IbdaInt(r, "projectDomainId"))).Select(IbdaProjectView)));

            // ---- roles ----
            Map("GET", "/Ibda/api/Lookups/GetSystemUsers", r => Found(Store.Table(IbdaRoles).Where(x => x.Value<long>("UserID") == r.Long("userID"))));
            Map("GET", "/Ibda/api/Arbitration/IsArbitrator", r => IbdaJudge(r.Long("userId")) is JObject j && !j.Value<bool>("IsAdmin") ? Result("RES00", j) : Result("RES-1", null));
            Map("GET", "/Ibda/api/Arbitration/IsArbitratorAdmin", r => IbdaJudge(r.Long("userId")) is JObject j && j.Value<bool>("IsAdmin") ? Result("RES00", j) : Result("RES-1", null));
            Map("GET", "/Ibda/api/Arbitration/GetArbitrators", r => Found(Store.Table(IbdaJudges).Where(j => !j.Value<bool>("IsAdmin") && j.Value<int>("EducationRegionArbitrationCommitteeID") == IbdaInt(r, "arbitrationCommitteeId")
                && (r.Arg("domainId") == null || j.Value<int>("ProjectDomainID") == IbdaInt(r, "domainId")))));

            // ---- judging ----
            Map("GET", "/Ibda/api/Projects/GetProjectsForArbitratorAdmins", r => IbdaJudgeProjects(p =>
                p.Value<bool>("IsSend") && (string.IsNullOrEmpty(r.Arg("projectCode")) || p.Value<string>("ProjectCode") == r.Arg("projectCode"))
                && (r.Arg("projectDomainID") == null || IbdaInt(r, "projectDomainID") <= 0 || p.Value<int>("ProjectDomainID") == IbdaInt(r, "projectDomainID"))
                && (r.Arg("assignStatus") == null || Store.Table(IbdaAssign).Any(a => a.Value<long>("ProjectID") == p.Value<long>("ProjectID")) == (r.Arg("assignStatus") == "1"))));
            Map("GET", "/Ibda/api/Projects/GetProjectAssignForArbitrator", r => IbdaJudgeProjects(p =>
                Store.Table(IbdaAssign).Any(a => a.Value<long>("ProjectID") == p.Value<long>("ProjectID") && a.Value<long>("UserID") == r.Long("arbitratorUserID"))
                && (string.IsNullOrEmpty(r.Arg("projectCode")) || p.Value<string>("ProjectCode") == r.Arg("projectCode"))
                && (r.Arg("projectDomainID") == null || IbdaInt(r, "projectDomainID") <= 0 || p.Value<int>("ProjectDomainID") == IbdaInt(r, "projectDomainID"))));
            Map("GET", "/Ibda/api/CompleteProjects/GetAssignProjectForArbitratorCount", r =>
            {
                var mine = Store.Table(IbdaAssign).Where(a => a.Value<long>("UserID") == r.Long("arbitratorUserId")).ToList();
                int Status(JObject a) => Store.Table(IbdaArbitrations).FirstOrDefault(x => x["Project"]?.Value<long>("ProjectID") == a.Value<long>("ProjectID") && x["Arbitrator"]?.Value<long>("UserID") == a.Value<long>("UserID"))?["ArbitrationStatus"]?.Value<int>("Id") ?? 0;
                return Result("RES00", new JArray(new JObject
                {
                    ["TotalArbitratorProjectCount"] = mine.Count, ["TotalAssignedProjectCount"] = mine.Count(a => Status(a) == 0),
                    ["TotalUnderAbitrationProjectCount"] = mine.Count(a => Status(a) == 1), ["TotalAbitratedProjectCount"] = mine.Count(a => Status(a) == 2)
                }));
            });
            Func<long, long, long, object> assign = (judgeId, projectId, by) =>
            {
                var judge = Store.Find(IbdaJudges, "EducationRegionArbitratorID", judgeId);
                var p = IbdaProject(projectId);
                if (judge == null || p == null) return "لم يتم العثور على المحكم أو المشروع";
                Store.Insert(IbdaAssign, new JObject { ["ProjectID"] = projectId, ["UserID"] = judge["UserID"], ["EducationRegionArbitratorID"] = judgeId, ["CreatedBy"] = by });
                p["ProjectStatusID"] = 4;
                return null;
            };
            Map("POST", "/Ibda/api/Arbitration/AssignProjectsToArbitrator", r =>
            {
                var errors = r.Json.Select(id => assign(r.Long("educationRegionArbitratorID"), long.Parse((string)id), r.Long("currentUserID"))).Where(e => e != null).ToList();
                return errors.Any() ? Result("ERR00", null, (string)errors[0]) : Result("OPP00", r.Json);
            });
            Map("POST", "/Ibda/api/Arbitration/ReAssignProjectsToArbitrator", r =>
            {
                Store.Table(IbdaAssign).RemoveAll(a => a.Value<long>("ProjectID") == r.Long("selectedProjectID"));
                var error = assign(r.Long("educationRegionArbitratorID"), r.Long("selectedProjectID"), r.Long("currentUserID"));
                return error != null ? Result("ERR00", null, (string)error) : Result("OPP00", r.Long("selectedProjectID"));
            });
            Map("GET", "/Ibda/api/Arbitration/GetProjectArbitration", r =>
            {
                long pid = r.Long("projectID"), uid = r.Long("userId");
                var saved = Store.Table(IbdaArbitrations).FirstOrDefault(x => x["Project"]?.Value<long>("ProjectID") == pid && (uid == -1 || x["Arbitrator"]?.Value<long>("UserID") == uid));   // -1: the project's arbitration, whoever judged it
                if (saved == null && !Store.Table(IbdaAssign).Any(a => a.Value<long>("ProjectID") == pid && a.Value<long>("UserID") == uid)) return Result("RES-1", null);
                var answer = (JObject)(saved?.DeepClone() ?? new JObject { ["Project"] = new JObject { ["ProjectID"] = pid } });
                if (saved != null) answer["Arbitrator"] = IbdaJudge(saved["Arbitrator"].Value<long>("UserID"))?.DeepClone() ?? saved["Arbitrator"];
                var results = saved?["ArbitrationData"] as JArray ?? new JArray();
                answer["ArbitratorProjectCriteriaResults"] = new JArray(IbdaLookup("Criteria").Select(c =>
                {
                    var res = results.FirstOrDefault(x => x.Value<int>("CriteriaID") == c.Value<int>("ArbitrationCriteriaID"));
                    var o = (JObject)c.DeepClone();
                    o["ArbitratorProjectCriteriaResultID"] = res == null ? 0 : c.Value<int>("ArbitrationCriteriaID");
                    o["Degree"] = res?["Degree"] ?? 0; o["CriteriaNotes"] = res?["CriteriaNotes"]; o["UserID"] = uid;
                    return o;
                }));
                return Result("RES00", answer);
            });
            Map("POST", "/Ibda/api/Arbitration/ArbitrateProjects", r =>
            {
                var a = (JObject)r.Json;
                long pid = a["Project"].Value<long>("ProjectID"), uid = a["Arbitrator"].Value<long>("UserID");
                if (!Store.Table(IbdaAssign).Any(x => x.Value<long>("ProjectID") == pid && x.Value<long>("UserID") == uid)) return Result("ERR00", null, "المشروع غير مسند إليك");
                var old = Store.Table(IbdaArbitrations).FirstOrDefault(x => x["Project"]?.Value<long>("ProjectID") == pid && x["Arbitrator"]?.Value<long>("UserID") == uid);
                if (old?["ArbitrationStatus"]?.Value<int>("Id") == 2) return Result("ERR00", null, "تم إرسال التحكيم");
                a["ID"] = old?["ID"] ?? 0;
                Store.Insert(IbdaArbitrations, a);
                IbdaProject(pid)["ProjectStatusID"] = a["ArbitrationStatus"].Value<int>("Id") == 2 ? 6 : 5;
                return Result("OPP00", a);
            });
            Map("GET", "/Ibda/api/Ibdaa/GetArbitrationCriteriaOptions", r => Result("RES00", IbdaLookup("CriteriaOptions")));
            Map("GET", "/Ibda/api/Ibdaa/GetArbitratorCriteriaResultsByProjectID", r => Found(Store.Table(IbdaArbitrations).Where(x => x["Project"]?.Value<long>("ProjectID") == r.Long("projectId"))
                .SelectMany(x => x["ArbitrationData"].Select(d => (JToken)new JObject { ["ArbitrationCriteriaID"] = d["CriteriaID"], ["Degree"] = d["Degree"], ["CriteriaNotes"] = d["CriteriaNotes"],
                    ["Type"] = IbdaLookup("Criteria").First(c => c.Value<int>("ArbitrationCriteriaID") == d.Value<int>("CriteriaID"))["Type"], ["UserID"] = x["Arbitrator"]["UserID"] }))));

            // ---- central exhibition ----
            Map("GET", "/Ibda/api/CentralExhibition/GetProjectsForFinalArbitrationForEvaluatorOfCentralExhibition", r => Found(Store.Table(IbdaProjects)
                .Where(p => (p.Value<int>("ProjectStatusID") == 17 || p.Value<int>("ProjectStatusID") == 18) && (IbdaInt(r, "projectDomainId") <= 0 || p.Value<int>("ProjectDomainID") == IbdaInt(r, "projectDomainId"))
                    && (string.IsNullOrEmpty(r.Arg("projectCode")) || p.Value<string>("ProjectCode") == r.Arg("projectCode"))).Select(IbdaProjectView)));
            Map("GET", "/Ibda/api/CentralExhibition/GetCentralExhibitionEvaluationType", r => Result("RES00", new JArray(IbdaLookup("EvaluationTypes").Select(x => new JObject { ["Id"] = x["ID"], ["Name"] = x["ArabicName"], ["ArabicName"] = x["ArabicName"] }))));
            Map("GET", "/Ibda/api/CentralExhibition/GetProjectEvaluatorOfCentralExhibitionAssignProjects", r =>
                Store.Find(IbdaEvaluations, "ProjectID", r.Long("projectId")) is JObject e ? Result("RES00", e) : Result("RES-1", null));
            Map("POST", "/Ibda/api/CentralExhibition/SaveEvaluatorOfCentralExhibition", r =>
            {
                var p = IbdaProject(r.Long("projectId"));
                var old = Store.Find(IbdaEvaluations, "ProjectID", r.Long("projectId"));
                if (p == null || Store.Find(IbdaRoles, "UserID", r.Long("currentUserId"))?.Value<int>("RoleID") != 12) return Result("ERR00", null, "غير مصرح");
                if (old != null && old.Value<bool>("IsFinal")) return Result("ERR00", null, "تم إرسال التقييم");
                var e = new JObject
                {
                    ["ID"] = old?["ID"] ?? 0, ["ProjectID"] = p["ProjectID"], ["EvaluatorUserID"] = r.Long("evaluatorUserId"), ["StatusID"] = IbdaInt(r, "statusId"), ["IsFinal"] = r.Arg("isFinal") == "true",
                    ["EvaluatorOfCentralExhibitionNote"] = r.Arg("note"), ["EvaluatorOfCentralExhibitionNoteForStudent"] = r.Arg("noteForStudent"),
                    ["CentralExhibitionEvaluationType"] = new JObject { ["ID"] = IbdaInt(r, "evaluationTypeId") }
                };
                Store.Insert(IbdaEvaluations, e);
                if (e.Value<bool>("IsFinal")) p["ProjectStatusID"] = 18;
                return Result("OPP00", e["ID"]);
            });

            // ---- volunteers ----
            Map("GET", "/Ibda/api/Volunteer/GetVolunteerArbitrator", r =>
                Store.Table(IbdaVolunteers).FirstOrDefault(v => v["ArbitratorPersonalInformation"]?.Value<long>("UserId") == r.Long("userId")) is JObject v ? Result("RES00", v) : Result("RES-1", null));
            Map("POST", "/Ibda/api/Volunteer/SaveRegisteration", r =>
            {
                var v = (JObject)r.Json; var uid = v["ArbitratorPersonalInformation"]?.Value<long>("UserId") ?? 0;
                if (uid <= 0) return Result("RES-20", null, "يرجى إكمال جميع الحقول المطلوبة");
                if (Store.Table(IbdaVolunteers).Any(x => x["ArbitratorPersonalInformation"]?.Value<long>("UserId") == uid)) return Result("RES-2", null, "تم التسجيل من قبل");
                v["ID"] = 0; v["Id"] = Store.Insert(IbdaVolunteers, v);
                return Result("OPP00", v["Id"]);
            });

            // ---- winners ----
            Map("GET", "/Ibda/api/Lookups/GetYears", r => Result("RES00", IbdaLookup("Years")));
            Map("GET", "/Ibda/api/Winners/GetWinners", r => Found(Store.Table("ibda-winners").Where(w => w.Value<long>("YearID") == r.Long("YearID")).OrderBy(w => w.Value<int>("Order"))));
        }
    }
}
