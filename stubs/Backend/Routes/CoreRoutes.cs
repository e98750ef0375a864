// Routes of the start and the core: the OAuth token, users (login, by e-mail or identity, nominator,
// surveys), the app version and variables, lookups (data/*.json), services and their contents, home banners, SMS and
// e-mail sends (kept in tables "SMS"/"Emails": To, Message, SentOn), document uploads (table "Documents"),
// the student's school in the national education register (Yassir), and the SignalR notifications hub (Notify).
// Users live in Store.Table("Users") (seeded from data/Users.json) with the fields of the app's User
// contract; "Password" is kept as the app sends it (plain) and never sent back.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        [Routes]
        void MapCore()
        {
            Map("GET", "*/OAuth/api/OAuth", r =>
            {
                if (!Store.Table("ApiClients").Any(c => (string)c["Username"] == r.Arg("username") && (string)c["Password"] == r.Arg("password")))
                    return Result("ERR01", null, "Invalid API credentials");
                var row = new JObject { ["Username"] = r.Arg("username") };
                var id = Store.Insert("Tokens", row);
                return Result("RES01", (string)(row["Token"] = "Bearer " + Hash($"{r.Arg("username")}:{id}")));
            });

            // Users
            Map("GET", "*/UserProfile/api/Login/Login", r =>
            {
                var u = FindUser(r.Arg("username"));
                if (u == null || (string)u["Password"] != r.Arg("password"))
                    return Result("ERR01", null, "اسم المستخدم أو كلمة المرور غير صحيحة");
                if (u.Value<bool?>("MobileActivation") == false || u.Value<bool?>("EmailActivation") == false)
                    return Result("ERR05", null, "الحساب غير مفعل، يرجى إكمال التفعيل");
                u["LastLoginDate"] = DateTime.Now.ToString("s");
                return Result("RES01", PublicUser(u));
            });
            Map("GET", "*/UserProfile/api/Users/GetByEmailOrIdentity", r =>
                FindUser(r.Arg("emailOrIdentity")) is JObject u ? Result("RES02", PublicUser(u), "تم العثور على المستخدم") : Result("ERR09", null, "معرف المستخدم غير موجود"));
            Map("GET", "*/UserProfile/api/Users/GetByUserId", r =>
                Store.Find("Users", "ID", r.Long("userId")) is JObject u ? Result("RES02", PublicUser(u)) : Result("ERR09", null, "معرف المستخدم غير موجود"));
            Map("GET", "*/Taarrof/api/Nominators/GetNominatorByUserId", r =>
                Store.Find("Nominators", "NominatorUserId", r.Long("userId")) is JObject n ? Result("RES00", n) : Result("ERR01", null, "لست من ممثلي الموهوبين"));

            // Surveys
            Map("GET", "*/ServicesSurveys/api/Survey/DidUserRegisteredForSurveyBefore", r =>
                Result("RES00", Store.Table("SurveyAnswers").Any(a => a.Value<long>("UserId") == r.Long("userId") && a.Value<long>("ServiceId") == r.Long("serviceId"))));
            Map("GET", "*/ServicesSurveys/api/Survey/GetQuestions", r => Result("RES00", Store.Data("SurveyQuestions")));
            Map("POST", "*/ServicesSurveys/api/Survey/Answer", r =>
            {
                if (!(r.Json is JObject a) || a.Value<long?>("UserId") is not > 0) return false;
                a.Remove("ID");
                Store.Insert("SurveyAnswers", a);
                return true;
            });

            // App version: supported when the app's number is not below the minimum kept for its OS.
            Map("GET", "*/api/AppVersion/GetVersionInfoByOS", r =>
            {
                var os = r.Query.Values.FirstOrDefault(v => v.Equals("android", StringComparison.OrdinalIgnoreCase) || v.Equals("ios", StringComparison.OrdinalIgnoreCase));
                var number = r.Query.Values.FirstOrDefault(v => v != os && Version.TryParse(Pad(v), out _));
                var min = Store.Data("AppVersions").FirstOrDefault(v => string.Equals((string)v["OS"], os, StringComparison.OrdinalIgnoreCase));
                if (min == null || number == null) return Result("RES-1", false, "No Result Found");
                return Result("RES00", Version.Parse(Pad(number)) >= Version.Parse(Pad((string)min["MinimumVersion"])));
            });

            // The app's variables (AppSettings.GetAppVariableValue); a test may change them in the table.
            Map("GET", "*/api/AppVariables/GetAppVariables", r => Result("RES00", Store.Table("AppVariables")));

            // Services, their contents, banners
            Map("GET", "*/api/Services/GetServices", r => Result("RES00", Store.Table("Services")));
            Map("GET", "*/api/General/GetServicesInfo", r => Result("RES00", Store.Data("Services")));
            Map("GET", "*/api/Services/GetServiceContentsByContentType", r =>
            {
                var serviceId = ArgLike(r, "service");
                var typeId = ArgLike(r, "type");
                var contents = Store.Data("ServiceContents").OfType<JObject>().ToList();
                var rows = contents.Where(c => (string)c["ServiceId"] == serviceId && (typeId == null || (string)c["ContentTypeId"] == typeId))
                    .Select(c =>
                    {
                        var row = (JObject)c.DeepClone();
                        var service = (JObject)(Store.Data("Services").FirstOrDefault(s => (string)s["Id"] == serviceId) ?? new JObject { ["Id"] = serviceId }).DeepClone();
                        service["ServicesContents"] = new JArray(contents.Where(x => (string)x["ServiceId"] == serviceId).Select(x => x.DeepClone()));
                        row["Services"] = service;
                        return row;
                    }).ToList();
                return Result(rows.Count > 0 ? "RES00" : "RES-1", rows);
            });
            Map("GET", "*/api/Services/GetHomeBanners", r => Result("RES00", Store.Data("HomeBanners")));
            Map("GET", "*/api/General/GetAnnouncements", r => Result("RES00", Store.Data("HomeBanners")));

            // Lookups (LookupService and the shared lookup clients: .../api/Lookup/X or .../api/Lookups/X)
            Lookup("GetAreas", "Areas");
            Lookup("GetCountries", "Countries");
            Lookup("GetNationalities", "Nationalities");
            Lookup("GetNationalitiesGCC", "Nationalities", (r, o) => o.Value<bool>("IsGCC"));
            Lookup("GetTitleTypes", "TitleTypes");
            Lookup("GetCountryCodes", "CountryCodes");
            Lookup("GetKinshipType", "KinshipTypes");
            Lookup("GetSchoolTypes*", "SchoolTypes");
            Lookup("GetEducationalLevels", "EducationalLevels", (r, o) => o.Value<bool>("IsCurrent"));
            Lookup("GetAllEducationalLevels", "EducationalLevels");
            Lookup("GetAcademicTracks", "AcademicTracks");
            Lookup("GetAllBankTypes", "BankTypes");
            Lookup("GetExceptionalCategories", "ExceptionalCategories");
            Lookup("GetHowDidYouKnow", "HowDidYouKnow");
            Lookup("GetSaudiCities", "Cities", (r, o) => o.Value<int>("CountryID") == 1);
            Lookup("GetCitiesForTaarrof", "Cities", (r, o) => By(r, o, "AreaID", "areaIds", "areaId"));
            Lookup("GetCities*", "Cities", (r, o) => By(r, o, "AreaID", "areaId", "areaIds") && By(r, o, "CountryID", "countryID", "countryId"));
            Lookup("GetEducationalAdministrationByAreaID", "EducationAdministrations", (r, o) => By(r, o, "AreaID", "areaId") && By(r, o, "Gender", "gender", "isMale"));
            Lookup("GetEducationRegions", "EducationAdministrations", (r, o) => By(r, o, "CityID", "cityId") && By(r, o, "Gender", "gender"));
            Map("GET", "*/api/Schools/GetSchools", Schools);
            Map("GET", "*/api/Lookup*/GetSchools", Schools);

            // The national education register (Yassir): the school of the student whose record names it (SchoolMinistryID);
            // for a student whose record marks the register unavailable (RegisterUnavailable) it cannot answer (503).
            Map("GET", "*/api/Yassir/GetStudentEducationInformation*", r => FindUser(r.Arg("id"))?.Value<bool?>("RegisterUnavailable") == true
                ? new BackendResponse(HttpStatusCode.ServiceUnavailable) : StudentEducation(r.Arg("id")) ?? (object)JValue.CreateNull());

            // Notifications: what was sent is kept for tests to read (e.g. the code in an SMS).
            Map("POST", "*/Notifications/api/SMS/SendSMS", r =>
            {
                if (string.IsNullOrWhiteSpace(r.Arg("mobile"))) return Result("ERR00", null, "Operation Failed");
                var id = Store.Insert("Sms", new JObject { ["To"] = r.Arg("mobile"), ["Message"] = r.Arg("message"), ["SenderID"] = r.Arg("senderID"), ["SentOn"] = DateTime.Now.ToString("s") });
                Send(r.Arg("mobile"), r.Arg("message"));
                return Result("OPP00", id.ToString(), "Operation Succeeded");
            });
            Map("POST", "*/Notifications/api/Email/SendEmail", r =>
            {
                if (string.IsNullOrWhiteSpace(r.Arg("email"))) return Result("ERR00", null, "Operation Failed");
                var id = Store.Insert("Emails", new JObject { ["To"] = r.Arg("email"), ["Subject"] = r.Arg("subject"), ["Title"] = r.Arg("messageTitle"), ["Message"] = r.Json, ["SentOn"] = DateTime.Now.ToString("s") });
                Send(r.Arg("email"), r.Arg("subject") + ": " + r.Json);
                return Result("OPP00", id.ToString(), "Operation Succeeded");
            });

            // SignalR (the notifications hub, over long polling): Notify(userId, text) sends a user a message.
            Map("GET", "*/signalr/negotiate", r =>
            {
                var token = Guid.NewGuid().ToString("N");
                Store.Insert("SignalRConnections", new JObject { ["Token"] = token, ["UserId"] = r.Long("userId") });
                return new JObject { ["Url"] = "/signalr", ["ConnectionToken"] = token, ["ConnectionId"] = token, ["KeepAliveTimeout"] = null, ["DisconnectTimeout"] = 30.0,
                    ["ConnectionTimeout"] = 110.0, ["TryWebSockets"] = false, ["ProtocolVersion"] = r.Arg("clientProtocol") ?? "1.5", ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0 };
            });
            foreach (var verb in new[] { "GET", "POST" })
            {
                Map(verb, "*/signalr/connect", r => Poll(r, true));
                Map(verb, "*/signalr/reconnect", r => Poll(r, false));
                Map(verb, "*/signalr/poll", r => Poll(r, false));
                Map(verb, "*/signalr/start", r => new JObject { ["Response"] = "started" });
                Map(verb, "*/signalr/abort", r => { Store.Table("SignalRConnections").RemoveAll(c => (string)c["Token"] == r.Arg("connectionToken")); return new JObject(); });
            }

            // Documents: an upload is kept and answered (OPP00, the code the app takes for an upload done) as the views of its library open it: the path of its address on the portal's own host,
            // as the file picker's "Show" and the views put their own host in front, or the full address for a library that a view opens as it is (FullAddressLibraries); a GET of that address,
            // or of its path on any host, gives the bytes back.
            Map("POST", "*/SharepointAPIProxy/api/Documents/UploadDocument", r =>
            {
                var data = r.Files.Count > 0 ? r.Files[0].Data
                    : r.Json is JArray a ? a.Select(b => (byte)b).ToArray() : r.Json?.Type == JTokenType.String ? Convert.FromBase64String((string)r.Json) : null;
                var name = r.Arg("fileName") ?? (r.Files.Count > 0 ? r.Files[0].FileName : null);
                if (data == null || data.Length == 0 || string.IsNullOrWhiteSpace(name)) return Result("ERR00", null, "Operation Failed");
                var row = new JObject { ["FileName"] = name, ["SiteCollection"] = r.Arg("SiteCollection"), ["DocumentLibrary"] = r.Arg("documentLibrary"), ["WebUrl"] = r.Arg("WebUrl"), ["Data"] = Convert.ToBase64String(data) };
                var id = Store.Insert("Documents", row);
                var url = (string)(row["Url"] = $"https://services.foundation-portal.example/SharepointAPIProxy/Documents/{id}/{Uri.EscapeDataString(name)}");
                return Result("OPP00", FullAddressLibraries.Contains(r.Arg("SiteCollection") + r.Arg("documentLibrary")) ? url : new Uri(url).AbsolutePath, "Result Found");
            });
            Map("GET", "*/SharepointAPIProxy/Documents/*", r =>
            {
                var doc = Store.Table("Documents").FirstOrDefault(d => new Uri((string)d["Url"]).AbsolutePath.Equals(r.Path, StringComparison.OrdinalIgnoreCase));
                return doc != null ? Convert.FromBase64String((string)doc["Data"]) : new BackendResponse(HttpStatusCode.NotFound);
            });
        }

        /// <summary>The libraries (site collection and library) that a view opens as it is, so kept as a full address: Taarrof's identity documents (the mother
        /// data's "View" links have no host of their own). Every other library's views put their own host in front (the file picker's "Show", the Tamayuz returned
        /// files and course requirement attachments, the ePortfolio attachments, the exams' certificate link) or take either form (research, training, intl "View").</summary>
        static readonly string[] FullAddressLibraries = { "/EvvalixPrograms/NationalProject/2015/IdentityDocs" };

        private TaskCompletionSource<bool> _notified = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        /// <summary>The portal sends the user a notification (delivered to the app's open SignalR connections).</summary>
        public void Notify(long userId, string message)
        {
            Store.Insert("Notifications", new JObject { ["UserId"] = userId, ["Message"] = message, ["Delivered"] = false });
            Interlocked.Exchange(ref _notified, new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously)).TrySetResult(true);
        }

        /// <summary>A long poll: answers at once on connect or with messages waiting, else when one comes (or after 20 s).</summary>
        private async Task<object> Poll(BackendRequest r, bool connect)
        {
            var token = r.Arg("connectionToken");
            var c = Store.Find("SignalRConnections", "Token", token);
            if (c == null) return new JObject { ["D"] = 1 };
            List<JObject> Waiting() => Store.Table("Notifications").Where(n => (long)n["UserId"] == (long)c["UserId"] && !(bool)n["Delivered"]).ToList();
            var until = DateTime.Now.AddSeconds(20);
            while (!connect && Waiting().Count == 0 && DateTime.Now < until && Store.Find("SignalRConnections", "Token", token) != null)
                await Task.WhenAny(_notified.Task, Task.Delay(1000));
            var messages = Waiting();
            messages.ForEach(m => m["Delivered"] = true);
            var answer = new JObject { ["C"] = DateTime.Now.Ticks.ToString(), ["M"] = new JArray(messages.Select(m => new JObject
                { ["H"] = "NotificationsHub", ["M"] = "ReceiveMessage", ["A"] = new JArray((string)m["Message"]) })) };
            if (connect) answer["S"] = 1;
            return answer;
        }

        private JObject FindUser(string key)
        {
            key = key?.Trim();
            if (string.IsNullOrEmpty(key)) return null;
            return Store.Table("Users").FirstOrDefault(u => new[] { "Username", "Email", "NationalID", "YakeenID", "IqamaID" }
                .Any(f => u[f] != null && u[f].Type != JTokenType.Null && string.Equals(u[f].ToString(), key, StringComparison.OrdinalIgnoreCase)));
        }

        private JObject StudentEducation(string id)
        {
            JObject Row(string data, object key) => Store.Data(data).OfType<JObject>().FirstOrDefault(o => o["ID"]?.ToString() == key?.ToString());
            var school = Store.Data("Schools").OfType<JObject>().FirstOrDefault(o => (string)o["SchoolId"] == (string)FindUser(id)?["SchoolMinistryID"]);
            if (school == null) return null;
            var admin = Row("EducationAdministrations", school["EducationAdministrationID"]);
            var area = Row("Areas", admin?["AreaID"]);
            var city = Row("Cities", school["CityID"]);
            return new JObject
            {
                ["schoolID"] = school["SchoolId"].ToString(), ["evvalixSchoolID"] = school["ID"], ["schoolNameAr"] = school["ArabicName"], ["schoolNameEn"] = school["EnglishName"],
                ["educationAreaNameAr"] = admin?["ArabicName"], ["educationAreaNameEn"] = admin?["EnglishName"],
                ["administrativeAreaNameAr"] = area?["ArabicName"], ["administrativeAreaNameEn"] = area?["EnglishName"],
                ["SchoolInfo"] = new JObject
                {
                    ["AreaId"] = area?["ID"] ?? 0, ["AreaName"] = area?["ArabicName"], ["EducationAdministrationId"] = admin?["ID"] ?? 0, ["EducationAdministrationName"] = admin?["ArabicName"],
                    ["SchoolCityId"] = city?["ID"] ?? 0, ["SchoolCityName"] = city?["ArabicName"], ["GradeId"] = school["GradeID"], ["SchoolTypeId"] = school["SchoolTypeID"], ["SchoolPhone"] = school["Phone"]
                }
            };
        }

        private static JObject PublicUser(JObject u)
        {
            var copy = (JObject)u.DeepClone();
            copy.Remove("Password");
            if (copy.Value<DateTime?>("BirthDate") is DateTime b) copy["Age"] = ((DateTime.Today - b).Days / 365).ToString();
            return copy;
        }

        private void Lookup(string action, string data, Func<BackendRequest, JObject, bool> where = null) =>
            Map("GET", "*/api/Lookup*/" + action, r =>
            {
                var rows = Store.Data(data).OfType<JObject>().Where(o => where == null || where(r, o)).ToList();
                return Result(rows.Count > 0 ? "RES00" : "RES-1", rows);
            });

        /// <summary>Schools by education administration, grade, type and gender, as SchoolInfo (and lookup) rows.</summary>
        private object Schools(BackendRequest r)
        {
            var rows = Store.Data("Schools").OfType<JObject>()
                .Where(o => By(r, o, "EducationAdministrationID", "DepId", "School_Educational_Administration_ID", "educationalAdministrationId", "eduAdminId")
                            && By(r, o, "GradeID", "GradeId", "Eduction_Grade_ID", "gradeId", "educationalLevels")
                            && By(r, o, "SchoolTypeID", "SchoolTypeId", "schoolTypeId")
                            && By(r, o, "Gender", "School_Gender_ID", "gender", "isMale", "genderId")
                            && By(r, o, "CityID", "cityId")
                            && (string.IsNullOrEmpty(r.Arg("schoolName")) || ((string)o["ArabicName"] + " " + o["EnglishName"]).Contains(r.Arg("schoolName"), StringComparison.OrdinalIgnoreCase)))
                .Select(o => { var s = (JObject)o.DeepClone(); s["SchoolName"] = o["ArabicName"]; s["SchoolEnglishName"] = o["EnglishName"]; return s; }).ToList();
            return Result(rows.Count > 0 ? "RES00" : "RES-1", rows);
        }

        /// <summary>True when the request gives none of the args (or 0 or -1: any), else when the row's column equals one of its values.</summary>
        private static bool By(BackendRequest r, JObject o, string column, params string[] args)
        {
            var v = args.Select(r.Arg).FirstOrDefault(a => !string.IsNullOrEmpty(a));
            var c = o[column];
            if (v == null || v == "-1" || c == null || c.Type == JTokenType.Null) return true;
            if (c.Type == JTokenType.Boolean) return (bool)c == (v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase));
            return v == "0" || v.Split(',').Any(x => x.Trim() == c.ToString());
        }

        /// <summary>The first query value whose name contains the word (for clients whose parameter names vary).</summary>
        private static string ArgLike(BackendRequest r, string word) =>
            r.Query.FirstOrDefault(q => q.Key.Contains(word, StringComparison.OrdinalIgnoreCase)).Value;

        private static string Pad(string v) => v != null && !v.Contains('.') ? v + ".0" : v;

        private static string Hash(string s) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    }
}
