using System.Net.Http;
using System.Text;
using Backend;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenbeBex.Tests.Profile
{
    /// <summary>The e-portfolio's backend rules the jobs rest on: what a save stores, a later read returns, for its owner only.</summary>
    public class ProfileRoutesTests
    {
        private readonly PortalBackend _backend = new PortalBackend();
        private const string CP = "https://api.portal.example/CompleteProfileService/api/", T = "https://api.portal.example/Taarrof/api/";

        private JToken Call(string method, string url, object body = null)
        {
            using var client = new HttpClient(_backend, false);
            var req = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) req.Content = new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JToken.Parse(client.SendAsync(req).Result.Content.ReadAsStringAsync().Result);
        }

        private static string Code(JToken r) => (string)r["ResultCode"];

        [Fact]
        public void RecordsAreReadBackChangedAndDeletedOnlyByTheirOwner()
        {
            var id = (long)Call("POST", CP + "UserPrizes/InsertUserPrizes", new { UserID = 1, OrganizaionName = "الوزارة" })["ResultObject"];
            Assert.Equal("الوزارة", (string)Call("GET", CP + "UserPrizes/GetUserPrizes?id=-1&userId=1")["ResultObject"][0]["OrganizaionName"]);
            Assert.Equal("RES-1", Code(Call("GET", CP + "UserPrizes/GetUserPrizes?id=-1&userId=2")));
            Assert.Equal("RES-1", Code(Call("POST", CP + "UserPrizes/UpdateUserPrizes", new { ID = id, UserID = 2, OrganizaionName = "x" })));
            Assert.Equal("OPP00", Code(Call("POST", CP + "UserPrizes/UpdateUserPrizes", new { ID = id, UserID = 1, OrganizaionName = "الجامعة" })));
            Assert.Equal("الجامعة", (string)Call("GET", CP + $"UserPrizes/GetUserPrizes?id={id}&userId=1")["ResultObject"][0]["OrganizaionName"]);
            Assert.Equal("RES-1", Code(Call("POST", CP + "UserPrizes/DeleteUserPrizes", new { ID = id, UpdatedBy = 2 })));
            Assert.Equal("OPP00", Code(Call("POST", CP + "UserPrizes/DeleteUserPrizes", new { ID = id, UpdatedBy = 1 })));
            Assert.Equal(new[] { "Insert ProfilePrizes", "Update ProfilePrizes", "Delete ProfilePrizes" },
                Call("GET", CP + "Common/GetEPortfolioLogs?userId=1&logType=11&id=-1")["ResultObject"].Select(l => (string)l["ActionName"]));
        }

        [Fact]
        public void AgreementSurveysAndInterestsFollowTheUsersAnswers()
        {
            Assert.False((bool)Call("GET", CP + "Common/CheckUserAgreement?userId=1")["ResultObject"][0]["IsAgreementApproved"]);
            Call("POST", CP + "Common/UpdateUserAgreementApproval?userId=1&isApproved=true");
            Assert.True((bool)Call("GET", CP + "Common/CheckUserAgreement?userId=1")["ResultObject"][0]["IsAgreementApproved"]);

            var survey = new { UserID = 1, SurveyDesireID = 1, SurveyName = "استبيان الميول" };
            Assert.Equal("OPP00", Code(Call("POST", CP + "UserSurveyDesires/InsertUserSurveyDesires", survey)));
            Assert.Equal("RES-2", Code(Call("POST", CP + "UserSurveyDesires/InsertUserSurveyDesires", survey)));
            Assert.Equal("RES-1", Code(Call("GET", CP + "UserSurveyDesires/GetAvailableSurveyDesires?userId=1")));

            Call("POST", CP + "UserInterests/InsertUserIntresetsandTags?userId=1&tags=a,b&interestingTypeId=1");
            Call("POST", CP + "UserInterests/InsertUserIntresetsandTags?userId=1&tags=c&interestingTypeId=1");
            Assert.Equal("RES-20", Code(Call("POST", CP + "UserInterests/InsertUserIntresetsandTags?userId=1&tags=&interestingTypeId=1")));
            Assert.Equal("c", (string)Call("GET", CP + "UserInterests/GetUserInterests?userId=1")["ResultObject"].Single()["UserTags"].Single()["TagName"]);
        }

        [Fact]
        public void AnnouncementIsConfirmedOnlyByTheSmsCodeSent()
        {
            _backend.Store.Insert("DegreeResults", new JObject { ["UserID"] = 1, ["QiyasDegree"] = "1850", ["AnnouncementConfirm"] = false });
            Assert.Equal("RES-20", Code(Call("POST", T + "UnifiedRegisteration/UpdateMobileAndSocialReferences", new { userId = 1 })));
            Assert.Equal("OPP00", Code(Call("POST", T + "UnifiedRegisteration/UpdateMobileAndSocialReferences", new { userId = 1, mobile = "0555555555" })));
            var code = (string)_backend.Store.Table("SmsMessages").Single()["Code"];
            Assert.Equal("ERR00", Code(Call("POST", T + "DegreeAnnouncement/UpdateAnnouncementConfirm", new { userId = 1, smsConfirm = code == "1000" ? "1001" : "1000" })));
            Assert.False((bool)Call("GET", T + "DegreeAnnouncement/GetAcceptanceResult?userId=1")["ResultObject"]["AnnouncementConfirm"]);
            Assert.Equal("OPP00", Code(Call("POST", T + "DegreeAnnouncement/UpdateAnnouncementConfirm", new { userId = 1, smsConfirm = code })));
            Assert.True((bool)Call("GET", T + "DegreeAnnouncement/GetAcceptanceResult?userId=1")["ResultObject"]["AnnouncementConfirm"]);
            Assert.True((bool)Call("GET", T + "UnifiedRegisteration/CheckGradesVisibility?userId=1")["StudentCompletedHisData"]);
        }
    }
}
