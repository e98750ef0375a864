// Routes of the identification and nomination program (Taarrof): the nomination checks of
// RegisterationV2, the registration and its Qiyas account and sign-on token, and the older
// registration service with its questionnaires. Who is nominated, with which type and class, and
// which types are open come from data/taarrof-*.json; registrations and Qiyas accounts are kept.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        const string TaarrofNominations = "taarrof-nominations", TaarrofRegs = "taarrof-registrations",
            TaarrofOldRegs = "taarrof-old-registrations", TaarrofQiyas = "taarrof-qiyas-accounts", TaarrofAccelerated = "taarrof-accelerated";

        JObject TaarrofNomination(BackendRequest r) => Store.Find(TaarrofNominations, "UserId", r.Long("userId"));
        bool TaarrofTypeOpen(long type) => Store.Data("taarrof-settings")["OpenNominationTypes"].Values<long>().Contains(type);
        static long TaarrofRegUser(JObject reg) => reg["UserId"]?.Value<long?>("UserId") ?? reg["UserId"]?.Value<long?>("ID") ?? 0;

        static JObject TaarrofSave(List<JObject> table, JObject reg)
        {
            lock (table)
            {
                var id = reg.Value<int?>("Id") ?? 0;
                if (id == 0) reg["Id"] = id = table.Select(x => x.Value<int>("Id")).DefaultIfEmpty(0).Max() + 1;
                table.RemoveAll(x => x.Value<int>("Id") == id);
                table.Add(reg);
                return reg;
            }
        }

        [Routes]
        void MapTaarrof()
        {
            Map("GET", "*/api/RegisterationV2/CheckNominationType", r =>
            {
                var n = TaarrofNomination(r);
                return n == null ? Result("ERR01", -1, "لا يوجد ترشيح لهذا المستخدم") : Result("OPP00", n["NomType"]);
            });
            Map("GET", "*/api/RegisterationV2/CheckNominationClass", r =>
            {
                var n = TaarrofNomination(r);
                return n?["NominationClassID"] == null || n.Value<long>("NomType") != r.Long("nomType")
                    ? Result("ERR01", -1, "لا يوجد صف مرشح له") : Result("OPP00", n["NominationClassID"]);
            });
            Map("GET", "*/api/RegisterationV2/CheckRegisterationOpenSettingsForUser", r =>
                TaarrofTypeOpen(r.Long("nomType")) && TaarrofNomination(r) != null
                    ? Result("CHK01", true) : Result("CHK00", false, "التسجيل مغلق"));
            Map("GET", "*/api/RegisterationV2/GetAcceleratedStudentByUserId", r =>
            {
                var a = Store.Find(TaarrofAccelerated, "UserId", r.Long("userId"));
                return a == null ? Result("RES-1", null) : Result("OPP00", new JObject { ["ID"] = a["ID"], ["Student"] = new JObject { ["UserId"] = a["UserId"], ["ClassName"] = a["ClassName"] } });
            });
            Map("GET", "*/api/RegisterationV2/GetRegisteration", r =>
            {
                var reg = Store.Table(TaarrofRegs).FirstOrDefault(x => TaarrofRegUser(x) == r.Long("userId"));
                return reg == null ? Result("RES-1", null) : Result("RES00", reg);
            });
            Map("POST", "*/api/RegisterationV2/SaveRegisterationFromAngular", r =>
            {
                var reg = (JObject)r.Json;
                if (!TaarrofTypeOpen(reg.Value<long?>("NomType") ?? 0)) return Result("ERR02", null, "التسجيل مغلق");
                var old = Store.Table(TaarrofRegs).FirstOrDefault(x => TaarrofRegUser(x) == TaarrofRegUser(reg));
                if (old != null) reg["Id"] = old["Id"];
                return Result("OPP00", TaarrofSave(Store.Table(TaarrofRegs), reg)["Id"]);
            });
            Map("GET", "*/api/RegisterationV2/CheckQiyasAccount", r =>
                Store.Find(TaarrofQiyas, "UserId", r.Long("userId")) != null ? Result("RES00", true) : Result("RES-1", false));
            Map("POST", "*/api/RegisterationV2/CreateQiyasAccount", r =>
            {
                if (!Store.Table(TaarrofRegs).Any(x => TaarrofRegUser(x) == r.Long("userId")))
                    return Result("ERR01", null, "لا يوجد تسجيل");
                Store.Insert(TaarrofQiyas, new JObject { ["UserId"] = r.Long("userId") });
                return Result("OPP00", true);
            });
            Map("GET", "*/api/RegisterationV2/GetQiyasSSOToken", r =>
            {
                var account = Store.Find(TaarrofQiyas, "UserId", r.Long("userId"));
                return account == null ? Result("ERR01", null, "لا يوجد حساب في قياس")
                    : Result("OPP00", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"qiyas:{account["UserId"]}:{account["ID"]}")));
            });

            // The older registration service (teacher nominations and the landing view).
            Map("POST", "*/Taarrof/api/Registeration/SaveRegisteration", r =>
                Result("OPP00", TaarrofSave(Store.Table(TaarrofOldRegs), (JObject)r.Json)["Id"]));
            Map("GET", "*/Taarrof/api/Registeration/GetRegisteration", r =>
            {
                var reg = Store.Table(TaarrofOldRegs).LastOrDefault(x => TaarrofRegUser(x) == r.Long("userId"));
                return reg == null ? Result("RES-1", null) : Result("RES00", reg);
            });
            Map("GET", "*/Taarrof/api/Registeration/CheckUserAgeRange", r =>
            {
                // A class fits the student when it is within one grade of the class stored for the user.
                var user = Store.Find("Users", "ID", r.Long("userid"));
                var current = user?["ClassName"]?.Value<long?>("ID");
                var fits = current != null && Math.Abs(current.Value - r.Long("classId")) <= 1;
                return Result(fits ? "CHK01" : "CHK00", fits, fits ? "" : "الصف لا يناسب عمر الطالب");
            });
            Map("GET", "*/Taarrof/api/Registeration/CheckRegisterationOpenSettings", r =>
                TaarrofTypeOpen(r.Long("RegistertionType")) ? Result("RES00", true) : Result("CHK00", false, "التسجيل مغلق"));
            Map("GET", "*/Taarrof/api/Registeration/GetQuestionsList", r =>
                Result("RES00", Store.Data("taarrof-questions")["Attributes"]));
            Map("GET", "*/Taarrof/api/Registeration/GetQuestionnaireQuestionsList", r =>
                Result("RES00", Store.Data("taarrof-questions")["Inclinations"]));
            Map("GET", "*/Taarrof/api/Registeration/GetQuestionsSurveyAnswers", r =>
                Result("RES00", Store.Table(TaarrofOldRegs).FirstOrDefault(x => x.Value<long>("Id") == r.Long("nomId"))?["SurveyAnswers"] ?? new JArray()));
            Map("GET", "*/Taarrof/api/Registeration/GetQuestionnaireUsersAnswers", r =>
                Result("RES00", Store.Table(TaarrofOldRegs).FirstOrDefault(x => x.Value<long>("Id") == r.Long("registerationId"))?["QuestionnaireAnswers"] ?? new JArray()));
        }
    }
}
