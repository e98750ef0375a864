using System.Net.Http;
using System.Text;
using Backend;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenbeBex.Tests.Tamayuz
{
    /// <summary>
    /// The rules the excellence-program and scholarship jobs rest on, at the routes the app's
    /// Tamayuz and Scholarship clients call: statuses move as the calls say, what a save stores a
    /// later read returns, and a bill stays unpaid.
    /// </summary>
    public class TamayuzRoutesTests
    {
        private readonly PortalBackend _backend = new PortalBackend();
        private const string T = "https://api.portal.example/Tamayuz/api/", S = "https://api.portal.example/Scholarship/api/";

        private JObject Call(string method, string url, object body = null)
        {
            using var client = new HttpClient(_backend, false);
            var req = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) req.Content = new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JObject.Parse(client.SendAsync(req).Result.Content.ReadAsStringAsync().Result);
        }
        private static string Code(JObject r) => (string)r["ResultCode"];
        private static object Reg(long user, bool saudiMother = false) => new { ID = 0, User = new { ID = user, UserID = user }, Major = "Engineering", IsSaudiMother = saudiMother };

        /// <summary>Saves a draft step and sends the registration; returns its id.</summary>
        private long Register(long user, bool saudiMother = false)
        {
            Assert.Equal("OPP00", Code(Call("POST", T + "Registeration/InsertStep?step=1", Reg(user, saudiMother))));
            Assert.Equal("OPP00", Code(Call("POST", T + "Registeration/Insert", Reg(user, saudiMother))));
            return (long)Call("GET", T + $"Registeration/GetStudentRegisteration?userId={user}")["ResultObject"]["ID"];
        }

        [Fact]
        public void DraftThenSendMovesTheStatusAndLocksTheDraft()
        {
            Assert.Equal("RES-1", Code(Call("GET", T + "Registeration/GetStudentRegisteration?userId=5")));
            Assert.Equal("CHK02", Code(Call("GET", T + "Registeration/IsValidAge?age=30")));
            Call("POST", T + "Registeration/InsertStep?step=1", Reg(5));
            var draft = Call("GET", T + "Registeration/GetStudentRegisteration?userId=5")["ResultObject"];
            Assert.Equal(1, (int)draft["RegisterationStatus"]["Id"]);
            Assert.Equal("Engineering", (string)draft["Major"]);
            Call("POST", T + "Registeration/Update", Reg(5));
            Assert.Equal(2, (int)Call("GET", T + "Registeration/GetStudentRegisteration?userId=5")["ResultObject"]["RegisterationStatus"]["Id"]);
            Assert.Equal("ERR01", Code(Call("POST", T + "Registeration/UpdateStep?step=2", Reg(5))));
            Assert.Single(Call("GET", T + "UserAlerts/GetUserAlerts?userId=5")["ResultObject"]);
        }

        [Fact]
        public void ReturnedFilesAreListedUntilAllAreUploadedAgain()
        {
            var id = Register(6);
            Assert.Equal("RES-1", Code(Call("GET", T + $"UserAttachments/GetUserAttachments?registrationId={id}")));
            _backend.Store.Find("TamayuzRegistrations", "ID", id)["UserAttachmentList"] = JArray.FromObject(new[] { new { Name = "Essay", StatusCode = "AST03" } });
            var list = (JArray)Call("GET", T + $"UserAttachments/GetUserAttachments?registrationId={id}")["ResultObject"];
            Assert.Equal("ERR01", Code(Call("POST", T + "UserAttachments/SaveDeletedUserAttachments", new { ID = id, UserAttachmentList = list })));
            list[0]["StatusCode"] = "AST01";
            Assert.Equal("OPP00", Code(Call("POST", T + "UserAttachments/SaveDeletedUserAttachments", new { ID = id, UserAttachmentList = list })));
            Assert.Equal("RES-1", Code(Call("GET", T + $"UserAttachments/GetUserAttachments?registrationId={id}")));
        }

        [Fact]
        public void AnInterviewSlotIsBookedOnceAndFreedWhenChanged()
        {
            var id = Register(7);
            var slot = (long)Call("GET", T + "ManageInterviews/GetInterviewsSchedualeDetails?schedualeId=2")["ResultObject"]["SchedualeDetails"][0]["ID"];
            Assert.Equal("OPP00", Code(Call("POST", T + "ManageInterviews/SaveUserInterviewsScheduale", new { RegisterationID = id, InterviewsSchedualeDetailID = slot, createdBy = 7 })));
            Assert.Equal("ERR01", Code(Call("POST", T + "ManageInterviews/SaveUserInterviewsScheduale", new { RegisterationID = id, InterviewsSchedualeDetailID = 11, createdBy = 7 })));
            Assert.Equal("ERR02", Code(Call("POST", T + "ManageInterviews/SaveUserInterviewsScheduale", new { RegisterationID = 99, InterviewsSchedualeDetailID = slot, createdBy = 8 })));
            Assert.DoesNotContain(Call("GET", T + "ManageInterviews/LoadAvaiableInterviewsScheduales")["ResultObject"], d => (int)d["Key"] == 2);
            var booking = Call("GET", T + "ManageInterviews/LoadUserInterviewsScheduale?userId=7")["ResultObject"][0];
            Assert.Equal("OPP00", Code(Call("GET", T + $"ManageInterviews/CheckBeforeDeleteUserInterviewsSchedualeDetails?registrationId={id}")));
            Assert.Equal("OPP00", Code(Call("POST", T + $"ManageInterviews/DeleteUserInterviewsScheduale?id={booking["ID"]}&createdBy=7")));
            Assert.Contains(Call("GET", T + "ManageInterviews/LoadAvaiableInterviewsScheduales")["ResultObject"], d => (int)d["Key"] == 2);
        }

        [Fact]
        public void AnExcusedAdvisorySessionFreesItsSlot()
        {
            var id = Register(8);
            var slots = (JArray)Call("GET", T + "AdvisoryMeetingsScheduales/GetdvisoryMeetingsSchedualeDetailsByDay?schedualeId=1&day=2030-02-03")["ResultObject"];
            Assert.Equal(2, slots.Count);
            Assert.Equal("OPP00", Code(Call("POST", T + $"UserAdvisoryMeetingsScheduale/SaveUserAdvisoryMeetingsScheduales?registrationId={id}&schedualeDetailsId=101&userId=8")));
            Assert.Equal("ERR01", Code(Call("POST", T + $"UserAdvisoryMeetingsScheduale/SaveUserAdvisoryMeetingsScheduales?registrationId={id}&schedualeDetailsId=102&userId=8")));
            var mine = Call("GET", T + "UserAdvisoryMeetingsScheduale/GetUserAdvisoryMeetingsSchedualesDetails?id=-1&userId=8")["ResultObject"][0];
            Call("POST", T + $"UserAdvisoryMeetingsScheduale/UpdateUserAdvisoryMeetingsSchedualeDetailsExcuse?id={mine["ID"]}&userId=8");
            Assert.Equal(3, (int)Call("GET", T + "UserAdvisoryMeetingsScheduale/GetUserAdvisoryMeetingsSchedualesDetails?id=-1&userId=8")["ResultObject"][0]["AppointmentStatus"]["Id"]);
            Assert.Equal(2, ((JArray)Call("GET", T + "AdvisoryMeetingsScheduales/GetdvisoryMeetingsSchedualeDetailsByDay?schedualeId=1&day=2030-02-03")["ResultObject"]).Count);
        }

        [Fact]
        public void ABillIsIssuedUnpaidAndStaysUnpaid()
        {
            var id = Register(9);
            Assert.False((bool)Call("GET", T + "Payments/GetStudentPaymentsInFo?id=-1&userId=9")["ResultObject"]["HasInvoice"]);
            Assert.Equal("OPP00", Code(Call("POST", T + "Payments/GeneratePayment", new { ServicesID = 5, UserId = 9, SystemUniqueID = id })));
            var info = Call("GET", T + "Payments/GetStudentPaymentsInFo?id=-1&userId=9")["ResultObject"];
            Assert.Equal("SPS01", (string)info["PayStatusCode"]);
            Assert.Equal("OPP00", Code(Call("POST", T + "Payments/GetSessionData", new { ServicesID = 5, UserId = 9, SystemUniqueID = (long)info["BillsSessionID"] })));
            Assert.Equal("SPS01", (string)Call("GET", T + "Payments/GetStudentPaymentsInFo?id=-1&userId=9")["ResultObject"]["PayStatusCode"]);
            Assert.True((bool)Call("GET", T + "CanceledRegisterRefund/IsStudentCanCancelOrRefundMyRegistration?userId=9&periodId=2")["ResultObject"]["IsCancelEnabled"]);
            _backend.Store.Table("TamayuzBills").ForEach(b => b["Paid"] = true); // the test's own payment
            Assert.Equal("SPS02", (string)Call("GET", T + "Payments/GetStudentPaymentsInFo?id=-1&userId=9")["ResultObject"]["PayStatusCode"]);
            Assert.True((bool)Call("GET", T + "CanceledRegisterRefund/IsStudentCanCancelOrRefundMyRegistration?userId=9&periodId=2")["ResultObject"]["IsRefundEnabled"]);
            Assert.Equal("OPP00", Code(Call("POST", T + "Registeration/CancelStudentRegistration", new { UserID = 9, RegisterationID = id, Reason = "سفر", StatusCode = "CRS01" })));
            Assert.Equal("CHK02", Code(Call("GET", T + "CanceledRegisterRefund/IsStudentCanCancelOrRefundMyRegistration?userId=9&periodId=2")));
        }

        [Fact]
        public void AnExemptionIsEditedOnlyWhenReturnedAndCancelledWhileUnderReview()
        {
            var id = Register(10);
            Assert.Equal("OPP00", Code(Call("POST", T + "ExemptFeeRequests/InsertExemptFeeRequest", new { CreatedBy = 10, RegistrationID = id, IsSonsOfMartyrs = true })));
            Assert.Equal("ERR02", Code(Call("POST", T + "ExemptFeeRequests/UpdateExemptFeeRequests", new { CreatedBy = 10, RegistrationID = id })));
            _backend.Store.Table("TamayuzExemptRequests")[0]["ExemptionStatusCode"] = "ESC04";
            Assert.Equal("OPP00", Code(Call("POST", T + "ExemptFeeRequests/UpdateExemptFeeRequests", new { CreatedBy = 10, RegistrationID = id })));
            Assert.Equal("ESC01", (string)Call("GET", T + "ExemptFeeRequests/GetExemptFeeRequests?id=-1&userId=10")["ResultObject"][0]["ExemptionStatusCode"]);
            Assert.Equal("OPP00", Code(Call("POST", T + $"ExemptFeeRequests/CancelExemptionRequest?registrationId={id}&userId=10")));
            Assert.Equal("RES-1", Code(Call("GET", T + "ExemptFeeRequests/GetExemptFeeRequests?id=-1&userId=10")));
        }

        [Fact]
        public void MotherDataNeedsASaudiMotherRegistration()
        {
            Register(11);
            Assert.False((bool)Call("GET", T + "SaudiMotherInfo/CanSaudiMotherRequest?userId=11")["ResultObject"]);
            var id = Register(12, saudiMother: true);
            Assert.True((bool)Call("GET", T + "SaudiMotherInfo/CanSaudiMotherRequest?userId=12")["ResultObject"]);
            Assert.Equal("OPP00", Code(Call("POST", T + "SaudiMotherInfo/InsertSaudiMotherInfo", new { CreatedBy = 12, RegistrationID = id, MotherName = "نورة" })));
            Assert.Equal("نورة", (string)Call("GET", T + "SaudiMotherInfo/GetSaudiMotherInfo?id=-1&userId=12")["ResultObject"][0]["MotherName"]);
        }

        [Fact]
        public void UniversitiesChainFromPresentedToAcceptedToDesired()
        {
            var id = Register(13);
            var unis = (JArray)Call("GET", T + $"UniversityScholarship/GetUniversities?registerationID={id}")["ResultObject"];
            Call("POST", T + $"UniversityScholarship/AddMultiyUserPresentedUniversities?userId=13&universityId=1", new { RegisterationID = id, University = unis[0] });
            Call("POST", T + $"UniversityScholarship/AddMultiyUserPresentedUniversities?userId=13&universityId=2", new { RegisterationID = id, University = unis[1] });
            Call("POST", T + $"UniversityScholarship/DeleteMultiyUserPresentedUniversities?userId=13&universityId=2", new { RegisterationID = id, University = unis[1] });
            Assert.Single(Call("GET", T + $"UniversityScholarship/GetUserPresentedUniversities?registerationID={id}")["ResultObject"]);
            Call("POST", T + "UniversityScholarship/AddUserAcceptedUniversities", new { RegistrationID = id, University = unis[0] });
            Assert.Equal("OPP00", Code(Call("POST", T + $"UniversityScholarship/CofirmUserAcceptedUniversities?registerationID={id}", new[] { 1 })));
            Assert.Equal(17, (int)Call("GET", T + "Registeration/GetStudentRegisteration?userId=13")["ResultObject"]["RegisterationStatus"]["Id"]);
            var order = new { RegistrationID = id, Scholarship = new { ID = 2 } };
            Assert.Equal("OPP00", Code(Call("POST", T + "UniversityScholarship/AddUserScholarshipOrders", order)));
            Assert.Equal("ERR01", Code(Call("POST", T + "UniversityScholarship/AddUserScholarshipOrders", order)));
        }

        [Fact]
        public void ScholarshipRegistrationContinuationAndRequirements()
        {
            Assert.Equal("RES-1", Code(Call("GET", S + "ScholarshipRegistration/GetRegisteration?userId=20")));
            Assert.Equal("OPP00", Code(Call("POST", S + "ScholarshipRegistration/SaveRegisteration", new { Id = 0, UserId = new { UserId = 20 }, EmailAddress = "s@portal.example", Mobile = "0500000000" })));
            var reg = Call("GET", S + "ScholarshipRegistration/GetRegisteration?userId=20")["ResultObject"];
            Assert.Equal(1, (int)Call("GET", S + "ScholarshipRegistration/CheckIsValidUserForUpdate?userId=20")["ResultObject"]);
            Assert.True((bool)Call("GET", S + "ScholarshipRegistration/CanShowWishToContinue?userId=20")["ResultObject"]);
            Call("POST", S + $"ScholarshipRegistration/UpdateRegisterationConfirmationStatus?registrationId={reg["Id"]}&wishToContinue=false&reason=x");
            Assert.False((bool)Call("GET", S + "ScholarshipRegistration/CanShowWishToContinue?userId=20")["ResultObject"]);
            Assert.False((bool)Call("GET", S + "PrerequisitsParticipations/CheckRequiredPrerequisitCompleted?userId=20")["ResultObject"]);
            Assert.Equal("OPP00", Code(Call("POST", S + "Prerequists/SavePrerequisitsChecklist", new { Id = 0, PrerequisitId = 1, UserId = new { UserId = 20 }, Value = "95" })));
            Assert.Equal("95", (string)Call("GET", S + "Prerequists/GetPrerequisitsChecklist?prerequisitId=1&userId=20")["ResultObject"]["Value"]);
            Assert.True((bool)Call("GET", S + "PrerequisitsParticipations/CheckRequiredPrerequisitCompleted?userId=20")["ResultObject"]);
            Assert.Equal("OPP00", Code(Call("POST", S + "PrerequisitsParticipations/SubmitUserParticipation?userId=20")));
            Assert.Equal(2, (int)Call("GET", S + "PrerequisitsParticipations/GetUsersPrerequisitsParticipations?userId=20&id=-1&status=-1")["ResultObject"][0]["Status"]["Id"]);
        }
    }
}
