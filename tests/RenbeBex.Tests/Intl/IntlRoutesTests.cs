using System.Net.Http;
using System.Text;
using Backend;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenbeBex.Tests.Intl
{
    /// <summary>The intl part's backend rules: saves read back, statuses move only as the calls say, bills stay unpaid.</summary>
    public class IntlRoutesTests
    {
        private readonly PortalBackend _b = new PortalBackend();
        private const string S = "https://api.portal.example/Sofraa/api/", I = "https://api.portal.example/InternationalProgramsService/api/";

        private JObject Call(string method, string url, object body = null)
        {
            using var client = new HttpClient(_b, false);
            var req = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) req.Content = new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JObject.Parse(client.SendAsync(req).Result.Content.ReadAsStringAsync().Result);
        }

        private static string Code(JObject r) => (string)r["ResultCode"];

        private void Bill(string status) =>
            _b.Store.Insert("intl-Invoices", new JObject { ["UserId"] = 1, ["PaymentId"] = 501, ["ParticipationCost"] = "5000", ["PayStatus"] = status, ["Created"] = System.DateTime.Today, ["PaymentDays"] = 10 });

        [Fact]
        public void ASentRegistrationStaysSent()
        {
            Assert.Equal("RES-1", Code(Call("GET", S + "Registeration/GetRegisteration?userId=1")));
            Assert.Equal("OPP00", Code(Call("POST", S + "Registeration/SaveRegisteration", new { UserID = 1, RegistrationStatusID = 1 })));
            var reg = Call("GET", S + "Registeration/GetRegisteration?userId=1")["ResultObject"];
            Assert.Equal("OPP00", Code(Call("POST", S + "Registeration/SaveEducationalInformations", new { DesireId = reg["DesireId"], RegistrationStatusID = 2 })));
            Assert.Equal("OPP00", Code(Call("POST", S + "Registeration/SaveRegisteration", new { UserID = 1, RegistrationStatusID = 1 })));
            Assert.Equal(2, (int)Call("GET", S + "Registeration/GetRegisteration?userId=1")["ResultObject"]["RegistrationStatusID"]);
        }

        [Fact]
        public void RankedDesiresReadBackInTheirOrder()
        {
            var unranked = (JArray)Call("GET", I + "Desires/GetDesirePrograms?userId=1")["ResultObject"];
            Assert.All(unranked, d => Assert.Equal(-1, (int)d["DesireID"]));
            Assert.Equal("OPP00", Code(Call("POST", I + "Desires/SaveDesirePrograms?registrationId=4&userId=1", new[] { unranked[2], unranked[0] })));
            var ranked = (JArray)Call("GET", I + "Desires/GetDesirePrograms?userId=1")["ResultObject"];
            Assert.Equal(new[] { 3, 1 }, new[] { (int)ranked[0]["ProgramID"], (int)ranked[1]["ProgramID"] });
            Assert.True((int)ranked[0]["DesireID"] > 0);
        }

        [Fact]
        public void OnlyAPaidBillIsRefundedAndOnlyAnUnpaidOneCancelled()
        {
            Bill("SPS01");
            Assert.Equal("ERR00", Code(Call("POST", I + "Payment/RefundPaymentRequest", new { PaymentID = 501, ReasonId = 1 })));
            Assert.Equal("OPP00", Code(Call("POST", I + "Payment/CancelPaymentRequest", new { PaymentRequest = new { ID = 501 } })));
            Assert.Equal("ERR00", Code(Call("POST", I + "Payment/CancelPaymentRequest", new { PaymentRequest = new { ID = 501 } })));
            Assert.Equal("SPS06", (string)Call("GET", I + "Payment/GetStudentPaymentInstructionsForSADAD?userId=1")["ResultObject"]["PayStatus"]);
        }

        [Fact]
        public void PayingOpensASessionButLeavesTheBillUnpaid()
        {
            Bill("SPS01");
            Assert.Equal("ERR00", Code(Call("POST", I + "Payment/GeneratePayment", new { ReferenceId = 501, UserId = 2, Amount = 5000 })));
            Assert.Equal("OPP00", Code(Call("POST", I + "Payment/GeneratePayment", new { ReferenceId = 501, UserId = 1, Amount = 5000 })));
            var inv = Call("GET", I + "Payment/GetStudentPaymentInstructionsForSADAD?userId=1")["ResultObject"];
            Assert.Equal("SPS01", (string)inv["PayStatus"]);
            Assert.Equal("RES00", Code(Call("POST", I + "Payment/GetPaymentSession", new { UserId = 1, SystemUniqueID = inv["EvvalixPaymentMapId"] })));
        }

        [Fact]
        public void AReplyNeedsAnExistingComment()
        {
            Assert.Equal("ERR00", Code(Call("POST", I + "FollowUpComments/InsertFollowUpComments", new { UserID = 1, Comment = "رد", ParentID = 99 })));
            var thread = Call("POST", I + "FollowUpComments/InsertFollowUpComments", new { UserID = 1, Comment = "سؤال" });
            var id = (int)thread["ResultObject"][0]["ID"];
            Assert.Equal(2, ((JArray)Call("POST", I + "FollowUpComments/InsertFollowUpComments", new { UserID = 1, Comment = "رد", ParentID = id })["ResultObject"]).Count);
        }
    }
}
