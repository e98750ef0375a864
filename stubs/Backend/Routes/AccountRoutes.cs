// Routes of the account part: registration and activation, user data, identity verification,
// account recovery, the services a user uses, bank data, contact us and app feedback.
// Users live in Store.Table("Users") (seeded from data/Users.json); login is CoreRoutes.cs.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        static readonly Random CodeRandom = new Random();

        JObject UserById(long id) => Store.Table("Users").FirstOrDefault(u => (long?)u["ID"] == id);

        JObject UserByKey(string key) => string.IsNullOrWhiteSpace(key) ? null : Store.Table("Users").FirstOrDefault(u =>
            new[] { "Email", "Username", "NationalID", "IqamaID", "YakeenID" }.Any(f => string.Equals((string)u[f], key.Trim(), StringComparison.OrdinalIgnoreCase)));

        // Simple arguments travel in the query; the value is the first argument named like one of the names.
        static string A(BackendRequest r, params string[] names) =>
            names.Select(r.Arg).FirstOrDefault(v => v != null) ?? r.Query.Values.FirstOrDefault();

        static long L(BackendRequest r, params string[] names) => long.TryParse(A(r, names), out var v) ? v : 0;

        // Both verbs: the clients send simple arguments in the query whatever the verb.
        void Map2(string path, Func<BackendRequest, object> handler) { Map("GET", path, handler); Map("POST", path, handler); }

        string NewCode(string table, long userId, string to)
        {
            var code = CodeRandom.Next(1000, 10000).ToString();
            Store.Insert(table, new JObject { ["UserId"] = userId, ["To"] = to, ["Code"] = code, ["SentOn"] = DateTime.Now.ToString("s") });
            Send(to, "رمز التحقق: " + code);
            return code;
        }

        // Whether a code to confirm this address was sent to the user (RequestConfirm...WithoutCode) since it was last saved.
        bool Confirmed(JObject u, string to)
        {
            var sent = Store.Table("ContactConfirmations").LastOrDefault(x => (long?)x["UserId"] == (long?)u["ID"] && (string)x["To"] == to && x["SavedOn"] == null);
            if (sent != null) sent["SavedOn"] = DateTime.Now.ToString("s");
            return sent != null;
        }

        // The app sends passwords of the change-password call encrypted (Common/EncryptorHelper), which the portal reads with the app's own Decrypt.
        static string DecryptPassword(string cipher)
        {
            try { return RenbeBex.Common.EncryptorHelper.Decrypt(cipher); }
            catch (Exception) { return cipher; }
        }

        [Routes]
        void MapAccount()
        {
            // ── Registration (RegisterationClient) ──
            Map2("*/api/Registeration/CheckIfUserExistByIdentityorEmail", r =>
                UserByKey(A(r, "identityOrEmail", "value")) != null ? Result("CHK01", true, "المستخدم مسجل مسبقاً") : Result("ERR01", false, "المستخدم غير مسجل"));
            Map("POST", "*/api/Registeration/SaveRegisteration", r =>
            {
                var o = (JObject)r.Json;
                if (UserByKey((string)o["Email"]) != null) return Result("ERR02", null, "البريد الإلكتروني مستخدم من قبل");
                var u = new JObject
                {
                    ["Username"] = o["Email"], ["Email"] = o["Email"], ["Password"] = o["Password"], ["Mobile"] = o["Mobile"],
                    ["Gender"] = o["Gender"], ["BirthDate"] = o["BirthDate"], ["BirthDateHijri"] = o["BirthDateHijri"], ["Nationality"] = o["Nationality"],
                    ["Types"] = o["Types"], ["OtherType"] = o["OtherType"], ["RegistrationType"] = o["RegistrationType"],
                    ["EmailActivation"] = false, ["MobileActivation"] = false, ["VerificationType"] = 0, ["Created"] = DateTime.Now.ToString("s")
                };
                var id = Store.Insert("Users", u);
                u["UserId"] = id;
                return Result("OPP00", id, "تم التسجيل");
            });
            Map2("*/api/Registeration/GetByEmail", r =>
            {
                var u = UserByKey(A(r, "email"));
                if (u == null) return Result("ERR09", null, "لا يوجد حساب بهذا البريد");
                return Result("RES02", new JObject
                {
                    ["ID"] = u["ID"], ["Email"] = u["Email"], ["Mobile"] = u["Mobile"], ["Nationality"] = u["Nationality"],
                    ["BirthDate"] = u["BirthDate"], ["IsEmailActivated"] = u.Value<bool?>("EmailActivation") ?? false
                });
            });
            Map2("*/api/Registeration/SendEmailToActivateEmail", r =>
            {
                var email = A(r, "email");
                var u = UserByKey(email);
                return u == null ? Result("ERR09", null, "لا يوجد حساب بهذا البريد") : Result("OPP00", NewCode("Emails", (long)u["ID"], email));
            });
            Map2("*/api/Registeration/SendSMSToActivateMobile", r =>
            {
                var mobile = A(r, "mobile", "mobileNumber");
                return string.IsNullOrWhiteSpace(mobile) ? Result("ERR03", null, "رقم الجوال غير صحيح") : Result("OPP00", NewCode("SMS", 0, mobile));
            });
            Map2("*/api/Registeration/UpdateRegisterationEmailActivated", r =>
            {
                var u = UserById(L(r, "id", "userId", "registrationId"));
                if (u == null || !string.Equals((string)u["Email"], A(r, "email"), StringComparison.OrdinalIgnoreCase)) return Result("ERR09", null, "الحساب غير موجود");
                u["EmailActivation"] = true;
                return Result("OPP00", true);
            });
            Map2("*/api/Registeration/ActivateByMobile", r =>
            {
                var u = UserById(L(r, "id", "userId", "registrationId"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                u["MobileActivation"] = true;
                return Result("OPP00", $"{u["ID"]},{u["Email"]}");
            });

            // ── User data (UsersClient) ──
            Map2("*/api/Users/UpdateMobileForAPI", r =>
            {
                var u = UserById(L(r, "userId", "id"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                u["Mobile"] = A(r, "mobile", "mobileNumber");
                return Result("OPP00", true);
            });
            Map("POST", "*/api/Users/UpdateBasicInfo", r =>
            {
                var o = (JObject)r.Json;
                var u = UserById((long?)o["ID"] ?? 0);
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                foreach (var f in new[] { "FirstName", "SecondName", "ThirdName", "FamilyName", "EnglishFirstName", "EnglishSecondName", "EnglishThirdName", "EnglishFamilyName",
                             "Mobile", "Nationality", "Gender", "BirthDate", "BirthPlace", "ResidenceCountry", "ResidenceCity", "ResidenceOtherCity", "Types", "OtherType", "YakeenIssuePlace", "IqamaExpirationDate", "PersonalImageUrl" })
                    if (o[f] != null && o[f].Type != JTokenType.Null) u[f] = o[f];
                return Result("OPP00", true);
            });
            Map2("*/api/Users/UpdateEmailAddress", r =>
            {
                var u = UserById(L(r, "userId", "id"));
                var email = A(r, "email", "newEmail");
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                if (UserByKey(email) is JObject other && other != u) return Result("ERR02", null, "البريد الإلكتروني مستخدم من قبل");
                u["Email"] = email; u["EmailActivation"] = Confirmed(u, email);
                return Result("OPP00", true);
            });
            Map("POST", "*/api/Users/UpdatePassword", r =>
            {
                var o = (JObject)r.Json;
                var u = UserById((long?)o["UserId"] ?? 0);
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                if ((string)u["Password"] != DecryptPassword((string)o["CurrentPassword"])) return Result("ERR04", null, "كلمة المرور الحالية غير صحيحة");
                u["Password"] = DecryptPassword((string)o["NewPassword"]);
                return Result("OPP00", true);
            });
            Map2("*/api/Users/RequestConfirmMobileNumber", r =>
            {
                var u = UserById(L(r, "userId", "id"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                Store.Insert("SMS", new JObject { ["UserId"] = u["ID"], ["To"] = A(r, "mobile", "mobileNumber"), ["Code"] = A(r, "code"), ["SentOn"] = DateTime.Now.ToString("s") });
                Send(A(r, "mobile", "mobileNumber"), "رمز التحقق: " + A(r, "code"));
                return Result("OPP00", true);
            });
            Map2("*/api/Users/UpdateConfirmMobileNumber", r =>
            {
                var u = UserById(L(r, "userId", "id"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                u["MobileActivation"] = bool.TryParse(A(r, "isConfirmed", "confirmed"), out var b) ? b : true;
                return Result("OPP00", true);
            });
            Map2("*/api/Users/RequestConfirmEmailAddress", r =>
            {
                var u = UserById(L(r, "userId", "id"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                Store.Insert("Emails", new JObject { ["UserId"] = u["ID"], ["To"] = A(r, "email"), ["Code"] = A(r, "code"), ["SentOn"] = DateTime.Now.ToString("s") });
                Send(A(r, "email"), "رمز التحقق: " + A(r, "code"));
                return Result("OPP00", true);
            });
            // The confirmation page's verification buttons (StudentDataEditVM): the portal makes the code, sends it and hands
            // it back in MoreDetails, encrypted by the app's own EncryptorHelper (the app reads it with Decrypt() and checks
            // what is typed); the address then saved with it (UpdateEmailAddress, UpdateMobileWithSepratedCode) is confirmed.
            Func<BackendRequest, string, object> codeToConfirm = (r, to) =>
            {
                var u = UserById(L(r, "userId", "id"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                var answer = (JObject)Result("OPP00", true);
                answer["MoreDetails"] = RenbeBex.Common.EncryptorHelper.EncryptString(NewCode("ContactConfirmations", (long)u["ID"], to));
                return answer;
            };
            Map2("*/api/Users/RequestConfirmMobileNumberWithoutCode", r => codeToConfirm(r, A(r, "mobile", "mobileNumber")));
            Map2("*/api/Users/RequestConfirmEmailAddressWithoutCode", r => codeToConfirm(r, A(r, "email")));
            Map2("*/api/Users/UpdateMobileWithSepratedCode", r =>
            {
                var u = UserById(L(r, "userId", "id"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                var mobile = A(r, "mobile", "mobileNumber");
                u["Mobile"] = mobile; u["MobileActivation"] = Confirmed(u, mobile);
                return Result("OPP00", true);
            });

            // ── Identity verification ──
            Func<BackendRequest, bool, object> verify = (r, citizen) =>
            {
                var o = (JObject)r.Json;
                var u = UserById((long?)o["ID"] ?? 0);
                var idNo = citizen ? (string)o["YakeenID"] : (string)o["IqamaID"];
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                if (idNo == null || idNo.Length != 10 || idNo[0] != (citizen ? '1' : '2') || string.IsNullOrWhiteSpace((string)o["FirstName"]) || string.IsNullOrWhiteSpace((string)o["FamilyName"]))
                    return Result("VER02", false, "تعذر التحقق من بيانات الهوية");
                if (UserByKey(idNo) is JObject other && other != u) return Result("VER03", false, "رقم الهوية مسجل لحساب آخر");
                foreach (var f in new[] { "FirstName", "SecondName", "ThirdName", "FamilyName", "BirthDate", "BirthDateHijri", "Nationality", "ResidenceCountry", "ResidenceCity" })
                    if (o[f] != null && o[f].Type != JTokenType.Null) u[f] = o[f];
                if (citizen) { u["YakeenID"] = long.Parse(idNo); u["NationalID"] = idNo; } else u["IqamaID"] = idNo;
                u["VerificationType"] = citizen ? 2 : 3;
                return Result("VER01", true, "تم التحقق من الهوية");
            };
            Map("POST", "*/api/IdentityVerification/VerifyCitizenData", r => verify(r, true));
            Map("POST", "*/api/IdentityVerification/VerifyMuqeem", r => verify(r, false));
            Map("POST", "*/api/RegistrationIdentityVerificationRequests/Insert", r =>
            {
                var o = (JObject)r.Json;
                if (UserById((long?)o["RegistrationID"] ?? 0) == null) return Result("ERR09", null, "الحساب غير موجود");
                o["RegistrationIdentityVerificationRequestsStatus"] = new JObject { ["Id"] = 1, ["Name"] = "Pending" };
                return Result("OPP00", Store.Insert("RegistrationIdentityVerificationRequests", o));
            });
            Map2("*/api/RegistrationIdentityVerificationRequests/GetDataByRegistrationID", r =>
            {
                var id = L(r, "registrationId", "id");
                var row = Store.Table("RegistrationIdentityVerificationRequests").LastOrDefault(x => (long?)x["RegistrationID"] == id);
                return row == null ? Result("ERR09", null, "لا يوجد طلب") : Result("RES00", row);
            });
            Map("POST", "*/api/IdentityVerificationRequests/SaveVerificationRequest", r =>
            {
                var o = (JObject)r.Json;
                o["Status"] = "Pending";
                return Result("OPP00", Store.Insert("IdentityVerificationRequests", o));
            });

            // ── Account recovery (CannotAccessClient, RecoverUserClient) ──
            Map2("*/api/CannotAccess/TryAccessMyAccount", r =>
            {
                var u = UserByKey(A(r, "value"));
                if (u == null) return Result("ERR09", null, "لم يتم العثور على المستخدم");
                var result = new JObject { ["ID"] = u["ID"], ["Email"] = u["Email"], ["Mobile"] = u["Mobile"], ["BirthDate"] = u["BirthDate"] };
                // Without e-mail and mobile the account is recovered by birth date (BERR7).
                if (string.IsNullOrWhiteSpace((string)u["Email"]) && string.IsNullOrWhiteSpace((string)u["Mobile"])) return Result("BERR7", result, "استعادة الحساب بتاريخ الميلاد");
                return Result(string.IsNullOrWhiteSpace((string)u["Mobile"]) ? "BERR6" : "BERR5", result);
            });
            Func<string, string, Func<BackendRequest, object>> sendReset = (table, field) => r =>
            {
                var u = UserById(L(r, "userId"));
                var to = A(r, field.ToLowerInvariant());
                if (u == null || !string.Equals((string)u[field], to, StringComparison.OrdinalIgnoreCase)) return Result("ERR09", null, "البيانات غير مطابقة للحساب");
                Store.Insert(table, new JObject { ["UserId"] = u["ID"], ["To"] = to, ["Code"] = A(r, "code"), ["SentOn"] = DateTime.Now.ToString("s") });
                Send(to, "رمز التحقق: " + A(r, "code"));
                return Result("OPP00", true);
            };
            Map2("*/api/CannotAccess/RequestPasswordResetByEmail", sendReset("Emails", "Email"));
            Map2("*/api/CannotAccess/RequestPasswordResetByMobile", sendReset("SMS", "Mobile"));
            Map2("*/api/CannotAccess/UpgradeToAdvancedUser", r =>
            {
                var u = UserById(L(r, "userId"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                if (UserByKey(A(r, "email")) is JObject other && other != u) return Result("ERR02", null, "البريد الإلكتروني مستخدم من قبل");
                u["Email"] = A(r, "email"); u["Mobile"] = A(r, "mobile"); u["Password"] = A(r, "password");
                return Result("OPP00", true);
            });
            Map2("*/api/RecoverUser/ResetPassword", r =>
            {
                var u = UserById(L(r, "userId"));
                if (u == null) return Result("ERR09", null, "الحساب غير موجود");
                u["Password"] = A(r, "password");
                return Result("OPP00", true);
            });

            // ── My account ──
            Map2("*/api/AvailableServices/GetAvailableServices", r =>
            {
                var id = L(r, "userId", "id");
                return Result("RES00", new JArray(Store.Table("UserServices").Where(x => (long?)x["UserId"] == id)
                    .Select(x => new JObject { ["Name"] = x["Name"], ["URL"] = x["URL"] })));
            });
            // The portal's transfers to the user (data/BankTransactions*.json: the staff make them), each with the account it was paid into.
            Map2("*/api/UserBank/GetAllUserBeneficiarieInfo", r =>
                Result("RES00", new JArray(Store.Table("BankTransactions").Where(x => (long?)x["UserId"] == L(r, "userId")))));
            Map2("*/api/UserBank/GetUserBankInfo", r =>
                Store.Table("UserBankAccounts").LastOrDefault(x => (long?)x["UserID"] == L(r, "userId") && (bool?)x["IsCurrent"] != false) is JObject acc
                    ? Result("RES00", acc) : Result("ERR09", null, "لا توجد بيانات بنكية"));
            Map("POST", "*/api/UserBankAccounts/Save", r =>
            {
                var o = (JObject)r.Json;
                if (UserById((long?)o["UserID"] ?? 0) == null) return Result("ERR09", null, "الحساب غير موجود");
                foreach (var old in Store.Table("UserBankAccounts").Where(x => (long?)x["UserID"] == (long?)o["UserID"])) old["IsCurrent"] = false;
                return Result("OPP00", Store.Insert("UserBankAccounts", o));
            });

            // ── Contact us, app feedback ──
            Map("POST", "*/api/ContactUs/Send", r => Result("OPP00", Store.Insert("ContactUsMessages", (JObject)r.Json)));
            Map("POST", "*/api/AppVersion/PostUserFeedback", r =>
            {
                var o = (JObject)r.Json;
                o["Id"] = Store.Insert("UserFeedbacks", o);
                return o;
            });
            Map("POST", "*/api/AppVersion/UpdateUserFeedback", r =>
            {
                var o = (JObject)r.Json;
                var row = Store.Find("UserFeedbacks", "ID", (long?)o["Id"] ?? (long?)o["ID"] ?? 0);
                if (row == null) return Result("ERR09", null, "التقييم غير موجود");
                row["Feedback"] = o["Feedback"];
                return row;
            });
        }
    }
}
