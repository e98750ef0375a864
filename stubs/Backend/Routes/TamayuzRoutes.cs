// Routes of the excellence program (https://api.portal.example/Tamayuz/api/...) and of the
// scholarship (https://api.portal.example/Scholarship/api/...). State lives in the Store's
// Tamayuz*/Scholarship* tables; lookups come from data/tamayuz-*.json and data/scholarship-*.json.
// A bill is created unpaid and stays so; only a caller that sets its "Paid" flag marks it paid.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        const string Tz = "/Tamayuz/api/", Sc = "/Scholarship/api/";
        static long TzUserOf(JObject reg) => reg?["User"]?.Value<long?>("UserID") ?? reg?["User"]?.Value<long?>("ID") ?? 0;
        JObject TzReg(long userId) => Store.Table("TamayuzRegistrations").LastOrDefault(r => TzUserOf(r) == userId);
        JObject TzRegById(long id) => Store.Find("TamayuzRegistrations", "ID", id);
        JObject TzPeriod() => Store.Data("tamayuz-periods").OfType<JObject>().First(p => p.Value<bool>("IsCurrent"));
        static JObject TzStatus(int id, string name) => new JObject { ["Id"] = id, ["Name"] = name, ["EnglishName"] = name };
        static object TzList(IEnumerable<JObject> rows) { var a = new JArray(rows); return Result(a.Count > 0 ? "RES00" : "RES-1", a); }
        static JObject TzBody(BackendRequest r) => (JObject)r.Json;
        /// <summary>Rows of a table whose field (a number or an object's ID/Id/UserId) equals the value.</summary>
        List<JObject> TzWhere(string table, string field, long value) => Store.Table(table).Where(x => TzNum(x[field]) == value).ToList();
        static long TzNum(JToken t) => t is JObject o ? new[] { "ID", "Id", "UserId", "UserID" }.Select(k => TzNum(o[k])).FirstOrDefault(v => v != 0)
            : t != null && t.Type != JTokenType.Null && long.TryParse(t.ToString(), out var v) ? v : 0;
        /// <summary>Scholarship contracts name their key "Id"; the store keys rows by "ID".</summary>
        static JObject ScNorm(JObject o) { if (o["Id"] != null) { if ((o.Value<long?>("Id") ?? 0) != 0) o["ID"] = o["Id"]; o.Remove("Id"); } return o; }
        long ScInsert(string table, JObject o) { var id = Store.Insert(table, ScNorm(o)); return id; }
        /// <summary>The user's sessions carry their dates as the service writes them ("M/d/yyyy h:m:s tt", DateConverter).</summary>
        static string TzUsDate(JToken t) => t.Value<DateTime>().ToString("M/d/yyyy h:m:s tt", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
        /// <summary>The user's current bank account (saved by the bank routes, AccountRoutes, or the data confirmation's bank tab) as the profile
        /// answers it (ContestsRoutes); its bank always carries an ID (0: none chosen), its bank type is named from data/BankTypes.json.</summary>
        JObject TzBankAccount(JToken userId)
        {
            var acc = (JObject)Store.Table("UserBankAccounts").LastOrDefault(x => TzNum(x["UserID"]) == TzNum(userId) && (bool?)x["IsCurrent"] != false)?.DeepClone() ?? new JObject { ["UserID"] = userId };
            acc["Bank"] = new JObject { ["ID"] = TzNum(acc["Bank"]), ["Name"] = (acc["Bank"] as JObject)?["Name"] };
            if (Store.Data("BankTypes").FirstOrDefault(t => TzNum(t) == TzNum(acc["BankType"])) is JToken type) acc["BankType"] = type.DeepClone();
            return acc;
        }
        JObject TzBill(long regId) => Store.Table("TamayuzBills").LastOrDefault(b => b.Value<long>("RegistrationID") == regId);

        [Routes]
        void MapTamayuz()
        {
            // The guardian's data corrected from the confirmation page (the profile itself: ContestsRoutes)
            Map("POST", "*/UserProfileService/api/Users/UpdateUsersSocialInformations", r => Store.Find("Users", "ID", TzNum(r.Json["UserID"])) is JObject u ? Result("OPP00", u["userGuardian"] = r.Json) : Result("ERR09", null, "معرف المستخدم غير موجود"));
            // Its contact, class and bank tabs: kept where the profile answer (ContestsRoutes) and the bank routes (AccountRoutes) read them
            Action<string, Func<JObject, JObject, object>> upd = (action, save) => Map("POST", "*/UserProfileService/api/Users/" + action, r =>
                Store.Find("Users", "ID", TzNum(r.Json["UserID"])) is JObject u ? save(u, (JObject)r.Json) : Result("ERR09", null, "معرف المستخدم غير موجود"));
            upd("UpdateUserContacts", (u, b) =>
            {
                if (UserByKey((string)b["Email"]) is JObject other && other != u) return Result("ERR02", null, "البريد الإلكتروني مستخدم من قبل");
                u["Email"] = b["Email"]; u["Mobile"] = b["Mobile"];
                return Result("OPP00", true);
            });
            upd("UpdateUserEducationalInformation", (u, b) => Result("OPP00", u["ClassName"] = new JObject { ["ID"] = TzNum(b["School"]?["Class"]), ["ArabicName"] = b["School"]?["Class"]?["ArabicName"] ?? b["School"]?["Class"]?["Name"] }));
            Map("GET", "*/UserProfileService/api/UserBank/GetAllLocalBanks", r => Result("RES00", Store.Data("Banks")));   // the Saudi banks (data/Banks.json)
            upd("UpdateUserBankInfo", (u, b) =>
            {
                foreach (var old in Store.Table("UserBankAccounts").Where(x => TzNum(x["UserID"]) == TzNum(u["ID"]))) old["IsCurrent"] = false;
                b["ID"] = 0; b["IsCurrent"] = true;
                return Result("OPP00", Store.Insert("UserBankAccounts", b));
            });
            // Lookups and settings
            Map("GET", Tz + "Lookups/GetPeriods", r => Result("RES00", Store.Data("tamayuz-periods")));
            Map("GET", Tz + "Lookups/GetFollowUpPeriods", r => Result("RES00", Store.Data("tamayuz-periods")));
            Map("GET", Tz + "Lookups/GetCurrentFollowUp_Settings", r => Result("RES00", Store.Data("tamayuz-settings")));
            Map("GET", Tz + "Lookups/GetScholarshipTypes", r => Result("RES00", Store.Data("tamayuz-scholarship-types")));
            Map("GET", Tz + "Lookups/GetSpecializations", r => Result("RES00", Store.Data("tamayuz-specializations")));
            Map("GET", Tz + "SettingsAndTermsAndConditions/GetCurrentTermAndConditionSettings", r => Result("RES00", Store.Data("tamayuz-settings")));
            Map("GET", Tz + "SettingsAndTermsAndConditions/GetCurrentSettings", r => TzList(Store.Data("tamayuz-settings").OfType<JObject>().Where(s => s.Value<long>("ID") == r.Long("id"))));
            Map("GET", Tz + "SettingsAndTermsAndConditions/IsCompletedRequestDateExpired", r =>
                Result("RES00", TzPeriod().Value<bool>("CompleteDataExpired"), TzPeriod().Value<bool>("CompleteDataExpired") ? "انتهت فترة استكمال البيانات" : ""));
            // The menu: item 1 (register / view) always, the rest once the user has a registration.
            Map("GET", Tz + "SettingsAndTermsAndConditions/GetAPIMobileSetting", r =>
            {
                var reg = TzReg(r.Long("userId"));
                return Result("RES00", new JArray(Store.Data("tamayuz-menu").OfType<JObject>().Select(m =>
                { var c = (JObject)m.DeepClone(); c["IsDisplayed"] = c.Value<int>("ID") == 1 || reg != null; c["SystemPeriodID"] = r.Long("periodId"); return c; })));
            });

            // Registration
            Map("GET", Tz + "Registeration/IsValidAge", r => r.Long("age") >= 14 && r.Long("age") <= 21
                ? Result("CHK01", true) : Result("CHK02", false, "عمر الطالب خارج الفئة العمرية للبرنامج"));
            Map("GET", Tz + "Registeration/IsCloseRegistration", r =>
            { var closed = !TzPeriod().Value<bool>("IsRegistrationOpen"); return Result("ERR100", closed, closed ? "التسجيل مغلق حالياً" : ""); });
            Map("GET", Tz + "Registeration/IsUserRegisteredWithCloseRegistration", r =>
            {
                var blocked = !TzPeriod().Value<bool>("IsRegistrationOpen") && TzReg(r.Long("userId")) == null;
                return Result("RES00", blocked, blocked ? "التسجيل مغلق ولا يوجد لديك تسجيل في البرنامج" : "");
            });
            Map("GET", Tz + "Registeration/CheckUser", r =>
            {
                var reg = TzReg(r.Long("userId"));
                return reg != null && reg.Value<string>("SystemPeriodID") != TzPeriod().Value<string>("ID")
                    ? Result("ERR01", null, "لديك تسجيل في فترة سابقة") : Result("OPP00", null);
            });
            Map("GET", Tz + "Registeration/GetStudentRegisteration", r => { var reg = TzReg(r.Long("userId")); return Result(reg == null ? "RES-1" : "RES00", reg); });
            Func<BackendRequest, int, string, object> save = (r, status, name) =>
            {
                var body = TzBody(r);
                var old = TzReg(TzUserOf(body));
                if (old != null && old["RegisterationStatus"]?.Value<int>("Id") > 1 && status == 1)
                    return Result("ERR01", null, "عذراً لا يمكن التعديل على بيانات التسجيل");
                body["ID"] = old?["ID"] ?? 0;
                body["RegisterationStatus"] = TzStatus(status, name);
                body["SystemPeriodID"] = TzPeriod().Value<string>("ID");
                body["HasInvoice"] = old?["HasInvoice"] ?? false;
                var id = Store.Insert("TamayuzRegistrations", body);
                if (status == 2)
                    Store.Insert("TamayuzAlerts", new JObject { ["UserID"] = TzUserOf(body), ["MessageText"] = "تم استلام طلب التسجيل في البرنامج", ["StatusCode"] = "ASC01", ["Created"] = DateTime.Now });
                return Result("OPP00", id);
            };
            Map("POST", Tz + "Registeration/InsertStep", r => save(r, 1, "تم حفظ التسجيل"));
            Map("POST", Tz + "Registeration/UpdateStep", r => save(r, 1, "تم حفظ التسجيل"));
            Map("POST", Tz + "Registeration/Insert", r => save(r, 2, "تم التسجيل"));
            Map("POST", Tz + "Registeration/Update", r => save(r, 2, "تم التسجيل"));
            Map("POST", Tz + "Registeration/CancelStudentRegistration", r =>
            {
                var b = TzBody(r);
                if (TzWhere("TamayuzCancelRequests", "UserID", b.Value<long>("UserID")).Any()) return Result("ERR01", null, "يوجد طلب سابق");
                var bill = TzBill(b.Value<long>("RegisterationID")); var u = Store.Find("Users", "ID", b.Value<long>("UserID"));
                return Result("OPP00", Store.Insert("TamayuzCancelRequests", new JObject
                {
                    ["UserID"] = b["UserID"], ["FullName"] = string.Join(" ", new[] { "FirstName", "SecondName", "ThirdName", "FamilyName" }.Select(k => (string)u?[k])), ["IdentityNo"] = u?["NationalID"], ["RegistrationID"] = b["RegisterationID"], ["RefundReason"] = b["Reason"], ["RefundScienario"] = b["RefundScienario"],
                    ["StatusCode"] = b["StatusCode"], ["StatusCodeName"] = "تحت الإجراء", ["TotalRefund"] = bill?.Value<bool>("Paid") == true ? bill["TotalFees"]?.ToString() : "0"
                }));
            });
            Map("GET", Tz + "CanceledRegisterRefund/GetCanceledRegisterRefunds", r => Result("RES00", new JArray(TzWhere("TamayuzCancelRequests", "UserID", r.Long("userId")))));
            Map("GET", Tz + "CanceledRegisterRefund/IsStudentCanCancelOrRefundMyRegistration", r =>
            {
                var reg = TzReg(r.Long("userId"));
                var paid = reg != null && TzBill(reg.Value<long>("ID"))?.Value<bool>("Paid") == true;
                var ok = reg != null && !TzWhere("TamayuzCancelRequests", "UserID", r.Long("userId")).Any();
                return Result(ok ? "CHK01" : "CHK02", new JObject { ["IsCancelEnabled"] = ok && !paid, ["IsRefundEnabled"] = ok && paid }, ok ? "" : "لا يمكن إلغاء التسجيل");
            });

            // Attachments returned by an employee (StatusCode AST03) and sent again
            Map("GET", Tz + "UserAttachments/GetUserAttachments", r =>
            {
                var list = TzRegById(r.Long("registrationId"))?["UserAttachmentList"] as JArray;
                return list != null && list.Any(a => a.Value<string>("StatusCode") == "AST03") ? Result("RES00", list) : Result("RES-1", null);
            });
            Map("POST", Tz + "UserAttachments/SaveDeletedUserAttachments", r =>
            {
                var b = TzBody(r); var reg = TzRegById(b.Value<long>("ID"));
                if (reg == null) return Result("RES-1", null);
                var list = (JArray)b["UserAttachmentList"];
                if (list.Any(a => a.Value<string>("StatusCode") == "AST03")) return Result("ERR01", null, "يجب رفع جميع الملفات المحذوفة");
                reg["UserAttachmentList"] = list;
                reg["RegisterationStatus"] = TzStatus(5, "تم التسجيل وتحديث الملفات");
                return Result("OPP00", reg["ID"]);
            });

            // Interviews: slots of data/tamayuz-interviews.json, bookings in TamayuzUserInterviews
            Func<IEnumerable<JObject>> slots = () => Store.Table("tamayuz-interviews").SelectMany(d => ((JArray)d["SchedualeDetails"]).OfType<JObject>().Select(s => { s["InterviewsSchedualeID"] = d["ID"]; s["AppointmentStatus"] = TzStatus(1, "متاح"); return s; }));
            Func<long, bool> taken = id => Store.Table("TamayuzUserInterviews").Any(b => b.Value<long>("SlotID") == id);
            Map("GET", Tz + "ManageInterviews/LoadAvaiableInterviewsScheduales", r => Result("RES00", new JArray(Store.Table("tamayuz-interviews")
                .Where(d => d["SchedualeDetails"].Any(s => !taken(s.Value<long>("ID")))).Select(d => new JObject { ["Key"] = d["ID"], ["Value"] = d["Name"] }))));
            Map("GET", Tz + "ManageInterviews/GetInterviewsSchedualeDetails", r => Result("RES00", new JObject
            { ["ID"] = r.Long("schedualeId"), ["SchedualeDetails"] = new JArray(slots().Where(s => s.Value<long>("InterviewsSchedualeID") == r.Long("schedualeId") && !taken(s.Value<long>("ID")))) }));
            Map("POST", Tz + "ManageInterviews/SaveUserInterviewsScheduale", r =>
            {
                var b = TzBody(r); var slot = b.Value<long>("InterviewsSchedualeDetailID");
                if (TzWhere("TamayuzUserInterviews", "CreatedBy", b.Value<long>("createdBy")).Any()) return Result("ERR01", null, "لا يمكن حجز أكثر من موعد");
                if (taken(slot) || !slots().Any(s => s.Value<long>("ID") == slot)) return Result("ERR02", null, "الموعد غير متاح");
                return Result("OPP00", Store.Insert("TamayuzUserInterviews", new JObject { ["SlotID"] = slot, ["RegisterationID"] = b["RegisterationID"], ["CreatedBy"] = b["createdBy"] }));
            });
            Map("GET", Tz + "ManageInterviews/LoadUserInterviewsScheduale", r => TzList(TzWhere("TamayuzUserInterviews", "CreatedBy", r.Long("userId")).Select(b =>
            {
                var s = (JObject)slots().First(x => x.Value<long>("ID") == b.Value<long>("SlotID")).DeepClone();
                s["ID"] = b["ID"]; s["CreatedBy"] = b["CreatedBy"]; s["AppointmentStatus"] = TzStatus(1, "محجوز");
                return s;
            })));
            Map("GET", Tz + "ManageInterviews/CheckBeforeDeleteUserInterviewsSchedualeDetails", r =>
            {
                var b = TzWhere("TamayuzUserInterviews", "RegisterationID", r.Long("registrationId")).FirstOrDefault();
                var start = b == null ? DateTime.MaxValue : slots().First(x => x.Value<long>("ID") == b.Value<long>("SlotID")).Value<DateTime>("AppointmentStartDate");
                return start > DateTime.Now.AddDays(1) ? Result("OPP00", true) : Result("ERR01", false, "لا يمكن تغيير الموعد قبل أقل من يوم");
            });
            Map("POST", Tz + "ManageInterviews/DeleteUserInterviewsScheduale", r =>
                Store.Table("TamayuzUserInterviews").RemoveAll(b => b.Value<long>("ID") == r.Long("id") && b.Value<long>("CreatedBy") == r.Long("createdBy")) > 0 ? Result("OPP00", true) : Result("RES-1", false));

            // Advisory sessions: slots of data/tamayuz-advisory.json, bookings in TamayuzUserAdvisory
            Func<IEnumerable<JObject>> aslots = () => Store.Table("tamayuz-advisory").Select(s => { s["AppointmentStatus"] ??= TzStatus(1, "متاح"); return s; });
            Func<long, bool> ataken = id => Store.Table("TamayuzUserAdvisory").Any(b => b.Value<long>("SlotID") == id && !b.Value<bool>("Excused"));
            Map("GET", Tz + "AdvisorySessionPhases/GetCompletedAdvisorySessionPhases", r => Result("RES00", Store.Data("tamayuz-advisory-phases")));
            Map("GET", Tz + "AdvisoryMeetingsScheduales/GetAvaiableAdvisoryMeetings", r => Result("RES00", new JArray(aslots()
                .Where(s => s.Value<long>("PhaseID") == r.Long("phaseId") && !ataken(s.Value<long>("ID"))).Select(s => s.Value<string>("Day")).Distinct()
                .Select(d => new JObject { ["Key"] = DateTime.Parse(d).DayOfYear, ["Value"] = DateTime.Parse(d).ToString("dd/MM/yyyy") }))));
            Func<BackendRequest, IEnumerable<JObject>> free = r => aslots().Where(s => s.Value<long>("PhaseID") == (r.Arg("phaseId") != null ? r.Long("phaseId") : r.Long("schedualeId"))
                && s.Value<string>("Day") == r.Arg("day") && !ataken(s.Value<long>("ID")));
            Map("GET", Tz + "AdvisoryMeetingsScheduales/GetInterviewers", r => Result("RES00", new JArray(free(r).Select(s => s["Interviewer"]))));
            Map("GET", Tz + "AdvisoryMeetingsScheduales/GetdvisoryMeetingsSchedualeDetailsByDay", r => TzList(free(r).Where(s => r.Arg("interviewerId") == null || r.Long("interviewerId") <= 0 || TzNum(s["Interviewer"]) == r.Long("interviewerId"))));
            Map("POST", Tz + "UserAdvisoryMeetingsScheduale/SaveUserAdvisoryMeetingsScheduales", r =>
            {
                var slot = aslots().FirstOrDefault(s => s.Value<long>("ID") == r.Long("schedualeDetailsId"));
                if (slot == null || ataken(slot.Value<long>("ID"))) return Result("ERR02", null, "الموعد غير متاح");
                if (TzWhere("TamayuzUserAdvisory", "CreatedBy", r.Long("userId")).Any(b => !b.Value<bool>("Excused") && aslots().First(s => s.Value<long>("ID") == b.Value<long>("SlotID")).Value<long>("PhaseID") == slot.Value<long>("PhaseID")))
                    return Result("ERR01", null, "لديك موعد محجوز في هذه المرحلة");
                return Result("OPP00", Store.Insert("TamayuzUserAdvisory", new JObject { ["SlotID"] = slot["ID"], ["RegistrationID"] = r.Long("registrationId"), ["CreatedBy"] = r.Long("userId"), ["Excused"] = false }));
            });
            Map("GET", Tz + "UserAdvisoryMeetingsScheduale/GetUserAdvisoryMeetingsSchedualesDetails", r => TzList(TzWhere("TamayuzUserAdvisory", "CreatedBy", r.Long("userId")).Select(b =>
            {
                var s = aslots().First(x => x.Value<long>("ID") == b.Value<long>("SlotID"));
                return new JObject
                {
                    ["ID"] = b["ID"], ["AdvisoryMeetingsSchedualeDetailsID"] = s["ID"], ["AdvisoryMeetingsSchedualeID"] = s["PhaseID"], ["SessionName"] = s["SessionName"],
                    ["SessionStartDate"] = TzUsDate(s["SessionStartDate"]), ["SessionEndDate"] = TzUsDate(s["SessionEndDate"]), ["Duration"] = s["Duration"], ["InterviewDay"] = TzUsDate(s["Day"]),
                    ["Interviewer"] = s["Interviewer"], ["CreatedBy"] = b["CreatedBy"], ["AppointmentStatus"] = b.Value<bool>("Excused") ? TzStatus(4, "معتذر") : TzStatus(1, "محجوز")
                };
            })));
            Map("POST", Tz + "UserAdvisoryMeetingsScheduale/UpdateUserAdvisoryMeetingsSchedualeDetailsExcuse", r =>
            { var b = TzWhere("TamayuzUserAdvisory", "CreatedBy", r.Long("userId")).FirstOrDefault(x => x.Value<long>("ID") == r.Long("id")); if (b == null) return Result("RES-1", false); b["Excused"] = true; return Result("OPP00", true); });
            Map("POST", Tz + "UserAdvisoryMeetingsScheduale/DelteUserAdvisoryMeetingsSchedualeDetails", r =>
                Store.Table("TamayuzUserAdvisory").RemoveAll(b => b.Value<long>("ID") == r.Long("id") && b.Value<long>("CreatedBy") == r.Long("userId")) > 0 ? Result("OPP00", true) : Result("RES-1", false));
            Map("GET", Tz + "ManageInterviews/CheckBeforeDeleteAdvisorySessionSchedualeDetails", r =>
            {
                var b = Store.Find("TamayuzUserAdvisory", "ID", r.Long("sessionId"));
                var start = b == null ? DateTime.MaxValue : aslots().First(s => s.Value<long>("ID") == b.Value<long>("SlotID")).Value<DateTime>("SessionStartDate");
                return start > DateTime.Now.AddDays(1) ? Result("OPP00", true) : Result("ERR01", false, "لا يمكن تغيير الموعد قبل أقل من يوم");
            });

            // Payments: a bill is issued unpaid; Paid stays false unless a test sets it
            Map("GET", Tz + "Payments/GetStudentPaymentsInFo", r =>
            {
                var reg = TzReg(r.Long("userId")); if (reg == null) return Result("RES-1", null);
                var bill = TzBill(reg.Value<long>("ID")); var fees = Store.Data("tamayuz-periods").OfType<JObject>().First(p => p.Value<bool>("IsCurrent")).Value<int>("Fees");
                var paid = bill?.Value<bool>("Paid") == true;
                return Result("RES00", new JObject
                {
                    ["ID"] = bill?["ID"], ["RegistrationID"] = reg["ID"], ["FeesWithoutVAT"] = fees, ["ThePercentageOfVATForInvoice"] = 15, ["TotalFees"] = fees * 115 / 100,
                    ["PayStatusCode"] = paid ? "SPS02" : "SPS01", ["PayStatusName"] = paid ? "مدفوع" : "غير مدفوع", ["HasInvoice"] = bill != null, ["BillsSessionID"] = bill?["ID"] ?? 0
                });
            });
            Func<BackendRequest, bool, object> session = (r, create) =>
            {
                var b = TzBody(r); var regId = b.Value<long>("SystemUniqueID");
                var bill = create ? TzBill(regId) : Store.Find("TamayuzBills", "ID", regId);
                if (create && TzRegById(regId) == null || !create && bill == null) return Result("ERR01", null, "تعذر إصدار الفاتورة");
                if (bill == null)
                {
                    bill = new JObject { ["RegistrationID"] = regId, ["UserId"] = b["UserId"], ["ServicesID"] = b["ServicesID"], ["Paid"] = false, ["TotalFees"] = TzPeriod().Value<int>("Fees") * 115 / 100 };
                    Store.Insert("TamayuzBills", bill); TzRegById(regId)["HasInvoice"] = true;
                }
                return Result("OPP00", new JObject { ["SessionId"] = "S" + bill["ID"], ["BillNumber"] = bill["ID"], ["Amount"] = bill["TotalFees"], ["PaymentUrl"] = "https://pay.portal.example/session/S" + bill["ID"] });
            };
            Map("POST", Tz + "Payments/GeneratePayment", r => session(r, true));
            Map("POST", Tz + "Payments/GetSessionData", r => session(r, false));

            // Alerts and handouts
            Map("GET", Tz + "UserAlerts/GetUserAlerts", r => Result("RES00", new JArray(TzWhere("TamayuzAlerts", "UserID", r.Long("userId")))));
            Map("GET", Tz + "ProgramHandout/GetUserProgramHandout", r =>
            {
                var reg = TzRegById(r.Long("registrationId"));
                return TzList(Store.Data("tamayuz-handouts").OfType<JObject>().Where(h => reg != null && h.Value<string>("SystemPeriodID") == reg.Value<string>("SystemPeriodID")));
            });

            // Course requirements and prerequisites
            Map("GET", Tz + "CourseRequirements/GetUserCourseDetails", r => Result("RES00", Store.Table("TamayuzCourseRequirements").FirstOrDefault(c => TzNum(c["CreatedBy"]) == r.Long("userId"))));
            Map("POST", Tz + "CourseRequirements/SaveStudentCourseRequirements", r =>
            {
                var b = TzBody(r);
                b["ID"] = Store.Table("TamayuzCourseRequirements").FirstOrDefault(c => TzNum(c["CreatedBy"]) == TzNum(b["CreatedBy"]))?["ID"] ?? 0;
                var n = 0; var atts = new JArray(((b["Attachments"] as JArray) ?? new JArray()).OfType<JObject>().Where(a => a.Value<bool?>("IsDeleted") != true));
                foreach (var a in atts.OfType<JObject>()) { a["ID"] = ++n; a["IsNew"] = false; }
                b["Attachments"] = atts;
                return Result("OPP00", Store.Insert("TamayuzCourseRequirements", b));
            });
            Map("GET", Tz + "UserPrerequisits/GetAllPrerequisitesWithUserPrerequisit", r => Result("RES00", new JArray(Store.Data("tamayuz-prerequisits").OfType<JObject>().Select(p =>
                Store.Table("TamayuzUserPrerequisits").FirstOrDefault(u => TzNum(u["UserId"]) == r.Long("userId") && TzNum(u["Prerequisit"]) == p.Value<long>("ID"))
                ?? new JObject { ["Prerequisit"] = p, ["UserId"] = new JObject { ["UserID"] = r.Long("userId") }, ["Status"] = TzStatus(0, "لم يتم الإدخال") }))));
            Map("POST", Tz + "UserPrerequisits/SaveUserPrerequisit", r =>
            {
                var b = TzBody(r); var old = Store.Table("TamayuzUserPrerequisits").FirstOrDefault(u => TzNum(u["UserId"]) == TzNum(b["UserId"]) && TzNum(u["Prerequisit"]) == TzNum(b["Prerequisit"]));
                b.Remove("Id"); b["ID"] = old?["ID"] ?? 0; var id = Store.Insert("TamayuzUserPrerequisits", b); b["Id"] = id;
                return Result("OPP00", id);
            });

            // Universities and scholarships
            const string U = Tz + "UniversityScholarship/";
            Func<string, BackendRequest, object> byReg = (t, r) => Result("RES00", new JArray(TzWhere(t, "RegistrationID", r.Long("registerationID")).Concat(TzWhere(t, "RegisterationID", r.Long("registerationID"))).Distinct()));
            Map("GET", U + "GetUniversities", r => Result("RES00", Store.Data("tamayuz-universities")));
            Map("GET", U + "GetUserPresentedUniversities", r => byReg("TamayuzPresentedUniversities", r));
            Map("GET", U + "GetUserAcceptedUniversities", r => byReg("TamayuzAcceptedUniversities", r));
            Map("GET", U + "GetUserDesiredUniversity", r => byReg("TamayuzDesiredUniversities", r));
            Map("GET", U + "GetUserScholarshipOrders", r => byReg("TamayuzScholarshipOrders", r));
            Map("GET", U + "GetUserScholarshipInformation", r => byReg("TamayuzScholarshipInfo", r));
            Func<string, JObject, long> keep = (t, b) =>
            {
                var reg = TzNum(b["RegistrationID"] ?? b["RegisterationID"]); var uni = TzNum(b["University"]);
                (b["University"] as JObject)?.Remove("IsSelected"); (b["University"] as JObject)?.Remove("IsOldSelected");   // the screen's ticks, not the record's
                Store.Table(t).RemoveAll(x => TzNum(x["RegistrationID"] ?? x["RegisterationID"]) == reg && (uni == 0 || TzNum(x["University"]) == uni));
                return Store.Insert(t, b);
            };
            Map("POST", U + "AddMultiyUserPresentedUniversities", r => Result("OPP00", keep("TamayuzPresentedUniversities", TzBody(r))));
            Map("POST", U + "DeleteMultiyUserPresentedUniversities", r =>
            { var b = TzBody(r); return Result("OPP00", Store.Table("TamayuzPresentedUniversities").RemoveAll(x => TzNum(x["RegisterationID"]) == TzNum(b["RegisterationID"]) && x["University"]?.Value<string>("UniversityId") == r.Arg("universityId"))); });
            Map("POST", U + "AddUserAcceptedUniversities", r => Result("OPP00", keep("TamayuzAcceptedUniversities", TzBody(r))));
            Map("POST", U + "AddUserDesiredUniversities", r =>
            { var b = TzBody(r); b["Specialization"] = Store.Data("tamayuz-specializations").FirstOrDefault(s => TzNum(s["ID"]) == TzNum(b["SpecializationID"]))?["Name"]; return Result("OPP00", keep("TamayuzDesiredUniversities", b)); });
            Map("POST", U + "AddUserUniversityScholarshipInfo", r =>
            {
                var b = TzBody(r); var reg = TzRegById(TzNum(b["RegistrationID"]));
                if (reg != null) reg["RegisterationStatus"] = b.Value<bool?>("IsUniversityAccepted") == true ? TzStatus(17, "لديه قبول جامعي") : TzStatus(19, "ليس لديه قبول جامعي");
                var old = TzWhere("TamayuzScholarshipInfo", "RegistrationID", TzNum(b["RegistrationID"])).FirstOrDefault(); b["ID"] = old?["ID"] ?? 0;
                return Result("OPP00", Store.Insert("TamayuzScholarshipInfo", b));
            });
            Map("POST", U + "CofirmUserAcceptedUniversities", r =>
            {
                var ids = ((JArray)r.Json).Select(t => (long)t).ToList();
                Store.Table("TamayuzAcceptedUniversities").RemoveAll(x => TzNum(x["RegistrationID"]) == r.Long("registerationID") && !ids.Contains(TzNum(x["University"])));
                var reg = TzRegById(r.Long("registerationID")); if (reg != null && ids.Count > 0) reg["RegisterationStatus"] = TzStatus(17, "لديه قبول جامعي");
                return Result("OPP00", ids.Count);
            });
            Map("POST", U + "ConfirmUserDesiredesUniversities", r =>
            {
                var ids = ((JArray)r.Json).Select(t => TzNum(t["University"])).ToList();
                Store.Table("TamayuzDesiredUniversities").RemoveAll(x => TzNum(x["RegistrationID"]) == r.Long("registerationID") && !ids.Contains(TzNum(x["University"])));
                return Result("OPP00", ids.Count);
            });
            Map("POST", U + "AddUserScholarshipOrders", r =>
            {
                var b = TzBody(r); var reg = TzNum(b["RegistrationID"]);
                if (TzWhere("TamayuzScholarshipOrders", "RegistrationID", reg).Any(o => TzNum(o["Scholarship"]) == TzNum(b["Scholarship"]))) return Result("ERR01", null, "تم طلب هذه المنحة");
                b["OrderID"] = TzWhere("TamayuzScholarshipOrders", "RegistrationID", reg).Count + 1;
                return Result("OPP00", Store.Insert("TamayuzScholarshipOrders", b));
            });

            // Saudi mother data and fee exemption (ESC01 under review, ESC03 rejected, ESC04 returned)
            Map("GET", Tz + "SaudiMotherInfo/CanSaudiMotherRequest", r =>
            {
                var reg = TzReg(r.Long("userId"));
                var ok = reg != null && reg.Value<bool?>("IsSaudiMother") == true;
                return Result("RES00", ok, ok ? "" : "إكمال بيانات الأم السعودية متاح لمن أمه سعودية وله تسجيل في البرنامج");
            });
            Func<string, string, BackendRequest, object> getReq = (t, k, r) => TzList(TzWhere(t, "CreatedBy", r.Long("userId")));
            Map("GET", Tz + "SaudiMotherInfo/GetSaudiMotherInfo", r => getReq("TamayuzMotherInfo", "StatusCode", r));
            Map("GET", Tz + "ExemptFeeRequests/GetExemptFeeRequests", r => getReq("TamayuzExemptRequests", "ExemptionStatusCode", r));
            Map("GET", Tz + "ExemptFeeRequests/CanExemptFee", r => Result("RES00", TzReg(r.Long("userId")) != null));
            Func<string, string, string, BackendRequest, object> put = (t, code, name, r) =>
            {
                var b = TzBody(r); var old = TzWhere(t, "CreatedBy", b.Value<long>("CreatedBy")).FirstOrDefault();
                if (TzRegById(b.Value<long?>("RegistrationID") ?? 0) == null) return Result("ERR01", null, "لا يوجد تسجيل");
                if (old != null && old.Value<string>(code) != "ESC04") return Result("ERR02", null, "يوجد طلب سابق");
                b["ID"] = old?["ID"] ?? 0; b[code] = "ESC01"; b[name] = "تحت الإجراء"; b["Created"] = DateTime.Now;
                return Result("OPP00", Store.Insert(t, b));
            };
            Map("POST", Tz + "SaudiMotherInfo/InsertSaudiMotherInfo", r => put("TamayuzMotherInfo", "StatusCode", "StatusName", r));
            Map("POST", Tz + "SaudiMotherInfo/UpdateReturnedSaudiMotherInfo", r => put("TamayuzMotherInfo", "StatusCode", "StatusName", r));
            Map("POST", Tz + "ExemptFeeRequests/InsertExemptFeeRequest", r => put("TamayuzExemptRequests", "ExemptionStatusCode", "ExemptionStatusName", r));
            Map("POST", Tz + "ExemptFeeRequests/UpdateExemptFeeRequests", r => put("TamayuzExemptRequests", "ExemptionStatusCode", "ExemptionStatusName", r));
            Map("POST", Tz + "ExemptFeeRequests/CancelExemptionRequest", r =>
                Store.Table("TamayuzExemptRequests").RemoveAll(x => x.Value<long>("CreatedBy") == r.Long("userId") && x.Value<long>("RegistrationID") == r.Long("registrationId") && x.Value<string>("ExemptionStatusCode") == "ESC01") > 0
                    ? Result("OPP00", true) : Result("ERR01", false, "لا يمكن إلغاء الطلب"));
        }

        [Routes]
        void MapScholarship()
        {
            const string R = Sc + "ScholarshipRegistration/", P = Sc + "Prerequists/";
            Func<long, JObject> reg = u => Store.Table("ScholarshipRegistrations").LastOrDefault(x => TzNum(x["UserId"]) == u);
            Func<JObject, JObject> outRow = o => { var c = (JObject)o.DeepClone(); c["Id"] = c["ID"]; c.Remove("ID"); return c; };
            var settings = new Func<JObject>(() => (JObject)Store.Data("scholarship-settings"));
            Map("GET", R + "GetRegisteration", r => { var x = reg(r.Long("userId")); return x == null ? Result("RES-1", null) : Result("RES00", outRow(x)); });
            Map("GET", R + "CheckRegisterationNotAvailable", r => Result("RES00", settings().Value<bool>("RegistrationOpen")));
            Map("GET", R + "CheckIsValidUserForUpdate", r => Result("RES00", reg(r.Long("userId"))?["RegisterationStatus"]?.Value<int>("Id") ?? 0));
            Map("GET", R + "CanShowWishToContinue", r => { var x = reg(r.Long("userId")); return Result("RES00", x != null && settings().Value<bool>("AskWishToContinue") && (x.Value<int?>("WishToContinue") ?? 0) == 0); });
            Map("POST", R + "UpdateRegisterationConfirmationStatus", r =>
            {
                var x = Store.Find("ScholarshipRegistrations", "ID", r.Long("registrationId")); if (x == null) return Result("RES-1", null);
                var wish = r.Arg("wishToContinue") == "true";
                x["WishToContinue"] = wish ? 1 : 2; if (wish) x.Remove("RetireReason"); else x["RetireReason"] = r.Arg("reason");   // the contract allows no null reason
                if (!wish) x["AccountStatus"] = new JObject { ["Id"] = 2, ["Name"] = "InActive" };
                return Result("OPP00", true);
            });
            Func<BackendRequest, object> saveReg = r =>
            {
                var b = ScNorm(TzBody(r)); var u = TzNum(b["UserId"]); var old = reg(u);
                if (old != null && r.Path.EndsWith("SaveRegisteration") && old.Value<int?>("WishToContinue") != 2) return Result("ERR01", null, "يوجد تسجيل سابق");
                b["ID"] = old?["ID"] ?? 0; b["UserId"] = new JObject { ["UserId"] = u, ["Email"] = b["EmailAddress"], ["Mobile"] = b["Mobile"] };
                b["RegisterationStatus"] = new JObject { ["Id"] = 1, ["Name"] = "Registered" }; b["AccountStatus"] = new JObject { ["Id"] = 1, ["Name"] = "Active" };
                b["WishToContinue"] = old?.Value<int?>("WishToContinue") is int w && w != 2 ? w : 1;   // a new registration continues; an update keeps the answer
                return Result("OPP00", Store.Insert("ScholarshipRegistrations", b));
            };
            Map("POST", R + "SaveRegisteration", saveReg);
            Map("POST", R + "UpdateRegistration", saveReg);
            Map("GET", R + "GetConditionsFile", r => Result("RES00", settings()["ConditionsFile"]));

            Map("GET", P + "GetPrerequisits", r => TzList(Store.Data("scholarship-prerequisites").OfType<JObject>()));
            Func<string, BackendRequest, IEnumerable<JObject>> mine = (t, r) => Store.Table(t).Where(x => TzNum(x["UserId"]) == r.Long("userId") && TzNum(x["PrerequisitId"]) == r.Long("prerequisitId"));
            Map("GET", P + "GetPrerequisitsChecklist", r => { var x = mine("ScholarshipChecklists", r).FirstOrDefault(); return x == null ? Result("RES-1", null) : Result("RES00", outRow(x)); });
            Map("GET", P + "GetPrerequisitActivities", r => TzList(mine("ScholarshipActivities", r).Select(outRow)));
            Map("GET", P + "GetPrerequisitUniversitiesAdmission", r => TzList(mine("ScholarshipAdmissions", r).Select(outRow)));
            Func<string, BackendRequest, object> add = (t, r) =>
            {
                var b = ScNorm(TzBody(r));
                if (t == "ScholarshipChecklists") b["ID"] = Store.Table(t).FirstOrDefault(x => TzNum(x["UserId"]) == TzNum(b["UserId"]) && TzNum(x["PrerequisitId"]) == TzNum(b["PrerequisitId"]))?["ID"] ?? 0;
                var id = Store.Insert(t, b);
                var part = Store.Table("ScholarshipParticipations").FirstOrDefault(x => TzNum(x["UserId"]) == TzNum(b["UserId"]) && TzNum(x["PrerequisitId"]) == TzNum(b["PrerequisitId"]));
                if (part == null) Store.Insert("ScholarshipParticipations", new JObject { ["UserId"] = b["UserId"], ["PrerequisitId"] = b["PrerequisitId"], ["Status"] = 1 });
                return Result("OPP00", id);
            };
            Map("POST", P + "SavePrerequisitsChecklist", r => add("ScholarshipChecklists", r));
            Map("POST", P + "SavePrerequisitsActivity", r => add("ScholarshipActivities", r));
            Map("POST", P + "SaveUniversityAdmission", r => add("ScholarshipAdmissions", r));
            Map("POST", P + "DeletePrerequisitsActivity", r => Result(Store.Table("ScholarshipActivities").RemoveAll(x => x.Value<long>("ID") == r.Long("id")) > 0 ? "OPP00" : "RES-1", true));
            Map("POST", P + "DeletePrerequisitsUniversity", r => Result(Store.Table("ScholarshipAdmissions").RemoveAll(x => x.Value<long>("ID") == r.Long("id")) > 0 ? "OPP00" : "RES-1", true));

            const string Q = Sc + "PrerequisitsParticipations/";
            Func<long, List<JObject>> parts = u => Store.Table("ScholarshipParticipations").Where(x => TzNum(x["UserId"]) == u).ToList();
            // An obligatory requirement is complete once entered, with the value and the file it marks required (as its form checks them).
            Func<JObject, long, bool> complete = (p, u) =>
            {
                var row = Store.Table("ScholarshipChecklists").FirstOrDefault(x => TzNum(x["UserId"]) == u && TzNum(x["PrerequisitId"]) == TzNum(p["Id"]));
                Func<string, string, bool> has = (flag, field) => p.Value<bool?>(flag) != true || !string.IsNullOrWhiteSpace((string)row?[field]);
                return parts(u).Any(x => TzNum(x["PrerequisitId"]) == TzNum(p["Id"])) && has("IsValueRequired", "Value") && has("IsFileRequired", "FilePath");
            };
            Map("GET", Q + "CheckRequiredPrerequisitCompleted", r => Result("RES00", Store.Data("scholarship-prerequisites").OfType<JObject>()
                .Where(p => p.Value<bool?>("IsRequired") == true).All(p => complete(p, r.Long("userId")))));
            Map("POST", Q + "SubmitUserParticipation", r => { var l = parts(r.Long("userId")); l.ForEach(x => x["Status"] = 2); return Result(l.Count > 0 ? "OPP00" : "ERR01", l.Count, l.Count > 0 ? "" : "لا توجد متطلبات مدخلة"); });
            Map("GET", Q + "GetUsersPrerequisitsParticipations", r => Result("RES00", new JArray(parts(r.Long("userId"))
                .Where(x => r.Long("status") <= 0 || x.Value<long>("Status") == r.Long("status"))
                .Select(x => new JObject { ["Prerequisit"] = new JObject { ["Id"] = x["PrerequisitId"] }, ["Status"] = new JObject { ["Id"] = x["Status"] } }))));

            Map("GET", Sc + "Lookups/GetUniversities", r => Result("RES00", Store.Data("scholarship-universities")));
            Map("GET", Sc + "Lookups/GetUniversitiesSpecialities", r => TzList(Store.Data("scholarship-specialities").OfType<JObject>().Where(s => s.Value<long>("UniversityId") == r.Long("universityId"))));
        }
    }
}
