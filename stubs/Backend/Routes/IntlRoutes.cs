// Routes of the intl part: the Sofraa application (registration, exemption, personal and educational
// data, desires, requests) and the international programs service (older registration, desires and
// questionnaire, invoices and payment requests, follow-up files, comments with the coordinators).
// State: tables "intl-*" of Store; lookups: data/intl-Lookups.json. A student's acceptance into a
// program (tables intl-LinkPrograms and intl-Invoices) is the staff's decision: no app call makes it.
// Bills stay unpaid (SPS01): nothing here marks one paid.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        const string SofraaApi = "/Sofraa/api/", IntlApi = "/InternationalProgramsService/api/";

        JToken IntlData(string name) => Store.Data("intl-Lookups")[name];

        static object IntlOk(object obj = null, string message = "Operation Succeeded") => Result("OPP00", obj, message);

        static object IntlFound(object obj) => obj == null ? Result("RES-1", null, "No Result Found") : Result("RES00", obj, "Result Found");

        static object IntlDetails(object result, string details) { ((JObject)result)["MoreDetails"] = details; return result; }

        // Answers once the caller's current work is done, as over a network.
        static async System.Threading.Tasks.Task<object> IntlLater(Func<object> answer) { await System.Threading.Tasks.Task.Yield(); return answer(); }

        static bool IntlSame(JToken a, object b) => a != null && a.Type != JTokenType.Null && a.ToString() == b?.ToString();

        // Registration is open while the current period's settings say so.
        object IntlOpen(BackendRequest r) => (bool)IntlData("Settings")["RegistrationOpen"]
            ? IntlDetails(IntlOk(true), "1") : IntlDetails(Result("ERR00", false, "التسجيل مغلق حالياً"), "0");

        JObject SofraaRegistration(long userId) => Store.Table("intl-SofraaRegistrations").FirstOrDefault(x => IntlSame(x["UserID"], userId));

        JObject IntlInvoice(long userId) => Store.Table("intl-Invoices").FirstOrDefault(x => IntlSame(x["UserId"], userId));

        JObject IntlInvoiceByPayment(long paymentId) => Store.Table("intl-Invoices").FirstOrDefault(x => IntlSame(x["PaymentId"], paymentId));

        /// <summary>The programs in the student's order (saved desires) or, before any save, unranked (DesireID -1).</summary>
        JArray IntlDesires(string table, long userId)
        {
            var saved = Store.Table(table).Where(x => IntlSame(x["UserId"], userId)).OrderBy(x => (int?)x["Order"] ?? 0).ToList();
            if (saved.Count > 0) return new JArray(saved.Select(x => x.DeepClone()));
            return new JArray(IntlData("Programs").Select((p, i) => new JObject
            {
                ["DesireID"] = -1, ["ProgramID"] = p["ID"], ["Name"] = p["Name"], ["Requirment"] = p["Requirment"], ["Order"] = i + 1, ["IsComplete"] = false
            }));
        }

        object IntlSaveDesires(string table, BackendRequest r)
        {
            long user = r.Long("userId"), reg = r.Long("registrationId");
            var list = r.Json as JArray;
            if (list == null || list.Count == 0) return Result("ERR00", null, "لا توجد رغبات");
            Store.Table(table).RemoveAll(x => IntlSame(x["UserId"], user));
            int order = 0;
            foreach (JObject d in list)
            {
                var row = new JObject { ["ProgramID"] = d["ProgramID"], ["Name"] = d["Name"], ["Requirment"] = d["Requirment"], ["RegistrationID"] = reg, ["UserId"] = user, ["Order"] = ++order, ["IsComplete"] = true };
                row["DesireID"] = Store.Insert(table, row);
            }
            return IntlOk();
        }

        /// <summary>A payment request as the payment gateway lists it: the bill with its refund, reissue and exemption requests.</summary>
        JObject IntlPaymentRequest(JObject inv)
        {
            var pid = (long)inv["PaymentId"];
            var refund = Store.Table("intl-Refunds").LastOrDefault(x => IntlSame(x["PaymentID"], pid));
            var reissue = Store.Table("intl-Reissues").LastOrDefault(x => IntlSame(x["PaymentID"], pid));
            var exemption = Store.Table("intl-FeeExemptions").LastOrDefault(x => IntlSame(x["PaymentID"], pid));
            var created = (DateTime)inv["Created"];
            var statusName = (string)IntlData("PayStatuses")[(string)inv["PayStatus"]];
            var user = Store.Find("Users", "ID", inv["UserId"]);
            return new JObject
            {
                ["ID"] = pid, ["BeneficaryUserId"] = inv["UserId"], ["NationalId"] = user?["NationalID"], ["UserArabicFullName"] = user == null ? null : $"{user["FirstName"]} {user["SecondName"]} {user["ThirdName"]} {user["FamilyName"]}", ["BillingAccount"] = inv["BillingAccount"], ["BillAmount"] = double.Parse((string)inv["ParticipationCost"]),
                ["BillDate"] = created, ["Created"] = created, ["PayStatus"] = inv["PayStatus"], ["PayStatusName"] = statusName, ["PaymentDate"] = inv["PaymentDate"],
                ["PaymentDays"] = inv["PaymentDays"], ["LastPaymentDate"] = created.AddDays((int)inv["PaymentDays"]), ["LastRefundDate"] = created.AddDays((int)IntlData("Settings")["RefundDays"]),
                ["ProgramName"] = inv["ProgramName"], ["RefundStatusID"] = refund?["RefundStatusID"], ["RefundStatus"] = refund?["RefundStatusName"], ["RefundReason"] = refund?["Reason"],
                ["RefundAmount"] = refund?["RefundedAmount"], ["BillsReissueRequestStatusID"] = reissue?["BillsReissueRequestStatusID"], ["ReissueRequestStatus"] = reissue == null ? null : "بانتظار المنسق",
                ["ExemptionStatusCode"] = exemption?["ExemptionStatusCode"], ["ExemptionStatus"] = exemption == null ? null : (string)IntlData("ExemptionStatuses")[(string)exemption["ExemptionStatusCode"]]
            };
        }

        /// <summary>The follow-up files of a list of templates, each with what the student uploaded for it.</summary>
        JArray IntlFiles(JToken templates, string table, Func<JObject, bool> mine, JObject extra)
        {
            var result = new JArray();
            foreach (JObject t in templates)
            {
                var f = (JObject)t.DeepClone();
                f.Merge(extra);
                var up = Store.Table(table).FirstOrDefault(x => mine(x) && IntlSame(x["FileID"], t["FileID"]));
                if (up != null) { f["ID"] = up["ID"]; f["FilePath"] = up["FilePath"]; f["Modified"] = up["Modified"]; f["IsProcessed"] = up["IsProcessed"] ?? false; }
                result.Add(f);
            }
            return result;
        }

        object IntlSaveFile(string table, BackendRequest r, params string[] keys)
        {
            var o = (JObject)r.Json;
            var user = (long?)o["CreatedBy"] ?? 0;
            if (string.IsNullOrEmpty((string)o["FilePath"])) return Result("ERR00", null, "لم يرفع ملف");
            var row = Store.Table(table).FirstOrDefault(x => IntlSame(x["UserID"], user) && keys.All(k => IntlSame(x[k], o[k]))) ?? new JObject();
            foreach (var k in keys) row[k] = o[k];
            row["UserID"] = user; row["FilePath"] = o["FilePath"]; row["Modified"] = DateTime.Now; row["IsProcessed"] = false;
            return IntlOk(Store.Insert(table, row));
        }

        [Routes]
        void MapIntl()
        {
            // ── Sofraa: registration (Services/Sofraa RegisterationClient) ──
            Map("GET", SofraaApi + "Registeration/CheckUserAndSettings", IntlOpen);
            Map("GET", SofraaApi + "Registeration/GetRegisteration", r =>
            {
                var reg = SofraaRegistration(r.Long("userId"));
                return reg != null ? IntlFound(reg) : Result("RES-1", new JObject { ["RegistrationId"] = 0, ["UserID"] = r.Long("userId"), ["RegistrationStatusID"] = 0, ["DesireId"] = 0 }, "No Result Found");
            });
            Map("POST", SofraaApi + "Registeration/SaveRegisteration", r =>
            {
                var o = (JObject)r.Json;
                var user = (long?)o["UserID"] ?? 0;
                if (user == 0) return Result("ERR00", null, "المستخدم غير معروف");
                var reg = SofraaRegistration(user) ?? new JObject { ["UserID"] = user, ["SystemPeriodId"] = IntlData("Period")["Id"] };
                // A sent registration stays sent: a later save keeps its status.
                var status = Math.Max((int?)reg["RegistrationStatusID"] ?? 0, (int?)o["RegistrationStatusID"] ?? 1);
                reg["RegistrationStatusID"] = status;
                reg["ExemptionStatusCode"] = o["ExemptionStatusCode"];
                var id = Store.Insert("intl-SofraaRegistrations", reg);
                reg["RegistrationId"] = id;
                reg["DesireId"] = id;
                return IntlOk(id);
            });
            Map("GET", SofraaApi + "Registeration/GetPersonalInformations", r =>
            {
                var info = Store.Find("intl-SofraaPersonal", "DesireId", r.Long("desireId"));
                if (r.Long("desireId") == 0) return Result("ERR00", null, "لا يوجد طلب");
                return IntlFound(info ?? new JObject { ["DesireId"] = r.Long("desireId"), ["CreatedBy"] = r.Long("userId"), ["HasParticipatedOutsideSA"] = false, ["HasTOEFLBefore"] = false });
            });
            Func<BackendRequest, object> savePersonal = r =>
            {
                var o = (JObject)r.Json;
                var desire = (long?)o["DesireId"] ?? 0;
                var reg = Store.Find("intl-SofraaRegistrations", "DesireId", desire);
                if (reg == null) return Result("ERR00", null, "لا يوجد طلب");
                var row = Store.Find("intl-SofraaPersonal", "DesireId", desire) ?? new JObject();
                row.Merge(o, new JsonMergeSettings { MergeNullValueHandling = MergeNullValueHandling.Merge });
                Store.Insert("intl-SofraaPersonal", row);
                // The registration takes the status the data was sent with (2 = sent), never going back.
                var status = (int?)o["RegistrationStatusID"] ?? 0;
                if (status > ((int?)reg["RegistrationStatusID"] ?? 0)) reg["RegistrationStatusID"] = status;
                return IntlOk();
            };
            Map("POST", SofraaApi + "Registeration/SavePersonalInformations", savePersonal);
            Map("POST", SofraaApi + "Registeration/SaveEducationalInformations", savePersonal);
            Map("GET", SofraaApi + "Registeration/GetExemptionRequestForStudent", r =>
                IntlFound(Store.Find("intl-SofraaExemptions", "RegistrationID", r.Long("registrationId")) ?? new JObject { ["RegistrationID"] = 0 }));
            Map("POST", SofraaApi + "Registeration/SaveExemptionRequest", r =>
            {
                var o = (JObject)r.Json;
                var reg = Store.Find("intl-SofraaRegistrations", "RegistrationId", (long?)o["RegistrationID"] ?? 0);
                if (reg == null) return Result("ERR00", null, "لا يوجد طلب");
                var row = Store.Find("intl-SofraaExemptions", "RegistrationID", reg["RegistrationId"]) ?? new JObject();
                row.Merge(o);
                // Asking for an exemption (or asking again after it was returned) puts it before the committee.
                row["ExemptionStatusCode"] = (bool?)o["IsRelatedTheFollowingcategories"] == true ? "ESC01" : null;
                row["Note"] = null;
                Store.Insert("intl-SofraaExemptions", row);
                return IntlOk();
            });
            Map("GET", SofraaApi + "Registeration/GetEducationalCountries", r => IntlFound(IntlData("Countries")));
            Map("GET", SofraaApi + "Registeration/GetAllFutureDomains", r => IntlFound(IntlData("Domains")));
            Map("GET", SofraaApi + "Registeration/GetRegistrationRequest", r =>
            {
                var reg = SofraaRegistration(r.Long("userId"));
                return reg == null ? IntlFound(null) : IntlFound(new JObject
                {
                    ["Id"] = reg["RegistrationId"], ["Status"] = "RS0" + reg["RegistrationStatusID"],
                    ["Message"] = (int)reg["RegistrationStatusID"] >= 2 ? "تم إرسال الطلب وهو قيد الدراسة" : "الطلب محفوظ ولم يرسل"
                });
            });
            Map("GET", SofraaApi + "Registeration/GetExemptionRequest", r =>
            {
                var ex = Store.Find("intl-SofraaExemptions", "RegistrationID", r.Long("registrationId"));
                var code = (string)ex?["ExemptionStatusCode"];
                return code == null ? IntlFound(null) : IntlFound(new JObject { ["Id"] = ex["ID"], ["Status"] = code, ["Message"] = IntlData("ExemptionStatuses")[code], ["Note"] = ex["Note"] });
            });
            Map("GET", SofraaApi + "Desires/GetDesirePrograms", r => IntlFound(IntlDesires("intl-SofraaDesires", r.Long("userId"))));
            Map("GET", SofraaApi + "Desires/GetProgramsInformationInstructions", r => IntlFound(IntlData("Settings")["InstructionsUrl"]));
            Map("POST", SofraaApi + "Desires/SaveDesirePrograms", r => IntlSaveDesires("intl-SofraaDesires", r));

            // ── International programs: registration and desires ──
            Map("GET", IntlApi + "Registeration/CheckUserAndSettings", IntlOpen);
            Map("GET", IntlApi + "Registeration/GetRegisteration", r =>
                IntlFound(Store.Table("intl-Registrations").FirstOrDefault(x => IntlSame(x["UserId"]?["UserId"], r.Long("userId")))));
            Map("GET", IntlApi + "Registeration/GetUserStatusAndCategory", r =>
            {
                var u = Store.Find("Users", "ID", r.Long("userId"));
                return u == null ? IntlFound(null) : IntlFound(new JObject { ["UserId"] = u["ID"], ["Email"] = u["Email"], ["Mobile"] = u["Mobile"], ["PersonalId"] = u["NationalID"], ["ClassId"] = u["ClassName"]?["ID"], ["ClassName"] = u["ClassName"]?["ArabicName"] });
            });
            Map("GET", IntlApi + "Registeration/GetCurrentSystemPeriod", r => IntlFound(IntlData("Period")));
            Map("POST", IntlApi + "Registeration/UpdateRegisteration", r =>
            {
                var o = (JObject)r.Json;
                var user = (long?)o["UserId"]?["UserId"] ?? 0;
                if (user == 0) return Result("ERR00", null, "المستخدم غير معروف");
                var old = Store.Table("intl-Registrations").FirstOrDefault(x => IntlSame(x["UserId"]?["UserId"], user));
                o["ID"] = old?["ID"] ?? 0;
                return IntlOk(Store.Insert("intl-Registrations", o));
            });
            Map("GET", IntlApi + "Desires/GetStudentScores", r =>
            {
                var s = Store.Find("intl-StudentScores", "UserId", r.Long("userId"));
                return IntlFound(new JObject { ["Result"] = s == null ? 0 : 1, ["QyiasScore"] = s?["QyiasScore"], ["StepScore"] = s?["StepScore"] });
            });
            Map("GET", IntlApi + "Desires/GetDesirePrograms", r => IntlFound(IntlDesires("intl-Desires", r.Long("userId"))));
            Map("GET", IntlApi + "Desires/GetProgramsInformationInstructions", r => IntlFound(IntlData("Settings")["InstructionsUrl"]));
            Map("POST", IntlApi + "Desires/SaveDesirePrograms", r => IntlSaveDesires("intl-Desires", r));
            Map("GET", IntlApi + "Desires/GetDesireSurvey", r => IntlFound(Store.Find("intl-Surveys", "DesireID", r.Long("desireId"))));
            Map("POST", IntlApi + "Desires/SaveDesireSurvey", r =>
            {
                var o = (JObject)r.Json;
                if (Store.Find("intl-Desires", "DesireID", o["DesireID"]) == null) return Result("ERR00", null, "لا توجد رغبات");
                o["ID"] = Store.Find("intl-Surveys", "DesireID", o["DesireID"])?["ID"] ?? 0;
                return IntlOk(Store.Insert("intl-Surveys", o));
            });

            // ── Invoices and payment requests ──
            Map("GET", IntlApi + "Payment/GetStudentPaymentInstructionsForSADAD", r =>
            {
                var inv = IntlInvoice(r.Long("userId"));
                if (inv != null) inv["PayStatusName"] = IntlData("PayStatuses")[(string)inv["PayStatus"]];
                return Result("RES00", inv, inv == null ? "No Result Found" : "Result Found");
            });
            Map("GET", IntlApi + "Payment/GetPaymentSettings", r => IntlFound(IntlData("PaymentSettings")));
            Map("POST", IntlApi + "Payment/GeneratePayment", r =>
            {
                var o = (JObject)r.Json;
                var inv = IntlInvoiceByPayment((long?)o["ReferenceId"] ?? 0);
                if (inv == null || !IntlSame(inv["UserId"], o["UserId"])) return Result("ERR00", null, "لا توجد فاتورة");
                if ((string)inv["PayStatus"] != "SPS01") return Result("ERR00", null, "الفاتورة غير قابلة للدفع");
                var session = Store.Insert("intl-PaymentSessions", new JObject { ["PaymentId"] = inv["PaymentId"], ["UserId"] = inv["UserId"], ["Amount"] = o["Amount"] });
                inv["EvvalixPaymentMapId"] = session;
                return IntlOk(new JObject { ["SessionId"] = session.ToString(), ["Url"] = $"https://api.portal.example/PaymentGateway/Checkout/{session}" });
            });
            Map("POST", IntlApi + "Payment/GetPaymentSession", r =>
            {
                var o = (JObject)r.Json;
                var s = Store.Find("intl-PaymentSessions", "ID", o["SystemUniqueID"]);
                return s == null || !IntlSame(s["UserId"], o["UserId"]) ? IntlFound(null) : IntlFound(new JObject { ["SessionId"] = s["ID"].ToString(), ["Url"] = $"https://api.portal.example/PaymentGateway/Checkout/{s["ID"]}" });
            });
            Map("POST", IntlApi + "Payment/RefundPaymentRequest", r =>
            {
                var o = (JObject)r.Json;
                var inv = IntlInvoiceByPayment((long?)o["PaymentID"] ?? 0);
                if (inv == null || (string)inv["PayStatus"] != "SPS02") return Result("ERR00", null, "لا يمكن استرجاع فاتورة غير مدفوعة");
                if (Store.Table("intl-Refunds").Any(x => IntlSame(x["PaymentID"], inv["PaymentId"]) && (int?)x["RefundStatusID"] != 10)) return Result("ERR00", null, "يوجد طلب استرجاع سابق");
                o["RefundStatusID"] = 1; o["RefundStatusName"] = "بانتظار المنسق";
                if (string.IsNullOrEmpty((string)o["Reason"])) o["Reason"] = IntlData("RefundReasons").FirstOrDefault(x => IntlSame(x["ID"], o["ReasonId"]))?["Name"];
                Store.Insert("intl-Refunds", o);
                inv["PayStatus"] = "SPS04";
                return IntlOk();
            });
            Map("POST", IntlApi + "Payment/ReissuePaymentRequest", r =>
            {
                var o = (JObject)r.Json;
                var inv = IntlInvoiceByPayment((long?)o["PaymentID"] ?? 0);
                if (inv == null || !new[] { "SPS05", "SPS06" }.Contains((string)inv["PayStatus"])) return Result("ERR00", null, "لا يمكن إعادة إصدار هذه الفاتورة");
                o["BillsReissueRequestStatusID"] = 1;
                return IntlOk(Store.Insert("intl-Reissues", o));
            });
            Map("POST", IntlApi + "Payment/CancelPaymentRequest", r =>
            {
                var inv = IntlInvoiceByPayment((long?)r.Json?["PaymentRequest"]?["ID"] ?? 0);
                if (inv == null || (string)inv["PayStatus"] != "SPS01") return Result("ERR00", null, "لا يمكن إلغاء هذه الفاتورة");
                inv["PayStatus"] = "SPS06";
                return IntlOk();
            });
            Map("POST", IntlApi + "Payment/InsertExemptionRequests", r =>
            {
                var o = (JObject)r.Json;
                var reg = Store.Find("intl-SofraaRegistrations", "RegistrationId", (long?)o["RegistrationID"] ?? 0);
                var inv = reg == null ? null : IntlInvoice((long)reg["UserID"]);
                if (inv == null || (string)inv["PayStatus"] != "SPS01") return Result("ERR00", null, "لا يمكن طلب الإعفاء لهذه الفاتورة");
                o["PaymentID"] = inv["PaymentId"]; o["ExemptionStatusCode"] = "ESC01";
                return IntlOk(Store.Insert("intl-FeeExemptions", o));
            });
            Map("GET", "/PaymentGatewayService/api/PaymentsRequests/GetPaymentsRequests", r =>
            {
                var inv = IntlInvoice(r.Long("userId"));
                var id = r.Long("id");
                var list = inv == null || (id != -1 && !IntlSame(inv["PaymentId"], id)) ? new JArray() : new JArray(IntlPaymentRequest(inv));
                return Result("RES00", list);
            });
            Map("GET", "/PaymentGatewayService/api/Configuration/GetServiceLastFeesConfiguration", r =>
                IntlFound(IntlData("FeesConfigurations").FirstOrDefault(x => IntlSame(x["ServiceID"], r.Long("serviceId")))));
            Map("GET", IntlApi + "Lookups/GetRefundReasons", r => IntlFound(IntlData("RefundReasons")));
            Map("GET", IntlApi + "Lookups/GetAllFutureDomains", r => IntlFound(IntlData("Domains")));

            // ── Follow-up files and comments ──
            Map("GET", IntlApi + "LinkProgramStudents/GetFollowupStudentPrograms", r =>
                Result("RES00", new JArray(Store.Table("intl-LinkPrograms").Where(x => IntlSame(x["UserId"], r.Long("userId"))))));
            Map("GET", IntlApi + "FollowUpFiles/CheckCanOpenGeneralFollowUp", r =>
            {
                // Follow-ups open once the student of a program has paid or been exempted.
                var user = r.Long("userId");
                var linked = Store.Table("intl-LinkPrograms").Any(x => IntlSame(x["UserId"], user) && (bool?)x["FollowUpTerminated"] != true);
                return IntlFound(linked && new[] { "SPS02", "SPS03" }.Contains((string)IntlInvoice(user)?["PayStatus"]));
            });
            Map("GET", IntlApi + "FollowUpFiles/IsGeneralFollowUpFilesApproved", r => IntlLater(() =>
            {
                // Approved when the coordinators processed every general file the student uploaded. Answered
                // later, as over a network: the follow-ups page asks before it has built its controls.
                var user = r.Long("userId");
                var general = IntlData("GeneralFiles");
                var ups = Store.Table("intl-GeneralUploads").Where(x => IntlSame(x["UserID"], user)).ToList();
                return Result("OPP00", general.All(t => ups.Any(u => IntlSame(u["FileID"], t["FileID"]) && (bool?)u["IsProcessed"] == true)));
            }));
            Map("GET", IntlApi + "FollowUpFiles/GetGeneralFiles", r =>
            {
                var user = r.Long("userId");
                return IntlFound(IntlFiles(IntlData("GeneralFiles"), "intl-GeneralUploads", x => IntlSame(x["UserID"], user), new JObject { ["UserID"] = user, ["IsGeneral"] = true }));
            });
            Map("GET", IntlApi + "FollowUpFiles/GetFollowUpStatuses", r => IntlFound(IntlData("FollowUpStatuses")));
            // The templates the lookups name (a general file's GeneralFilePath, a stage file's ProgramFilePath), each held as data/<path>.
            foreach (var path in IntlData("GeneralFiles").Concat(IntlData("StageFiles")).Select(t => ((string)t["GeneralFilePath"] ?? (string)t["ProgramFilePath"])?.TrimStart('/')).Where(p => p != null))
                Map("GET", "/" + path, r => System.IO.File.ReadAllBytes(System.IO.Path.Combine(BackendStore.DataFolder, path)));
            Map("POST", IntlApi + "FollowUpFiles/InsertGeneralFollowupFiles", r => IntlSaveFile("intl-GeneralUploads", r, "FileID"));
            Map("POST", IntlApi + "FollowUpFiles/InsertLinkProgramStudentFollowupFiles", r => IntlSaveFile("intl-StageUploads", r, "FileID", "LinkProgramStudentID"));
            Map("GET", IntlApi + "FollowUpFiles/DeleteLinkProgramStudentFollowupFiles", r =>
            {
                var n = Store.Table("intl-StageUploads").RemoveAll(x => IntlSame(x["ID"], r.Long("id")) && IntlSame(x["UserID"], r.Long("userId")));
                return n > 0 ? IntlOk() : Result("ERR00", null, "الملف غير موجود");
            });
            Map("GET", IntlApi + "LinkProgramStudents/GetLinkProgramStudentFollowupFiles", r =>
            {
                var user = r.Long("userId");
                var link = Store.Table("intl-LinkPrograms").FirstOrDefault(x => IntlSame(x["UserId"], user) && IntlSame(x["ProgramID"], r.Long("programId")));
                if (link == null) return IntlFound(null);
                var status = r.Long("statusId");
                var templates = new JArray(IntlData("StageFiles").Where(t => IntlSame(t["FollowUpStatusID"], status)));
                return IntlFound(IntlFiles(templates, "intl-StageUploads", x => IntlSame(x["UserID"], user) && IntlSame(x["LinkProgramStudentID"], link["LinkProgramStudentID"]),
                    new JObject { ["UserID"] = user, ["LinkProgramStudentID"] = link["LinkProgramStudentID"], ["ProgramID"] = link["ProgramID"], ["ProgramName"] = link["ProgramName"], ["CurrentFollowUpStatusID"] = link["CurrentFollowUpStatusID"] }));
            });
            Map("GET", IntlApi + "FollowUpComments/GetFollowUpComments", r =>
                Result("RES00", new JArray(Store.Table("intl-Comments").Where(x => IntlSame(x["UserID"], r.Long("userId"))))));
            Map("POST", IntlApi + "FollowUpComments/InsertFollowUpComments", r =>
            {
                var o = (JObject)r.Json;
                if (string.IsNullOrWhiteSpace((string)o["Comment"])) return Result("ERR00", null, "التعليق فارغ");
                if (o["ParentID"] != null && o["ParentID"].Type != JTokenType.Null && Store.Find("intl-Comments", "ID", o["ParentID"]) == null) return Result("ERR00", null, "التعليق الأصلي غير موجود");
                o["ID"] = 0; o["Commented"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm"); o.Remove("Childern");
                Store.Insert("intl-Comments", o);
                return IntlOk(new JArray(Store.Table("intl-Comments").Where(x => IntlSame(x["UserID"], o["UserID"]))));
            });
        }
    }
}
