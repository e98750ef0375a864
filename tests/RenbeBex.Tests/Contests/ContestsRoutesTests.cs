using System.Net.Http;
using System.Text;
using Backend;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenbeBex.Tests.Contests
{
    /// <summary>
    /// The rules the contests' jobs rest on, at the routes the app's Kangaroo, Bebras, Mawhoob and
    /// Qiyas clients call: what a save stores a later read returns, statuses move as the calls say,
    /// and a bill stays unpaid unless the test itself marks it paid.
    /// </summary>
    public class ContestsRoutesTests
    {
        private readonly PortalBackend _backend = new PortalBackend();
        private const string K = "https://api.portal.example/Kangaroo/api/", B = "https://api.portal.example/Bebras/api/Registeration/",
            M = "https://api.portal.example/Mawhoob/api/", P = "https://api.portal.example/PaymentService/api/", Q = "https://api.portal.example/Qiyas/api/Qiyas/";

        private JObject Call(string method, string url, object body = null)
        {
            using var client = new HttpClient(_backend, false);
            var req = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) req.Content = new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JObject.Parse(client.SendAsync(req).Result.Content.ReadAsStringAsync().Result);
        }
        private static string Code(JObject r) => (string)r["ResultCode"];
        private JToken KRegs(long user) => Call("GET", K + $"Registrations/GetRegistrationsToExam?id=-1&userId={user}&examsSchoolId=-1&entitiesCoordinatorsId=-1")["ResultObject"];
        private static string B64(object v) => System.Convert.ToBase64String(Encoding.UTF8.GetBytes(v.ToString()));

        [Fact]
        public void KangarooRegistrationIsListedAndItsBillStaysUnpaidUntilMarkedPaid()
        {
            Assert.Equal(3, (int)Call("GET", K + "Users/GetKangarooUserType?userId=1")["ResultObject"]);
            Assert.Equal("RES-1", Code(Call("GET", K + "Registrations/GetRegistrationsToExam?id=-1&userId=1")));
            var id = (long)Call("POST", K + "Registrations/Create", new { UserID = 1, ExamsSchoolID = 1, TypeOfExamPremises = 2 })["ResultObject"];
            Assert.Equal("RES-2", Code(Call("POST", K + "Registrations/Create", new { UserID = 1 })));
            var reg = KRegs(1)[0];
            Assert.Equal(id, (long)reg["ID"]);
            Assert.False((bool)reg["HasInvoice"]);
            Assert.Equal("مركز الرياض للاختبارات", (string)reg["ExamsSchoolName"]);
            var pay = Call("POST", K + "Registrations/GeneratePayment", new { ServicesID = 7, UserId = 1, SystemUniqueID = id });
            Assert.Equal("OPP00", Code(pay));
            reg = KRegs(1)[0];
            Assert.True((bool)reg["HasInvoice"]);
            Assert.Equal(1, (int)reg["RegistrationsStatusID"]);
            Assert.Equal(pay["ResultObject"]["SessionId"], Call("POST", K + "Registrations/GetSessionData", new { SystemUniqueID = (long)reg["BillsSessionID"] })["ResultObject"]["SessionId"]);
            _backend.Store.Find("ContestBills", "ID", (long)reg["BillsSessionID"])["Paid"] = true;
            Assert.Equal(2, (int)KRegs(1)[0]["RegistrationsStatusID"]);
            Assert.Equal("RES00", Code(Call("GET", K + "Result/GetResult?userId=1")));
            Assert.Equal("RES-1", Code(Call("GET", K + "Result/GetResult?userId=2")));
        }

        [Fact]
        public void KangarooClosedRegistrationRefusesWithTheServerMessage()
        {
            ((JObject)_backend.Store.Data("contests-kangaroo"))["RegistrationOpen"] = false;
            var status = Call("GET", K + "Registrations/GetRegistrationOpenCloseStatus");
            Assert.False((bool)status["ResultObject"]);
            var create = Call("POST", K + "Registrations/Create", new { UserID = 1 });
            Assert.Equal("ERR01", Code(create));
            Assert.Equal((string)status["ResultMessage"], (string)create["ResultMessage"]);
        }

        [Fact]
        public void KangarooParentAddsAProxyStudentAndSeesWhomHeRegistered()
        {
            Assert.Equal(2, (int)Call("GET", K + "Users/GetKangarooUserType?userId=90")["ResultObject"]);
            Assert.Equal("NotFound", Code(Call("GET", K + "Registrations/GetStudentUserByParent?parentId=90&nationalId=1122334455")));
            var sid = (long)Call("POST", K + "Users/AddVerifiedUser", new { FirstName = "سارة", SecondName = "علي", ThirdName = "محمد", FamilyName = "الشهري", NationalID = "1122334455", Mobile = "0555555555", CreatedBy = 90 })["ResultObject"];
            Assert.Equal("RES-2", Code(Call("POST", K + "Users/AddVerifiedUser", new { NationalID = "1122334455" })));
            Assert.Equal(sid, (long)Call("GET", K + "Registrations/GetStudentUserByParent?parentId=90&nationalId=1122334455")["ResultObject"]["ID"]);
            Assert.Equal("NotFound", Code(Call("GET", K + "Registrations/GetRegisteredStudentsByOther?userId=90")));
            Assert.Equal("OPP00", Code(Call("POST", K + "Registrations/Create", new { UserID = sid, CreatedBy = 90, ExamsSchoolID = 2, TypeOfExamPremises = 2 })));
            var students = Call("GET", K + "Registrations/GetRegisteredStudentsByOther?userId=90")["ResultObject"];
            Assert.Equal(sid, (long)students.Single()["ID"]);
            Assert.Equal("سارة علي محمد الشهري", (string)students[0]["StudentName"]);
            Assert.Equal(1, (int)Call("GET", K + "Registrations/GetRegCountCapacity?examsSchoolId=2")["ResultObject"]["RegCount"]);
        }

        [Fact]
        public void BebrasSaveIsReadBackEditedInPlaceAndBilledUnpaid()
        {
            Assert.Equal("RES-1", Code(Call("GET", B + "GetRegisteration?userId=1")));
            var reg = new { Id = 0, User = new { UserId = 1, Mobile = "0500000001" }, EducationInformation = new { ClassId = 10, SchoolId = 1 } };
            Assert.Equal("OPP00", Code(Call("POST", B + "InsertRegisteration", reg)));
            var read = Call("GET", B + "GetRegisteration?userId=1")["ResultObject"];
            var id = (long)read["Id"];
            Assert.True(id > 0);
            Assert.Equal(10, (int)read["EducationInformation"]["ClassId"]);
            Call("POST", B + "InsertRegisteration", new { Id = id, User = new { UserId = 1 }, EducationInformation = new { ClassId = 11, SchoolId = 1 } });
            read = Call("GET", B + "GetRegisteration?userId=1")["ResultObject"];
            Assert.Equal(id, (long)read["Id"]);
            Assert.Equal(11, (int)read["EducationInformation"]["ClassId"]);
            var bill = Call("POST", P + "PPBills/CreateBillIfExistGetBill", new { ServicesID = B64(11), UserID = B64(1), SystemUniqueID = B64(id) })["ResultObject"];
            Assert.Equal("غير مدفوعة", (string)bill["BillsStatusName"]);
            Assert.Equal((long)bill["ID"], (long)Call("POST", P + "PPBills/CreateBillIfExistGetBill", new { ServicesID = B64(11), UserID = B64(1), SystemUniqueID = B64(id) })["ResultObject"]["ID"]);
            Assert.True((bool)Call("GET", B + "GetRegisteration?userId=1")["ResultObject"]["HasInvoice"]);
            Assert.Equal("RES00", Code(Call("GET", P + "Payments/GetPaymentInstructions")));
        }

        private JObject Exam(long user, int id) => (JObject)Call("GET", M + $"Services/GetAllandSelectedServicesbyUserId?userId={user}")["ResultObject"][0]["Exams"].First(e => (int)e["Id"] == id);
        private object MReg(long user, int exam) => new { User = new { UserId = user }, Exam = new { Id = exam } };

        [Fact]
        public void MawhoobPaidExamPendsFreeExamConfirmsAndOnlyPendingCancels()
        {
            Assert.Equal(0, (int)Exam(1, 1)["ExamRegisterationStatus"]);
            Assert.Equal("يجب التسجيل في الاختبارات المطلوبة أولاً: اختبار موهبة الرياضيات", (string)Call("GET", M + "ExamsRegisteration/CheckExamPrerequistsAndConflicts?examId=3&userId=1")["ResultObject"]);
            Call("POST", M + "ExamsRegisteration/SaveRegisteration", MReg(1, 1));
            Call("POST", M + "ExamsRegisteration/SaveRegisteration", MReg(1, 2));
            Assert.False((bool)Call("GET", M + "ExamsRegisteration/CheckUserToExam?userId=1&examId=1")["ResultObject"]);
            var paid = Exam(1, 1);
            Assert.Equal(1, (int)paid["ExamRegisterationStatus"]);
            Assert.Equal(2, (int)Exam(1, 2)["ExamRegisterationStatus"]);
            Assert.Equal("OPP00", Code(Call("POST", M + "Services/GeneratePayment", new { ServicesID = 17, UserId = 1, SystemUniqueID = (long)paid["ExamRegistertionID"] })));
            Assert.True((bool)Exam(1, 1)["HasInvoice"]);
            string prereq() => (string)Call("GET", M + "ExamsRegisteration/CheckExamPrerequistsAndConflicts?examId=3&userId=1")["ResultObject"];
            Assert.NotEqual("Ok", prereq());
            _backend.Store.Find("ContestBills", "ID", (long)Exam(1, 1)["BillsSessionID"])["Paid"] = true;
            Assert.Equal(2, (int)Exam(1, 1)["ExamRegisterationStatus"]);
            Assert.Equal("Ok", prereq());
            Assert.Equal("ERR01", Code(Call("POST", M + $"ExamsRegisteration/DeleteExamRegisterationRequest?registrationId={(long)paid["ExamRegistertionID"]}&userId=1")));
            Call("POST", M + "ExamsRegisteration/SaveRegisteration", MReg(1, 3));
            Assert.Equal(1, (int)Exam(1, 3)["ExamRegisterationStatus"]);
            Assert.Equal("OPP00", Code(Call("POST", M + $"ExamsRegisteration/DeleteExamRegisterationRequest?registrationId={(long)Exam(1, 3)["ExamRegistertionID"]}&userId=1")));
            Assert.Equal(0, (int)Exam(1, 3)["ExamRegisterationStatus"]);
        }

        [Fact]
        public void MawhoobChangeMovesTheRegistrationToTheOtherExam()
        {
            Call("POST", M + "ExamsRegisteration/SaveRegisteration", MReg(1, 2));
            Assert.Equal("OPP00", Code(Call("POST", M + "ExamsRegisteration/ChangeExamRegisteration", new { CurrentExamId = 1, OldExamId = 2, UserId = 1, UpdatedBy = 1, LangId = 0 })));
            Assert.Equal(0, (int)Exam(1, 2)["ExamRegisterationStatus"]);
            Assert.Equal(1, (int)Exam(1, 1)["ExamRegisterationStatus"]);
            Assert.Equal("RES-1", Code(Call("POST", M + "ExamsRegisteration/ChangeExamRegisteration", new { CurrentExamId = 3, OldExamId = 2, UserId = 1 })));
        }

        [Fact]
        public void QiyasGradeIsShownOnlyForTheCodeSent()
        {
            Assert.Equal("ERR00", Code(Call("POST", Q + "SendVerificationCode", new { UserId = 1, Mobile = "" })));
            Assert.Equal("OPP00", Code(Call("POST", Q + "SendVerificationCode", new { UserId = 1, Mobile = "0500000001" })));
            var code = (string)_backend.Store.Table("QiyasCodes").Last()["Code"];
            Assert.Contains(code, (string)_backend.Store.Table("Sms").Last()["Message"]);
            Assert.Equal("ERR02", Code(Call("GET", Q + $"GetQiyasResult?userId=1&code={(code == "1234" ? "4321" : "1234")}")));
            var result = Call("GET", Q + $"GetQiyasResult?userId=1&code={code}")["ResultObject"];
            Assert.Equal("1845", (string)result["Grade"]);
            Assert.Equal(2, result["QualifiedPrograms"].Count());
        }
    }
}
