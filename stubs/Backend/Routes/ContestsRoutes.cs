// Routes of the contests: Kangaroo (https://api.portal.example/Kangaroo/api/...), Bebras (/Bebras/api/...),
// their bills (/PaymentService/api/...), the Mawhoob exams (/Mawhoob/api/...) and the Qiyas grade (/Qiyas/api/...).
// State lives in the Kangaroo*/Bebras*/Mawhoob*/Qiyas* tables and ContestBills; settings and lookups in data/contests-*.json.
// A bill is issued unpaid and stays so; only a caller that sets its "Paid" flag marks it paid.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        const string Kg = "/Kangaroo/api/", Bb = "/Bebras/api/Registeration/", Mw = "/Mawhoob/api/";
        const long KgService = 7, BbService = 11, MwService = 17;
        JObject KgData => (JObject)Store.Data("contests-kangaroo");
        static long CtNum(JToken t) => t != null && t.Type != JTokenType.Null && long.TryParse(t.ToString(), out var v) ? v : 0;
        JObject CtUser(long id) => Store.Table("Users").FirstOrDefault(u => CtNum(u["ID"]) == id);
        static string CtName(JObject u) => u == null ? null : string.Join(" ", new[] { "FirstName", "SecondName", "ThirdName", "FamilyName" }.Select(k => (string)u[k]).Where(s => !string.IsNullOrEmpty(s)));
        JObject CtBill(long service, long item) => Store.Table("ContestBills").LastOrDefault(b => CtNum(b["ServicesID"]) == service && CtNum(b["ItemID"]) == item);
        static bool CtPaid(JObject bill) => bill?.Value<bool?>("Paid") == true;
        static JObject CtSessionOf(JObject bill) => new JObject { ["SessionId"] = "S" + bill["ID"], ["Url"] = "https://pay.portal.example/session/S" + bill["ID"] };

        /// <summary>GeneratePayment (the item's id, a bill is issued unpaid when there is none) or GetSessionData (the bill's id).</summary>
        object CtSession(BackendRequest r, long service, bool create, Func<long, JObject> item, Func<JObject, decimal> fee)
        {
            var b = (JObject)r.Json; var id = CtNum(b?["SystemUniqueID"]);
            var bill = create ? CtBill(service, id) : Store.Find("ContestBills", "ID", id);
            var it = create ? item(id) : null;
            if (create && it == null || !create && bill == null) return Result("ERR01", null, "تعذر إصدار الفاتورة");
            if (bill == null)
            {
                bill = new JObject { ["ServicesID"] = service, ["ItemID"] = id, ["UserId"] = b["UserId"], ["Amount"] = fee(it), ["Paid"] = false, ["Created"] = DateTime.Now.ToString("s") };
                Store.Insert("ContestBills", bill);
            }
            return Result("OPP00", CtSessionOf(bill));
        }

        // Kangaroo: a registration's venue is a testing body (TypeOfExamPremises 2) or a school (1).
        JObject KgVenue(JObject reg) => CtNum(reg["TypeOfExamPremises"]) == 1
            ? Store.Data("Schools").OfType<JObject>().Where(s => CtNum(s["ID"]) == CtNum(reg["ExamsSchoolID"])).Select(s => new JObject { ["ID"] = s["ID"], ["Name"] = s["ArabicName"], ["Capacity"] = 40 }).FirstOrDefault()
            : KgData["ExamEntities"].OfType<JObject>().FirstOrDefault(e => CtNum(e["ID"]) == CtNum(reg["ExamsSchoolID"]));
        JObject KgView(JObject reg)
        {
            var v = (JObject)reg.DeepClone(); var bill = CtBill(KgService, CtNum(reg["ID"])); var paid = CtPaid(bill);
            var venue = KgVenue(reg); var user = CtUser(CtNum(reg["UserID"]));
            v["HasInvoice"] = bill != null; v["BillsSessionID"] = bill?["ID"]; v["BillingAccount"] = bill == null ? null : "7" + bill["ID"].ToString().PadLeft(9, '0');
            v["BillsStatusID"] = paid ? 2 : 1; v["BillsStatusName"] = paid ? "مدفوعة" : "غير مدفوعة";
            v["RegistrationsStatusID"] = paid ? 2 : 1; v["RegistrationsStatusName"] = paid ? "مؤكد" : "بانتظار السداد";
            v["ExamsSchoolName"] = venue?["Name"]; v["SchoolLocation"] = venue?["SchoolLocation"];
            v["UserArabicFullName"] = CtName(user); v["UserCellularPhoneNumber"] = user?["Mobile"];
            v["SchoolName"] = Store.Find("Schools", "ID", reg["SchoolID"])?["ArabicName"]; v["EducationalClassesName"] = BbData["Classes"].FirstOrDefault(c => CtNum(c["ID"]) == CtNum(reg["EducationalClassesID"]))?["ArabicName"];
            return v;
        }
        List<JObject> KgRegs => Store.Table("KangarooRegistrations");

        // Bebras: the registration as the app posts it (Id, User, EducationInformation, ...).
        JObject BbReg(long userId) => Store.Table("BebrasRegistrations").LastOrDefault(x => CtNum(x["User"]?["UserId"]) == userId);
        JObject BbData => (JObject)Store.Data("contests-bebras");
        JObject BbView(JObject reg)
        {
            var v = (JObject)reg.DeepClone(); var bill = CtBill(BbService, CtNum(reg["ID"])); var paid = CtPaid(bill);
            v["Id"] = reg["ID"]; v["StudentCode"] = "B" + reg["ID"].ToString().PadLeft(6, '0'); v["AmountMoney"] = BbData["Fee"];
            v["HasInvoice"] = bill != null; v["BillsSessionID"] = bill?["ID"]; v["BillingAccount"] = bill == null ? null : "11" + bill["ID"].ToString().PadLeft(8, '0');
            v["BillsStatusID"] = paid ? 2 : 1; v["BillsStatusName"] = paid ? "مدفوعة" : "غير مدفوعة"; v["RegistrationsStatusID"] = paid ? 2 : 1;
            return v;
        }
        static string CtDecode(string s) { try { return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(s ?? "")); } catch (FormatException) { return s; } }

        // Mawhoob: a registration is {UserId, ExamId, ...}; free exams are confirmed at once, paid ones once their bill is paid.
        List<JObject> MwRegs => Store.Table("MawhoobRegistrations");
        JObject MwExam(long id) => Store.Data("contests-mawhoob").SelectTokens("$[*].Exams[*]").OfType<JObject>().FirstOrDefault(e => CtNum(e["Id"]) == id);
        JObject MwReg(long userId, long examId) => MwRegs.LastOrDefault(x => CtNum(x["UserId"]) == userId && CtNum(x["ExamId"]) == examId);
        int MwStatus(JObject reg) => reg == null ? 0 : (MwExam(CtNum(reg["ExamId"]))?.Value<decimal>("Amount") ?? 0) == 0 || CtPaid(CtBill(MwService, CtNum(reg["ID"]))) ? 2 : 1;

        [Routes]
        void MapContests()
        {
            // The user's profile as the services' data confirmation (core StudentDataConfirmation) reads it before
            // registering (Ibda, Kangaroo, Bebras, Mawhoob): the stored user with its contact, its school (data/Schools.json by the ministry ID) and class.
            Map("GET", "*/UserProfileService/api/Users/GetFullDetailsForServicesByUserId", r =>
            {
                if (!(CtUser(r.Long("userId")) is JObject u)) return Result("ERR09", null, "معرف المستخدم غير موجود");
                var school = Store.Find("Schools", "SchoolId", u["SchoolMinistryID"]);
                return Result("RES02", new JObject((JObject)u.DeepClone()) { ["Password"] = null, ["UserID"] = u["ID"],
                    ["UserContact"] = new JObject { ["UserID"] = u["ID"], ["Email"] = u["Email"], ["Mobile"] = u["Mobile"] },
                    ["userGuardian"] = u["userGuardian"] ?? new JObject { ["UserID"] = u["ID"] },
                    ["userBankAccount"] = TzBankAccount(u["ID"]),
                    ["userEducation"] = new JObject { ["UserID"] = u["ID"], ["IsStudent"] = true, ["School"] = school == null ? null : new JObject {
                        ["ID"] = school["ID"], ["NoorId"] = school["NoorId"], ["SchoolName"] = school["ArabicName"], ["SchoolEnglishName"] = school["EnglishName"], ["CityId"] = school["CityID"],
                        ["EducationalAdministration"] = Store.Find("EducationAdministrations", "ID", school["EducationAdministrationID"]),
                        ["Grade"] = new JObject { ["ID"] = school["GradeID"] }, ["Class"] = new JObject { ["ID"] = u["ClassName"]?["ID"], ["ArabicName"] = u["ClassName"]?["ArabicName"] } } } });
            });
            // The user as UserProfileService's UsersClient reads it (the Kangaroo parent's wizard, after adding a proxy account).
            Map("GET", "*/UserProfileService/api/Users/GetByUserId", r => CtUser(r.Long("userId")) is JObject u ? Result("RES02", PublicUser(u)) : Result("ERR09", null, "معرف المستخدم غير موجود"));
            // OPP00 when the user's profile holds the contact data the services need.
            Map("GET", "*/UserProfileService/api/Users/CheckConfirmation", r => CtUser(r.Long("userId")) is JObject u && !string.IsNullOrEmpty((string)u["Mobile"]) && !string.IsNullOrEmpty((string)u["Email"])
                ? Result("OPP00", true) : Result("ERR10", false, "يرجى استكمال بيانات التواصل"));

            // Kangaroo
            Map("GET", Kg + "Users/GetKangarooUserType", r =>
                Result("OPP00", CtNum(Store.Find("contests-kangaroo-usertypes", "UserId", r.Long("userId"))?["Type"]) is var t && t > 0 ? t : 3));
            Map("POST", Kg + "Users/AddVerifiedUser", r =>
            {
                var b = (JObject)r.Json; var saudi = CtNum(b["Nationality"]?["ID"] ?? b["Nationality"]?["Id"]) == 1; // a Saudi's ID is his national one, anyone else's a residence ID
                if (Store.Find("Users", "NationalID", (string)b["NationalID"]) != null) return Result("RES-2", null, "يوجد حساب مسجل برقم الهوية");
                var u = new JObject { ["FirstName"] = b["FirstName"], ["SecondName"] = b["SecondName"], ["ThirdName"] = b["ThirdName"], ["FamilyName"] = b["FamilyName"],
                    ["NationalID"] = b["NationalID"], ["Username"] = b["NationalID"], ["Mobile"] = b["Mobile"], ["Nationality"] = b["Nationality"], ["BirthDate"] = b["BirthDate"],
                    ["VerificationType"] = saudi ? 2 : 3, ["YakeenID"] = saudi ? b["NationalID"] : null, ["IqamaID"] = saudi ? null : b["NationalID"],
                    ["CreatedBy"] = b["CreatedBy"], ["Gender"] = true, ["IsProxy"] = true };
                var id = Store.Insert("Users", u); u["UserId"] = id;
                return Result("OPP00", id);
            });
            Map("GET", Kg + "Registrations/GetRegistrationOpenCloseStatus", r =>
            { var open = KgData.Value<bool>("RegistrationOpen"); return Result("OPP00", open, open ? "" : (string)KgData["ClosedMessage"]); });
            Map("GET", Kg + "Registrations/GetRegistrationsToExam", r =>
            {
                var rows = KgRegs.Where(x => (r.Long("id") <= 0 || CtNum(x["ID"]) == r.Long("id")) && (r.Long("userId") <= 0 || CtNum(x["UserID"]) == r.Long("userId"))).Select(KgView).ToList();
                return Result(rows.Count > 0 ? "OPP00" : "RES-1", rows, rows.Count > 0 ? "" : "لا يوجد تسجيل");
            });
            Map("POST", Kg + "Registrations/Create", r =>
            {
                var b = (JObject)r.Json;
                if (!KgData.Value<bool>("RegistrationOpen")) return Result("ERR01", null, (string)KgData["ClosedMessage"]);
                if (KgRegs.Any(x => CtNum(x["UserID"]) == CtNum(b["UserID"]))) return Result("RES-2", null, "الطالب مسجل في المسابقة");
                b.Remove("ID"); b["Created"] = DateTime.Now.ToString("s");
                return Result("OPP00", Store.Insert("KangarooRegistrations", b));
            });
            Map("POST", Kg + "Registrations/Update", r =>
            {
                var b = (JObject)r.Json; var reg = Store.Find("KangarooRegistrations", "ID", CtNum(b["ID"]));
                if (reg == null) return Result("RES-1", false, "لا يوجد تسجيل");
                foreach (var p in b.Properties().Where(p => p.Name != "ID" && p.Name != "CreatedBy" && p.Name != "Created")) reg[p.Name] = p.Value;
                return Result("OPP00", true);
            });
            Map("POST", Kg + "Registrations/AddMobileAppRegisteration", r => { Store.Insert("KangarooMobileRegistrations", new JObject { ["UserId"] = r.Long("userId") }); return Result("OPP00", true); });
            Map("POST", Kg + "Registrations/GeneratePayment", r => CtSession(r, KgService, true, id => Store.Find("KangarooRegistrations", "ID", id), _ => KgData.Value<decimal>("Fee")));
            Map("POST", Kg + "Registrations/GetSessionData", r => CtSession(r, KgService, false, null, null));
            // A teacher (Kangaroo user type 1) or a parent (2) finds a student's account by its ID number; nobody else, and not his own.
            Func<string, long, Func<BackendRequest, object>> student = (by, type) => r =>
            {
                if (CtNum(Store.Find("contests-kangaroo-usertypes", "UserId", r.Long(by))?["Type"]) != type) return Result("ERR01", null, "غير مصرح لك بتسجيل الطلاب");
                var u = Store.Find("Users", "NationalID", r.Arg("nationalId"));
                return u == null ? Result("NotFound", null, "لا يوجد حساب") : CtNum(u["ID"]) == r.Long(by) ? Result("ERR01", null, "لا يمكنك تسجيل نفسك") : Result("OPP00", PublicUser(u));
            };
            Map("GET", Kg + "Registrations/GetStudentUserByTeacher", student("teacherId", 1));
            Map("GET", Kg + "Registrations/GetStudentUserByParent", student("parentId", 2));
            Map("GET", Kg + "Registrations/GetRegCountCapacity", r =>
            {
                var id = r.Long("examsSchoolId"); var e = KgData["ExamEntities"].OfType<JObject>().FirstOrDefault(x => CtNum(x["ID"]) == id);
                return Result("RES00", new JObject { ["Capacity"] = e?["Capacity"] ?? 40, ["RegCount"] = KgRegs.Count(x => CtNum(x["ExamsSchoolID"]) == id), ["SchoolLocation"] = e?["SchoolLocation"] });
            });
            Map("GET", Kg + "Registrations/GetRegisteredStudentsByOther", r =>
            {
                var rows = KgRegs.Where(x => CtNum(x["CreatedBy"]) == r.Long("userId") && CtNum(x["UserID"]) != r.Long("userId")).Select(KgView)
                    .Select(v => new JObject { ["ID"] = v["ID"], ["StudentName"] = v["UserArabicFullName"], ["ExamsSchoolMsg"] = "مقر الاختبار: " + v["ExamsSchoolName"], ["RegistrationsStatusMsg"] = v["RegistrationsStatusName"] }).ToList();
                return Result(rows.Count > 0 ? "OPP00" : "NotFound", rows);
            });
            Map("GET", Kg + "Result/GetResult", r =>
            { var x = Store.Find("contests-kangaroo-results", "UserID", r.Long("userId")); return x == null ? Result("RES-1", null, "لم تصدر النتيجة") : Result("RES00", x); });
            JArray entities(Func<JObject, bool> where) => new JArray(KgData["ExamEntities"].OfType<JObject>().Where(where).Select(e => new JObject { ["ID"] = e["ID"], ["Id"] = e["ID"], ["Name"] = e["Name"] }));
            Map("GET", Kg + "Lookups/GetExamsEntity", r => Result("OPP00", entities(e => true)));
            Map("GET", Kg + "Lookups/GetExamsEntityForCoordinators", r =>
                Result("OPP00", entities(e => e["Gender"] == null || e["Gender"].Type == JTokenType.Null || e.Value<bool>("Gender") == (r.Arg("gender") == "1"))));
            JArray schools(BackendRequest r) => new JArray(Store.Data("Schools").OfType<JObject>()
                .Where(s => (r.Long("educationalAdministrationId") <= 0 || CtNum(s["EducationAdministrationID"]) == r.Long("educationalAdministrationId")) && (r.Long("schoolTypeId") <= 0 || CtNum(s["SchoolTypeID"]) == r.Long("schoolTypeId")))
                .Select(s => new JObject { ["ID"] = s["ID"], ["SchoolID"] = s["SchoolId"], ["SchoolName"] = s["ArabicName"] }));
            Map("GET", Kg + "Lookups/GetExamsSchools_V2", r => Result("OPP00", schools(r)));
            Map("GET", Kg + "Lookups/GetExamsSchools", r => Result("RES00", schools(r)));

            // Contest bills (the ids come encrypted, as the portal's helper gives them)
            Map("GET", "/PaymentService/api/Payments/GetPaymentInstructions", r => Result("RES00", KgData["PaymentInstructions"]));
            Map("POST", "/PaymentService/api/PPBills/CreateBillIfExistGetBill", r =>
            {
                var b = (JObject)r.Json; long service = CtNum(CtDecode((string)b["ServicesID"])), item = CtNum(CtDecode((string)b["SystemUniqueID"]));
                var reg = service == BbService ? Store.Find("BebrasRegistrations", "ID", item) : service == KgService ? Store.Find("KangarooRegistrations", "ID", item) : null;
                if (reg == null) return Result("ERR01", null, "تعذر إصدار الفاتورة");
                var bill = CtBill(service, item);
                if (bill == null) Store.Insert("ContestBills", bill = new JObject { ["ServicesID"] = service, ["ItemID"] = item, ["UserId"] = CtNum(CtDecode((string)b["UserID"])),
                    ["Amount"] = service == BbService ? BbData.Value<decimal>("Fee") : KgData.Value<decimal>("Fee"), ["Paid"] = false, ["Created"] = DateTime.Now.ToString("s") });
                decimal total = bill.Value<decimal>("Amount"), net = Math.Round(total / 1.15m, 2);
                return Result("OPP00", new JObject { ["ID"] = bill["ID"], ["Amount"] = net, ["VatAmount"] = 15, ["VatAmountValue"] = total - net, ["TotalAmount"] = total, ["TaxNumber"] = "300000000000003",
                    ["BillingAccount"] = service + bill["ID"].ToString().PadLeft(8, '0'), ["BillsStatusID"] = CtPaid(bill) ? 2 : 1, ["BillsStatusName"] = CtPaid(bill) ? "مدفوعة" : "غير مدفوعة",
                    ["LastPaymentDate"] = DateTime.Parse((string)bill["Created"]).AddDays(3).ToString("s") });
            });

            // Bebras
            Map("GET", Bb + "GetRegisteration", r => BbReg(r.Long("userId")) is JObject reg ? Result("RES00", BbView(reg)) : Result("RES-1", null, "لا يوجد تسجيل"));
            Map("GET", Bb + "IsCloseRegistration", r => Result("OPP00", BbData.Value<bool>("RegistrationClosed")));
            Map("POST", Bb + "InsertRegisteration", r =>
            {
                var b = (JObject)r.Json; var userId = CtNum(b["User"]?["UserId"]);
                if (userId == 0) return Result("ERR01", null, "بيانات الطالب غير مكتملة");
                var old = BbReg(userId);
                if (old == null && BbData.Value<bool>("RegistrationClosed")) return Result("ERR01", null, "انتهت فترة التسجيل");
                b["ID"] = old?["ID"] ?? 0; b.Remove("Id");
                return Result("OPP00", Store.Insert("BebrasRegistrations", b));
            });
            Map("POST", Bb + "GeneratePayment", r => CtSession(r, BbService, true, id => Store.Find("BebrasRegistrations", "ID", id), _ => BbData.Value<decimal>("Fee")));
            Map("POST", Bb + "GetSessionData", r => CtSession(r, BbService, false, null, null));
            Map("GET", Bb + "GetEducationalClasses", r =>
                Result("RES00", new JArray(BbData["Classes"].OfType<JObject>().Where(c => CtNum(c["LevelID"]) == r.Long("educationalLevelId")))));

            // Mawhoob
            Map("GET", Mw + "Services/GetAllandSelectedServicesbyUserId", r =>
            {
                var services = (JArray)Store.Data("contests-mawhoob").DeepClone(); var userId = r.Long("userId");
                foreach (var e in services.SelectTokens("$[*].Exams[*]").OfType<JObject>())
                {
                    var reg = MwReg(userId, CtNum(e["Id"])); var bill = reg == null ? null : CtBill(MwService, CtNum(reg["ID"]));
                    e["ExamRegisterationStatus"] = MwStatus(reg); e["IsRegistered"] = reg != null; e["ExamRegistertionID"] = reg?["ID"] ?? 0;
                    e["HasInvoice"] = bill != null; e["BillsSessionID"] = bill?["ID"] ?? 0; e["BillsStatusName"] = reg == null ? null : CtPaid(bill) ? "مدفوعة" : MwStatus(reg) == 2 ? "مجانية" : "غير مدفوعة";
                    e["CurrentRegistertionCount"] = MwRegs.Count(x => CtNum(x["ExamId"]) == CtNum(e["Id"]));
                }
                return Result("RES00", services);
            });
            Map("POST", Mw + "Services/GeneratePayment", r => CtSession(r, MwService, true, id => Store.Find("MawhoobRegistrations", "ID", id), reg => MwExam(CtNum(reg["ExamId"])).Value<decimal>("Amount")));
            Map("POST", Mw + "Services/GetSessionData", r => CtSession(r, MwService, false, null, null));
            Map("GET", Mw + "ExamsRegisteration/CheckUserToExam", r =>
                MwReg(r.Long("userId"), r.Long("examId")) != null ? Result("OPP00", false, "أنت مسجل في هذا الاختبار") : Result("OPP00", true));
            Map("GET", Mw + "ExamsRegisteration/CheckExamPrerequistsAndConflicts", r =>
            {
                var exam = MwExam(r.Long("examId"));
                if (exam == null) return Result("RES-1", "الاختبار غير موجود");
                var missing = (exam["PrerequistsExams"] as JArray ?? new JArray()).Any(p => MwStatus(MwReg(r.Long("userId"), CtNum(p is JObject o ? o["Id"] : p))) != 2);
                return Result("OPP00", missing ? "يجب التسجيل في الاختبارات المطلوبة أولاً: " + exam["PrerequistsExamsString"] : "Ok");
            });
            Map("POST", Mw + "ExamsRegisteration/SaveRegisteration", r =>
            {
                var b = (JObject)r.Json; long userId = CtNum(b["User"]?["UserId"]), examId = CtNum(b["Exam"]?["Id"]);
                if (MwExam(examId) == null || userId == 0) return Result("ERR01", null, "بيانات التسجيل غير مكتملة");
                if (MwReg(userId, examId) != null) return Result("RES-2", null, "أنت مسجل في هذا الاختبار");
                return Result("OPP00", Store.Insert("MawhoobRegistrations", new JObject { ["UserId"] = userId, ["ExamId"] = examId, ["Mobile"] = b["User"]?["Mobile"],
                    ["AltrMobile"] = b["User"]?["AltrMobile"], ["IsSaudiMother"] = b["IsSaudiMother"], ["MotherName"] = b["MotherName"], ["Created"] = DateTime.Now.ToString("s") }));
            });
            Map("POST", Mw + "ExamsRegisteration/DeleteExamRegisterationRequest", r =>
            {
                var reg = MwRegs.FirstOrDefault(x => CtNum(x["ID"]) == r.Long("registrationId") && CtNum(x["UserId"]) == r.Long("userId"));
                if (reg == null) return Result("RES-1", null, "لا يوجد طلب تسجيل");
                if (MwStatus(reg) == 2) return Result("ERR01", null, "لا يمكن إلغاء تسجيل مؤكد");
                MwRegs.Remove(reg);
                return Result("OPP00", true);
            });
            Map("GET", Mw + "ExamsRegisteration/GetExamRegisterationRequest", r =>
                MwReg(r.Long("userId"), r.Long("examId")) is JObject reg ? Result("RES00", new JObject { ["Id"] = reg["ID"], ["ExamRegisterationStatus"] = MwStatus(reg) }) : Result("RES-1", null));
            Map("POST", Mw + "ExamsRegisteration/ChangeExamRegisteration", r =>
            {
                var b = (JObject)r.Json; long userId = CtNum(b["UserId"]), newExam = CtNum(b["CurrentExamId"]);
                var reg = MwReg(userId, CtNum(b["OldExamId"]));
                if (reg == null) return Result("RES-1", "لا يوجد تسجيل في الاختبار");
                if (MwExam(newExam) == null || MwReg(userId, newExam) != null) return Result("ERR01", "لا يمكن التغيير إلى هذا الاختبار");
                reg["ExamId"] = newExam;
                return Result("OPP00", true);
            });

            // Qiyas grade: a code is sent by SMS (kept in QiyasCodes and Sms), then the code gives the grade.
            Map("POST", "/Qiyas/api/Qiyas/SendVerificationCode", r =>
            {
                var b = (JObject)r.Json;
                if (string.IsNullOrWhiteSpace((string)b?["Mobile"])) return Result("ERR00", false, "رقم الجوال مطلوب");
                var code = new Random().Next(1000, 10000).ToString();
                Store.Insert("QiyasCodes", new JObject { ["UserId"] = b["UserId"], ["Mobile"] = b["Mobile"], ["Code"] = code, ["GuardianName"] = b["GuardianName"], ["GuardianMobile"] = b["GuardianMobile"] });
                Store.Insert("Sms", new JObject { ["To"] = b["Mobile"], ["Message"] = "رمز التحقق: " + code, ["SentOn"] = DateTime.Now.ToString("s") });
                Send(b["Mobile"], "رمز التحقق: " + code);
                return Result("OPP00", true);
            });
            Map("GET", "/Qiyas/api/Qiyas/GetQiyasResult", r =>
            {
                var sent = Store.Table("QiyasCodes").LastOrDefault(c => CtNum(c["UserId"]) == r.Long("userId"));
                if (sent == null || (string)sent["Code"] != r.Arg("code")) return Result("ERR02", null, "رمز التحقق غير صحيح");
                var q = (JObject)Store.Data("contests-qiyas"); var g = q["Grades"].OfType<JObject>().FirstOrDefault(x => CtNum(x["UserId"]) == r.Long("userId"));
                if (g == null) return Result("ERR01", null, "لا توجد درجة مسجلة لك");
                var qualified = CtNum(g["Grade"]) >= q.Value<long>("PassGrade");
                return Result("RES00", new JObject { ["Grade"] = g["Grade"], ["QualifiedPrograms"] = qualified ? q["QualifiedPrograms"] : new JArray(), ["ExplainGrades"] = q["ExplainGrades"] });
            });
        }
    }
}
