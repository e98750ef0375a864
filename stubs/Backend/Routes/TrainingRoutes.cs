// Training courses (sapi.training.example/TrainingCourses/api/...): tracks, nominations, registration,
// courses, payments, refunds, exemption requests and program reports. Lookups come from
// data/training-lookups.json; everything the app saves lives in the Training* tables, and every read
// is computed from them. A bill stays unpaid until something outside the app (a test) sets Paid.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        JToken TrL(string name) => Store.Data("training-lookups")[name];
        static int TrI(JToken t, string k) => t?[k]?.Type is JTokenType.Integer or JTokenType.Float or JTokenType.String && int.TryParse(t[k].ToString(), out var v) ? v : 0;
        static object TrFound(IEnumerable<JToken> rows) { var a = new JArray(rows); return Result(a.Count > 0 ? "RES00" : "RES-1", a); }
        bool TrOn(string sw, BackendRequest r) => TrL("Switches")[sw]?.Any(t => (long)t == r.Long("programTrackID")) == true;
        /// <summary>The row with every key its contract requires (null where the row has none).</summary>
        JObject TrFull(JToken row, string contract) { var o = (JObject)row.DeepClone(); foreach (var k in TrL("Fields")[contract]) o[(string)k] ??= JValue.CreateNull(); return o; }
        /// <summary>The course with its seats left: its capacity less the students registered (awaiting payment or approved).</summary>
        JObject TrSeats(JToken c) { var o = (JObject)c.DeepClone(); o["TheRemainingSeats"] = (int)c["Capacity"] - Store.Table("TrainingStudentCourses").Count(s => (long)s["CourseID"] == (long)c["CourseID"] && (string)s["StatusCode"] is "CRS01" or "CRS02"); return o; }
        JObject TrCourse(int id) => (JObject)TrL("Courses").FirstOrDefault(c => TrI(c, "CourseID") == id);
        List<JObject> TrMine(string table, BackendRequest r) => Store.Table(table).Where(x => (long)x["UserId"] == r.Long("userID")).ToList();

        /// <summary>The student course as the app reads it: the course, its registration state, bill and refund.</summary>
        JObject TrStudentCourse(JObject sc)
        {
            var c = (JObject)TrCourse((int)sc["CourseID"]).DeepClone();
            var bill = Store.Table("TrainingBills").LastOrDefault(b => (long)b["SystemUniqueID"] == (long)sc["ID"]);
            var refund = Store.Find("TrainingRefunds", "StudentCourseID", sc["ID"]);
            var fees = (decimal)sc["FeesWhenRegistered"];
            c["StudentCourseID"] = sc["ID"]; c["ID"] = sc["ID"];
            c["StudentCourseStatusCode"] = sc["StatusCode"]; c["StudentCourseStatusName"] = TrL("StatusNames")[(string)sc["StatusCode"]];
            c["CourseFeesWhenRegistered"] = fees; c["CourseFees"] = fees;
            c["TotalCourseFees"] = fees * (1 + (decimal)c["ThePercentageOfVATForInvoice"] / 100);
            c["DoYouNeedTransportation"] = sc["NeedTransportation"];
            c["HasInvoice"] = bill != null; c["BillsSessionID"] = bill?["ID"] ?? 0;
            c["ShowPaymentSection"] = TrL("PaymentSectionTracks").Any(t => (long)t == (long)sc["ProgramTrackID"]);
            c["TotalRefund"] = refund?["TotalRefund"] ?? 0; c["Refund_Number"] = refund?["Refund_Number"]; c["Refund_StatusName"] = refund?["Refund_StatusName"];
            c["CourseClasses"] = new JArray();
            return c;
        }

        JObject TrDetailed(BackendRequest r, JObject course, JObject old = null)
        {
            var fees = (decimal)course["CourseFees"]; var vat = (decimal)course["ThePercentageOfVATForInvoice"];
            var d = new JObject
            {
                ["AvailableProgramCourse"] = course, ["CourseFees"] = fees, ["TotalFees"] = (fees * (1 + vat / 100)).ToString("0.##"),
                ["ThePercentageOfVATForInvoice"] = vat + "%", ["TermsAndConditionsUrl"] = course["TermsAndConditionsUrl"],
                ["CourseClasses"] = new JArray(), ["TheRemainingSeats"] = TrSeats(course)["TheRemainingSeats"]
            };
            if (old != null)
            {
                var paid = Store.Table("TrainingBills").Any(b => (long)b["SystemUniqueID"] == (long)old["ID"] && (bool)b["Paid"]) ? (decimal)old["FeesWhenRegistered"] : 0;
                d["OldCourseName"] = TrCourse((int)old["CourseID"])["CourseName"]; d["transferredCourseFees"] = paid; d["RelocatedCourseFeesdifference"] = fees - paid;
                d["IsRelocatedCourseWillHaveNewBill"] = fees > paid; d["IsRelocatedCourseWillHaveNewRefundRequest"] = fees < paid;
            }
            return d;
        }

        JObject TrAdd(BackendRequest r, int courseId, int programId)
        {
            var reg = Store.Table("TrainingRegistrations").FirstOrDefault(x => (long)x["UserId"] == r.Long("userID") && (long)x["ProgramTrackID"] == r.Long("programTrackID"));
            var fees = (decimal)TrCourse(courseId)["CourseFees"];
            var sc = new JObject { ["UserId"] = r.Long("userID"), ["RegistrationID"] = reg?["ID"], ["CourseID"] = courseId, ["ProgramID"] = programId, ["ProgramTrackID"] = r.Long("programTrackID"),
                ["StatusCode"] = fees > 0 ? "CRS02" : "CRS01", ["FeesWhenRegistered"] = fees, ["NeedTransportation"] = r.Arg("doYouNeedTransportation") == "true" };
            Store.Insert("TrainingStudentCourses", sc);
            return sc;
        }

        /// <summary>A paid bill approves the course it was raised for.</summary>
        JObject TrSettled(JObject sc)
        {
            if ((string)sc["StatusCode"] == "CRS02" && Store.Table("TrainingBills").Any(b => (long)b["SystemUniqueID"] == (long)sc["ID"] && (bool)b["Paid"]))
                sc["StatusCode"] = "CRS01";
            return sc;
        }

        IEnumerable<JObject> TrStudentCourses(BackendRequest r) => Store.Table("TrainingStudentCourses").Select(TrSettled);

        [Routes]
        void MapTraining()
        {
            const string A = "/TrainingCourses/api/";
            // Nominations, tracks and programs
            Map("GET", A + "NominationStudents/GetAllProgramNominationStudents", r => TrFound(TrMine("training-nominations", r).Where(n => (long)n["ProgramTrackID"] == r.Long("programTrackID"))));
            Map("GET", A + "NominationStudents/GetAvailableProgramTracksForStudent", r =>
                TrFound(TrL("Tracks").Where(t => TrMine("training-nominations", r).Any(n => (long)n["ProgramTrackID"] == (long)t["ID"]))));
            Map("GET", A + "NominationStudents/GetAvailableProgramsForStudent", r => Result("RES00", TrL("Programs").Where(p => (long)p["ProgramTrackID"] == r.Long("programTrackID")
                && (r.Long("attendanceTypeID") <= 0 || (long)p["AttendanceTypeID"] == r.Long("attendanceTypeID")))));
            Map("GET", A + "Programs/GetPrograms", r => { var p = TrL("Programs").FirstOrDefault(x => (long)x["ID"] == r.Long("programID")); return p == null ? Result("RES-1", null) : Result("RES00", TrFull(p, "Program")); });

            // Program reports (agreement requests): 1 requested, 2 accepted, 3 rejected, 4 returned
            Map("GET", A + "NominationStudents/GetProgramNominationStudentAggreementRequests", r =>
                TrFound(TrMine("TrainingReports", r).Where(x => (long)x["Program"]["ID"] == r.Long("programID")).Select(x =>
                { var o = (JObject)x.DeepClone(); o["Program"] = TrFull(TrL("Programs").First(p => (long)p["ID"] == (long)x["Program"]["ID"]), "Program"); return o; })));
            Map("POST", A + "NominationStudents/InsertProgramNominationStudentAggreementRequests", r =>
            {
                var o = (JObject)r.Json; if (string.IsNullOrEmpty((string)o["FileUrl"])) return Result("RES-20", null, "The report file is required");
                o["UserId"] = o["CreatedBy"]["ID"]; o["ApprovalStatus"] = new JObject { ["Id"] = 1, ["Name"] = "Requested" }; o["ID"] = 0;
                return Result("OPP00", o["Id"] = Store.Insert("TrainingReports", o));
            });
            Map("POST", A + "NominationStudents/UpdateProgramNominationStudentAggreementRequests", r =>
            {
                var o = (JObject)r.Json; var old = Store.Find("TrainingReports", "Id", o["Id"]); if (old == null) return Result("RES-1", null);
                old["FileUrl"] = o["FileUrl"]; old["ApprovalStatus"] = new JObject { ["Id"] = 1, ["Name"] = "Requested" };
                return Result("OPP00", old["Id"]);
            });

            // Registration in a track (the track comes from the nomination)
            Map("GET", A + "Registeration/GetRegisteration", r => TrFound(TrMine("TrainingRegistrations", r).Where(x => r.Long("calendarID") == -1 || (long)x["ProgramTrackID"] == r.Long("calendarID"))));
            Map("POST", A + "Registeration/InsertRegistration", r =>
            {
                var o = (JObject)r.Json; var n = Store.Find("training-nominations", "NominationStudentID", o["NominationStudentID"]);
                if (n == null) return Result("RES-1", null, "No nomination");
                if (Store.Table("TrainingRegistrations").Any(x => (long)x["UserId"] == (long)n["UserId"] && (long)x["ProgramTrackID"] == (long)n["ProgramTrackID"])) return Result("RES-2", null, "Already registered");
                o["UserId"] = n["UserId"]; o["ProgramTrackID"] = n["ProgramTrackID"]; o["ID"] = 0;
                return Result("OPP00", Store.Insert("TrainingRegistrations", o));
            });
            Map("POST", A + "Registeration/SaveRegistration", r =>
            {
                var o = (JObject)r.Json; var old = Store.Find("TrainingRegistrations", "ID", o["ID"]); if (old == null) return Result("RES-1", null);
                old.Merge(o); old["UserId"] = o["User"]["UserId"]; return Result("OPP00", old["ID"]);
            });
            Map("GET", A + "Registeration/GetQuestionAnswers", r => Result("RES00", TrL("QuestionAnswers")));

            // Lookups and switches
            Map("GET", A + "Lookups/GetAttendenceTypes", r => Result("RES00", TrL("AttendanceTypes")));
            Map("GET", A + "Lookups/GetCourseCategories", r => Result("RES00", TrL("CourseCategories")));
            Map("GET", A + "Lookups/GetExecutingAgenciesViewModel", r => Result("RES00", TrL("Agencies").Where(a => r.Long("cityID") < 0 || TrL("Courses").Any(c => (long)c["ExecutingAgencyID"] == (long)a["ID"] && (long)c["CityID"] == r.Long("cityID")))));
            Map("GET", A + "Lookups/GetUserCourseCities", r => Result("RES00", TrL("Cities")));
            Map("GET", A + "Lookups/GetRefundReasons", r => Result("RES00", TrL("RefundReasons")));
            Map("GET", A + "SystemConfiguration/GetCurrentSystemPeriodID", r => Result("RES00", new { Id = (int)TrL("SystemPeriodID") }));
            Map("GET", A + "SystemConfiguration/*", r => Result("RES00", TrOn(r.Path.Split('/').Last().Replace("Async", ""), r)));
            Map("GET", A + "ExemptFeeRequests/System_ExemptFeeRequests_IsEnabled", r => Result("RES00", TrOn("System_ExemptFeeRequests_IsEnabled", r)));
            Map("GET", A + "Allowed/Student_CancelMyCourse_Allowed_StudentCourseStatuses", r => Result("RES00", TrL("CancelStatuses")));
            Map("GET", A + "Allowed/Student_RelocateMyCourse_Allowed_StudentCourseStatuses", r => Result("RES00", TrL("RelocateStatuses")));

            // Courses
            IEnumerable<JToken> Available(BackendRequest r) => TrL("Courses").Where(c => (long)c["ProgramTrackID"] == r.Long("programTrackID")
                && (r.Long("programID") <= 0 || (long)c["ProgramID"] == r.Long("programID")) && (r.Long("cityID") <= 0 || (long)c["CityID"] == r.Long("cityID"))
                && (r.Long("executingAgencyID") <= 0 || (long)c["ExecutingAgencyID"] == r.Long("executingAgencyID")) && (r.Long("courseCategoryID") <= 0 || (long)c["CourseCategoryID"] == r.Long("courseCategoryID"))
                && (r.Long("attendanceTypeID") <= 0 || (long)c["AttendanceTypeID"] == r.Long("attendanceTypeID"))
                && !TrStudentCourses(r).Any(s => (long)s["UserId"] == r.Long("userID") && (long)s["CourseID"] == (long)c["CourseID"] && (string)s["StatusCode"] is "CRS01" or "CRS02")).Select(TrSeats);
            Map("GET", A + "StudentsCourses/GetAvailableCoursesForStudent", r => TrFound(Available(r)));
            Map("GET", A + "StudentsCourses/GetAvailableCoursesForStudentWithAttendancesTypes", r => TrFound(Available(r)));
            Map("GET", A + "StudentsCourses/GenerateAvailableCoursesForStudentDetailed", r => { var c = TrCourse((int)r.Long("courseID")); return c == null ? Result("RES-1", null) : Result("RES00", TrDetailed(r, c)); });
            Map("GET", A + "StudentsCourses/GenerateAvailableCoursesForStudentDetailedForRelocatedWithOldCourse", r =>
            {
                var c = TrCourse((int)r.Long("courseID")); if (c == null) return Result("RES-1", null);
                return Result("RES00", TrDetailed(r, c, r.Arg("isRelocate") == "true" ? Store.Find("TrainingStudentCourses", "ID", r.Arg("oldStudentCourseID")) : null));
            });
            Map("GET", A + "StudentsCourses/GetMyCourses", r => TrFound(TrStudentCourses(r).Where(s => (r.Long("studentCourseID") == -1 || (long)s["ID"] == r.Long("studentCourseID"))
                && r.Arg("registrationID") != "" && (long?)s["RegistrationID"] == r.Long("registrationID")).Select(TrStudentCourse)));
            Map("GET", A + "StudentsCourses/RegisterStudentCourse", r =>
            {
                var c = TrCourse((int)r.Long("courseID")); if (c == null) return Result("RES-1", 0);
                if (TrStudentCourses(r).Any(s => (long)s["UserId"] == r.Long("userID") && (long)s["CourseID"] == r.Long("courseID") && (string)s["StatusCode"] is "CRS01" or "CRS02"))
                    return Result("RES-2", 0, "Already registered in this course");
                return Result("OPP00", TrAdd(r, (int)r.Long("courseID"), (int)r.Long("programID"))["ID"]);
            });
            IEnumerable<JObject> InStatus(BackendRequest r) => TrStudentCourses(r).Where(s => (long)s["UserId"] == r.Long("userID") && (long)s["ID"] == r.Long("studentCourseID")
                && (r.Arg("studentCourseStatusCodes") ?? "").Split(',').Contains((string)s["StatusCode"]));
            Map("GET", A + "StudentsCourses/GetStudentCourses_ForCancelation", r => TrFound(InStatus(r).Select(TrStudentCourse)));
            Map("GET", A + "StudentsCourses/GetStudentCoursesForRelocation", r => TrFound(InStatus(r).Select(TrStudentCourse)));
            Map("POST", A + "StudentsCourses/CancelStudentCourse", r =>
            {
                var o = (JObject)r.Json; var sc = TrStudentCourses(r).FirstOrDefault(s => (long)s["ID"] == (long)o["StudentCourseID"] && (long)s["UserId"] == (long)o["UserID"]);
                if (sc == null || (string)sc["StatusCode"] is not ("CRS01" or "CRS02")) return Result("RES-1", null, "The course cannot be cancelled");
                var paid = Store.Table("TrainingBills").Any(b => (long)b["SystemUniqueID"] == (long)sc["ID"] && (bool)b["Paid"]);
                sc["StatusCode"] = paid ? "CRS04" : "CRS05"; sc["CancelReason"] = o["Reason"];
                if (paid) Store.Insert("TrainingRefunds", new JObject { ["StudentCourseID"] = sc["ID"], ["UserId"] = sc["UserId"], ["ProgramTrackID"] = sc["ProgramTrackID"],
                    ["TotalRefund"] = sc["FeesWhenRegistered"], ["TotalCourseFees"] = sc["FeesWhenRegistered"], ["IsRefundRequestAdded"] = false, ["Refund_StatusName"] = "Not requested" });
                return Result("OPP00", sc["ID"]);
            });
            Map("GET", A + "StudentsCourses/GetCanceledStudentCourseHaveRefunds", r => TrFound(TrMine("TrainingRefunds", r).Where(x => (long)x["ProgramTrackID"] == r.Long("programTrackID"))));
            Map("GET", A + "StudentsCourses/GetCanceledStudentCourseHaveRefundsById", r => { var x = Store.Find("TrainingRefunds", "StudentCourseID", r.Arg("studentCourseID")); return x == null ? Result("RES-1", null) : Result("RES00", x); });
            Map("GET", A + "StudentsCourses/RelocateStudentCourse", r =>
            {
                var old = TrStudentCourses(r).FirstOrDefault(s => (long)s["ID"] == r.Long("oldStudentCourseID") && (long)s["UserId"] == r.Long("userID"));
                if (old == null || TrCourse((int)r.Long("newCourseID")) == null || !TrL("RelocateStatuses").Any(x => (string)x == (string)old["StatusCode"])) return Result("RES-1", null, "The course cannot be moved");
                var sc = TrAdd(r, (int)r.Long("newCourseID"), (int)r.Long("programID"));
                sc["RelocatedFromID"] = old["ID"]; old["StatusCode"] = "CRS07";
                return Result("OPP00", sc["ID"]);
            });
            Map("GET", A + "StudentsCourses/GetTransportationByCourseId", r => { var c = TrCourse((int)r.Long("courseID")); return Result(c == null ? "RES-1" : "RES00", c == null ? null : new { CourseID = c["CourseID"], CourseName = c["CourseName"], ExecutingAgencyName = c["ExecutingAgencyName"] }); });

            // The bank-account check made before cancelling or moving a course (accounts saved by the account routes)
            Map("GET", "*/UserProfile/api/UserBank/IsUserBankAccountExists", r => Result("RES00", Store.Table("UserBankAccounts").Any(x => (long?)x["UserID"] == r.Long("userId"))));

            // Payments: a bill per invoice request, unpaid until marked paid outside the app
            Map("POST", A + "Payment/GeneratePayment", r =>
            {
                var o = (JObject)r.Json; var sc = Store.Find("TrainingStudentCourses", "ID", o["SystemUniqueID"]);
                if (sc == null || (long)sc["UserId"] != (long)o["UserId"] || (decimal)sc["FeesWhenRegistered"] <= 0) return Result("ERR00", null, "No bill can be raised");
                var bill = Store.Table("TrainingBills").FirstOrDefault(b => (long)b["SystemUniqueID"] == (long)sc["ID"]) ?? new JObject { ["ServicesID"] = o["ServicesID"], ["UserId"] = o["UserId"], ["SystemUniqueID"] = sc["ID"], ["Amount"] = sc["FeesWhenRegistered"], ["Paid"] = false };
                var id = Store.Insert("TrainingBills", bill);
                return Result("OPP00", new { SessionId = id.ToString(), Url = "https://payment.portal.example/pay/" + id });
            });
            Map("POST", A + "Payment/GetSessionData", r => { var b = Store.Find("TrainingBills", "ID", r.Json["SystemUniqueID"]); return b == null || (long)b["UserId"] != (long)r.Json["UserId"] ? Result("ERR00", null) : Result("OPP00", new { SessionId = b["ID"].ToString(), Url = "https://payment.portal.example/pay/" + b["ID"] }); });
            Map("GET", A + "Payment/GetStudentCoursePayments", r =>
            {
                var sc = Store.Find("TrainingStudentCourses", "ID", r.Arg("studentCourseID")); if (sc == null) return Result("RES-1", null);
                var c = TrStudentCourse(TrSettled(sc)); var bill = Store.Table("TrainingBills").LastOrDefault(b => (long)b["SystemUniqueID"] == (long)sc["ID"]);
                return Result("RES00", new { CourseFeesWhenRegistered = c["CourseFeesWhenRegistered"], ThePercentageOfVATForInvoice = c["ThePercentageOfVATForInvoice"], TotalCourseFees = c["TotalCourseFees"],
                    BillingAccount = bill?["ID"]?.ToString(), PayStatusCode = bill == null ? "NoBill" : (bool)bill["Paid"] ? "Paid" : "Unpaid", PayStatusName = bill == null ? "No invoice" : (bool)bill["Paid"] ? "Paid" : "Unpaid" });
            });
            Map("GET", A + "Payment/RefundCoursePayment", r =>
            {
                var x = Store.Find("TrainingRefunds", "ID", r.Arg("refundID"));
                if (x == null || (long)x["UserId"] != r.Long("userID") || (bool)x["IsRefundRequestAdded"]) return Result("RES-1", null, "No refund can be requested");
                x["IsRefundRequestAdded"] = true; x["RefundReason"] = r.Arg("refundReason"); x["Refund_StatusName"] = "Awaiting approval";
                return Result("OPP00", x["ID"]);
            });

            // Fee exemption requests: ESC01 pending, ESC02 accepted, ESC03 rejected, ESC04 returned, ESC05 cancelled
            // Asked for a registration that has no request yet, the answer is an unsaved placeholder (ID 0).
            Map("GET", A + "ExemptFeeRequests/GetExemptionRequests", r =>
            {
                var rows = TrMine("TrainingExemptions", r).Where(x => (long)x["ProgramTrackID"] == r.Long("programTrackID")
                    && (string.IsNullOrEmpty(r.Arg("registrationID")) || (long?)x["RegistrationID"] == r.Long("registrationID"))).ToList();
                if (rows.Count == 0 && r.Long("registrationID") > 0) rows.Add(new JObject { ["ID"] = 0, ["RegistrationID"] = r.Long("registrationID") });
                return TrFound(rows.Select(x => TrFull(x, "ExemptFeeRequest")));
            });
            Map("POST", A + "ExemptFeeRequests/InsertExemptionRequest", r =>
            {
                var o = (JObject)r.Json; var reg = Store.Find("TrainingRegistrations", "ID", o["RegistrationID"]);
                if (reg == null) return Result("RES-1", null, "Register in the track first");
                o["UserId"] = reg["UserId"]; o["ProgramTrackID"] = reg["ProgramTrackID"]; o["ExemptionStatusCode"] = "ESC01"; o["ID"] = 0;
                reg["IsRequestingExemption"] = o["IsRequestingExemption"]; reg["PassedExemptionRequestStep"] = true;
                return Result("OPP00", Store.Insert("TrainingExemptions", o), "Exemption Request sent successfully");
            });
            Map("POST", A + "ExemptFeeRequests/UpdateExemptionRequest", r =>
            {
                var o = (JObject)r.Json; var old = Store.Find("TrainingExemptions", "ID", o["ID"]);
                if (old == null || (string)old["ExemptionStatusCode"] is not ("ESC01" or "ESC03" or "ESC04")) return Result("RES-1", null, "The request cannot be changed");
                o["UserId"] = old["UserId"]; o["ProgramTrackID"] = old["ProgramTrackID"]; o["ExemptionStatusCode"] = "ESC01"; old.Merge(o);
                return Result("OPP00", old["ID"]);
            });
            Map("GET", A + "ExemptFeeRequests/CancelExemptionRequest", r =>
            {
                var x = TrMine("TrainingExemptions", r).LastOrDefault(e => (long?)e["RegistrationID"] == r.Long("registrationID") && (string)e["ExemptionStatusCode"] is "ESC01" or "ESC04");
                if (x == null) return Result("RES-1", null, "No pending request");
                x["ExemptionStatusCode"] = "ESC05"; return Result("OPP00", x["ID"], "the request has been canceled");
            });
            Map("GET", A + "ExemptFeeRequests/ValidateStudentDataBeforeRelocations", r =>
            {
                var old = TrStudentCourses(r).FirstOrDefault(s => (long)s["ID"] == r.Long("oldStudentCourseID"));
                if (old == null || TrCourse((int)r.Long("newCourseID")) == null) return Result("RES-1", null, "The course cannot be moved");
                r.Query["userID"] = old["UserId"].ToString();
                var sc = TrAdd(r, (int)r.Long("newCourseID"), (int)r.Long("programID")); sc["RelocatedFromID"] = old["ID"]; old["StatusCode"] = "CRS07";
                return Result("OPP00", sc["ID"]);
            });
        }
    }
}
