using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Backend;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenbeBex.Tests.Account
{
    /// <summary>The account part's backend rules: what a save stores, a later read returns.</summary>
    public class AccountRoutesTests
    {
        private readonly PortalBackend _backend = new PortalBackend();
        private const string U = "https://api.portal.example/UserProfileService/api/";

        private JObject Call(string method, string path, object body = null)
        {
            using var client = new HttpClient(_backend, false);
            var req = new HttpRequestMessage(new HttpMethod(method), U + path);
            if (body != null) req.Content = new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JObject.Parse(client.SendAsync(req).Result.Content.ReadAsStringAsync().Result);
        }

        private static string Code(JObject r) => (string)r["ResultCode"];

        private long Register(string email, string mobile = "0511111111")
        {
            var r = Call("POST", "Registeration/SaveRegisteration", new { Email = email, Password = "Secret#1", Mobile = mobile, Types = new[] { 1 } });
            Assert.Equal("OPP00", Code(r));
            return (long)r["ResultObject"];
        }

        [Fact]
        public void RegistrationActivatesAndVerifiesTheIdentity()
        {
            Assert.Equal("ERR01", Code(Call("GET", "Registeration/CheckIfUserExistByIdentityorEmail?identityOrEmail=1122334455")));
            var id = Register("new@portal.example");
            Assert.Equal("ERR02", Code(Call("POST", "Registeration/SaveRegisteration", new { Email = "NEW@portal.example", Password = "x" })));
            Assert.False((bool)Call("GET", "Registeration/GetByEmail?email=new@portal.example")["ResultObject"]["IsEmailActivated"]);
            Assert.Equal(4, ((string)Call("GET", "Registeration/SendEmailToActivateEmail?email=new@portal.example")["ResultObject"]).Length);
            Assert.Equal("OPP00", Code(Call("GET", $"Registeration/UpdateRegisterationEmailActivated?id={id}&email=new@portal.example")));
            Assert.StartsWith(id + ",", (string)Call("GET", $"Registeration/ActivateByMobile?id={id}")["ResultObject"]);
            Assert.Equal("VER02", Code(Call("POST", "IdentityVerification/VerifyCitizenData", new { ID = id, YakeenID = "2122334455", FirstName = "أ", FamilyName = "ب" })));
            Assert.Equal("VER01", Code(Call("POST", "IdentityVerification/VerifyCitizenData", new { ID = id, YakeenID = "1122334455", FirstName = "أ", FamilyName = "ب" })));
            var user = _backend.Store.Find("Users", "ID", id);
            Assert.Equal(2, (int)user["VerificationType"]);
            Assert.True((bool)user["EmailActivation"] && (bool)user["MobileActivation"]);
            Assert.Equal("CHK01", Code(Call("GET", "Registeration/CheckIfUserExistByIdentityorEmail?identityOrEmail=1122334455")));
        }

        [Fact]
        public void RecoveryResetsThePasswordOrUpgradesByBirthDate()
        {
            var id = Register("lost@portal.example");
            var found = Call("GET", "CannotAccess/TryAccessMyAccount?accessWay=1&value=lost@portal.example");
            Assert.Equal("BERR5", Code(found));
            Assert.Equal(id, (long)found["ResultObject"]["ID"]);
            Assert.Equal("ERR09", Code(Call("GET", $"CannotAccess/RequestPasswordResetByEmail?userId={id}&email=other@portal.example&modifiedBy={id}&code=1234")));
            Assert.Equal("OPP00", Code(Call("GET", $"CannotAccess/RequestPasswordResetByEmail?userId={id}&email=lost@portal.example&modifiedBy={id}&code=1234")));
            Assert.Equal("OPP00", Code(Call("GET", $"RecoverUser/ResetPassword?userId={id}&password=NewPass_2")));
            Assert.Equal("NewPass_2", (string)_backend.Store.Find("Users", "ID", id)["Password"]);

            var old = _backend.Store.Insert("Users", new JObject { ["NationalID"] = "1099887766", ["Password"] = "x" });
            Assert.Equal("BERR7", Code(Call("GET", "CannotAccess/TryAccessMyAccount?accessWay=3&value=1099887766")));
            Assert.Equal("OPP00", Code(Call("GET", $"CannotAccess/UpgradeToAdvancedUser?userId={old}&email=old@portal.example&mobile=0522222222&password=Upg_3")));
            Assert.Equal("BERR5", Code(Call("GET", "CannotAccess/TryAccessMyAccount?accessWay=1&value=old@portal.example")));
        }

        [Fact]
        public void ChangePasswordChecksTheEncryptedCurrentPassword()
        {
            var id = Register("pw@portal.example");
            Assert.Equal("ERR04", Code(Call("POST", "Users/UpdatePassword", new { UserId = id, CurrentPassword = Encrypt("wrong"), NewPassword = Encrypt("Changed#4") })));
            Assert.Equal("OPP00", Code(Call("POST", "Users/UpdatePassword", new { UserId = id, CurrentPassword = Encrypt("Secret#1"), NewPassword = Encrypt("Changed#4") })));
            Assert.Equal("Changed#4", (string)_backend.Store.Find("Users", "ID", id)["Password"]);
        }

        [Fact]
        public void IdentityRequestIsPendingUntilStaffDecide()
        {
            var id = Register("gulf@portal.example");
            Assert.Equal("ERR09", Code(Call("GET", $"RegistrationIdentityVerificationRequests/GetDataByRegistrationID?registrationId={id}")));
            Assert.Equal("OPP00", Code(Call("POST", "RegistrationIdentityVerificationRequests/Insert", new { RegistrationID = id, FirstName = "أ", IdentityNumber = "X1" })));
            var status = Call("GET", $"RegistrationIdentityVerificationRequests/GetDataByRegistrationID?registrationId={id}");
            Assert.Equal(1, (int)status["ResultObject"]["RegistrationIdentityVerificationRequestsStatus"]["Id"]);
        }

        [Fact]
        public void EmailChangeRefusesAnAddressInUse()
        {
            var a = Register("a@portal.example");
            Register("b@portal.example");
            Assert.Equal("ERR02", Code(Call("GET", $"Users/UpdateEmailAddress?userId={a}&email=b@portal.example")));
            Assert.Equal("OPP00", Code(Call("GET", $"Users/UpdateEmailAddress?userId={a}&email=c@portal.example")));
            Assert.False((bool)_backend.Store.Find("Users", "ID", a)["EmailActivation"]);
        }

        [Fact]
        public void NewBankAccountReplacesTheCurrentOne()
        {
            var id = Register("bank@portal.example");
            Call("POST", "UserBankAccounts/Save", new { UserID = id, IBAN = "SA01", OwnerName = "A", IsCurrent = true });
            Call("POST", "UserBankAccounts/Save", new { UserID = id, IBAN = "SA02", OwnerName = "A", IsCurrent = true });
            var rows = _backend.Store.Table("UserBankAccounts");
            Assert.False((bool)rows[0]["IsCurrent"]);
            Assert.True((bool)rows[1]["IsCurrent"]);
            _backend.Store.Insert("BankTransactions", new JObject { ["UserId"] = id, ["TotalMoney"] = 500 });
            _backend.Store.Insert("BankTransactions", new JObject { ["UserId"] = id + 1, ["TotalMoney"] = 700 });
            var list = (JArray)Call("GET", $"UserBank/GetAllUserBeneficiarieInfo?treatmentId=-1&status=0&userId={id}")["ResultObject"];
            Assert.Equal(500, (int)Assert.Single(list)["TotalMoney"]);
        }

        // As Common/EncryptorHelper.EncryptString does it.
        private static string Encrypt(string text)
        {
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes("<ENCRYPTION_KEY>"));
            aes.IV = MD5.HashData(Encoding.UTF8.GetBytes("<ENCRYPTION_KEY>"));
            var bytes = Encoding.UTF8.GetBytes(text);
            return System.Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }
    }
}
