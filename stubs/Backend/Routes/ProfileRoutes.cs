// The e-portfolio (CompleteProfileService) and the grades announcement (Taarrof DegreeAnnouncement /
// UnifiedRegisteration) routes. A user's records live in tables keyed by "UserID"; every write adds a
// change-log row (ProfileLogs) that GetEPortfolioLogs reads back. Lookups: data/profile-lookups.json.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class PortalBackend
    {
        private const string CP = "/CompleteProfileService/api/";
        private const string Degree = "/Taarrof/api/";

        private JToken ProfileData(string name) => Store.Data("profile-lookups")[name];
        private static long ProfileUid(BackendRequest r) => r.Long("userId");
        private static bool OwnedBy(JObject row, long uid) => (row.Value<long?>("UserID") ?? 0) == uid;
        private static object Rows(IEnumerable<JToken> rows) { var list = rows.ToList(); return Result(list.Count > 0 ? "RES00" : "RES-1", list); }
        private List<JObject> UserRows(string table, long uid) => Store.Table(table).Where(x => OwnedBy(x, uid)).ToList();

        /// <summary>A stored id and the lookup that names it: the portal answers a record with the names of what it holds.</summary>
        private static readonly (string Id, string Name, string Lookup)[] ProfileNamed =
        {
            ("LK_CountriesID", "CountryName", "GetCountries"), ("LK_CitiesID", "CityName", "GetCities"), ("LK_AreaID", "AreaName", "GetAreas"),
            ("LK_EducationRegionsID", "EducationRegionsName", "GetEducationalAdministrationByAreaID"), ("LK_EducationalLevelsID", "EducationalLevelsName", "GetEducationalLevels"),
            ("LK_schoolsDB_SchoolID", "SchoolName", "GetSchools"), ("LK_EducationalClassID", "ClassName", "GetEducationalClasses"),
            ("LK_EducationStatusID", "EducationStatusName", "GetEducationStatus"), ("LK_GraduationYearID", "GraduationYearName", "GetGraduationYears"),
            ("UniversityJoiningYearID", "UniversityJoiningYearName", "GetGraduationYears"), ("LK_UniversityStudyTypeID", "UniversityStudyTypeName", "GetUniversityStudyType"),
            ("LK_UniversityTypeID", "UniversityTypeName", "GetUniversityType"), ("LK_UniversityID", "UniversityName", "GetUniversities"),
            ("LK_SpecializationID", "SpecializationName", "GetUniversitiesSpecialities"), ("LK_GraduateStudiesTypeID", "GraduateStudiesTypeName", "GetGraduateStudiesType"),
            ("LK_JobTypeID", "JobTypeName", "GetJobType"), ("ExperianceFieldID", "ExperianceFieldName", "GetExperianceFieldsAllOrByID"),
            ("LanguageID", "LanguageName", "GetLanguages"), ("SpeakLevelID", "SpeakLevelName", "GetLanguageLevels"), ("ReadAndWriteLevelID", "ReadAndWriteLevelName", "GetLanguageLevels"),
            ("ExcellenceID", "ExcellenceName", "GetExcellences"), ("DesireExperianceFieldID", "DesireExperianceFieldName", "GetExperianceFieldsAllOrByID"),
            ("WorkVolunteerExperianceFieldID", "WorkVolunteerExperianceFieldName", "GetExperianceFieldsAllOrByID"),
        };

        /// <summary>The name of a code (a status, an attachment type) in its list of profile-lookups.json.</summary>
        private JToken ProfileCodeName(string list, JToken code) => ProfileData(list).FirstOrDefault(x => (string)x["Code"] == (string)code)?["ArabicName"];

        /// <summary>Fills each name of the record from its lookup (a school by its SchoolId),
        /// its status name, and its attachments' names and statuses (the user may delete one until the staff publish it).</summary>
        private JObject ProfileNames(JObject o)
        {
            if (o["Status"] != null) o["StatusName"] = ProfileCodeName("Statuses", o["Status"]);
            foreach (var a in new[] { "ActivityAttachments", "ExperienceAttachments" }.SelectMany(k => (o[k] as JArray ?? new JArray()).OfType<JObject>()))
            {
                a["Name"] = ProfileCodeName("AttachmentTypes", a["AttachmentTypeCode"]); a["StatusName"] = ProfileCodeName("Statuses", a["StatusCode"]);
                a["CanDeleteIt"] = (string)a["StatusCode"] != "AST02";
            }
            foreach (var (id, name, lookup) in ProfileNamed.Where(n => o.Value<long?>(n.Id) is long v && v > 0))
            {
                var row = ProfileData(lookup).FirstOrDefault(x => (x.Value<long?>("SchoolId") ?? x.Value<long>("ID")) == o.Value<long>(id));
                if (row != null) o[name] = row["ArabicName"] ?? row["Name"] ?? row["FieldName"] ?? row["SchoolName"];
            }
            var user = Store.Find("Users", "ID", o.Value<long?>("UserID") ?? 0);
            if (user != null) o["UserFullName"] = o["CreatedByFullName"] = o["UpdatedByFullName"] = o["CreatedByName"] = o["UpdatedByName"] = user["FullName"];
            return o;
        }

        private void ProfileLog(int logType, string action, string table, long uid)
        {
            if (logType == 0) return;
            Store.Insert("ProfileLogs", new JObject
            {
                ["ActionID"] = logType, ["ActionName"] = action + " " + table, ["OperationName"] = action, ["OperationID"] = 0, ["UserID"] = uid,
                ["StudentUserID"] = uid, ["CreatedByFullName"] = Store.Find("Users", "ID", uid)?["FullName"], ["Created"] = DateTime.Now
            });
        }

        /// <summary>Get(id, userId) (-1: all the user's rows, each with the table's <paramref name="columns"/>, null where empty, as the portal
        /// answers them), Insert/Update/Delete of the JSON entity (Delete by its ID and UserID or UpdatedBy).</summary>
        private void ProfileTable(string controller, string entity, string table, int logType, string getAction = null, string columns = "")
        {
            Map("GET", CP + controller + "/" + (getAction ?? "Get" + entity), r =>
                Rows(UserRows(table, ProfileUid(r)).Where(x => r.Long("id") <= 0 || x.Value<long>("ID") == r.Long("id"))
                    .Select(x => { foreach (var c in columns.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(c => x[c] == null)) x[c] = JValue.CreateNull(); return x; })));
            Map("POST", CP + controller + "/Insert" + entity, r => ProfileSave(table, (JObject)r.Json, true, logType));
            Map("POST", CP + controller + "/Update" + entity, r => ProfileSave(table, (JObject)r.Json, false, logType));
            Map("POST", CP + controller + "/Delete" + entity, r =>
            {
                var o = (JObject)r.Json;
                return ProfileDelete(table, o.Value<long>("ID"), o.Value<long?>("UserID") ?? o.Value<long?>("UpdatedBy") ?? 0, logType);
            });
        }

        private object ProfileSave(string table, JObject o, bool insert, int logType)
        {
            var uid = o.Value<long?>("UserID") ?? o["CRUser"]?.Value<long?>("ID") ?? 0;
            if (uid == 0) return Result("RES-20", null, "UserID is required");
            o["UserID"] = uid;
            if (o["UserActivityType"] is JObject type) type["Name"] = ProfileData("GetActivitiesType").FirstOrDefault(x => (long)x["ID"] == type.Value<long?>("ID"))?["ArabicName"];
            if (insert) o["ID"] = 0;
            else
            {
                var old = Store.Find(table, "ID", o.Value<long>("ID"));
                if (old == null || !OwnedBy(old, uid)) return Result("RES-1", null, "No Result Found");
                old.Merge(o, new JsonMergeSettings { MergeNullValueHandling = MergeNullValueHandling.Merge, MergeArrayHandling = MergeArrayHandling.Replace });
                o = old;
            }
            var id = Store.Insert(table, ProfileNames(o));
            foreach (var a in (o["ActivityAttachments"] as JArray ?? new JArray()).OfType<JObject>().Where(a => a.Value<long>("ID") == 0))
            { a["ID"] = Store.Insert("ProfileAttachments", new JObject()); a["UserActivityID"] = id; }
            ProfileLog(logType, insert ? "Insert" : "Update", table, uid);
            return Result("OPP00", id);
        }

        private object ProfileDelete(string table, long id, long uid, int logType)
        {
            var removed = Store.Table(table).RemoveAll(x => x.Value<long>("ID") == id && OwnedBy(x, uid));
            if (removed == 0) return Result("RES-1", null, "No Result Found");
            ProfileLog(logType, "Delete", table, uid);
            return Result("OPP00", id);
        }

        private void ProfileLookup(string route, string key, Func<BackendRequest, JToken, bool> where = null) =>
            Map("GET", route, r => Rows(ProfileData(key).Where(x => where == null || where(r, x))));

        [Routes]
        private void MapProfile()
        {
            Map("GET", CP + "UserExams/GetAllUserExamsExtra", r => Rows(UserRows("ProfileExams", ProfileUid(r)).Where(x => r.Arg("examId") == null || x.Value<long>("ID") == r.Long("examId"))));
            Map("POST", CP + "UserActivities/DeleteUserActivities", r => ProfileDelete("ProfileActivities", r.Long("id"), ProfileUid(r), 10));
            Map("POST", CP + "UserLanguages/DeleteUserLanguages", r => ProfileDelete("ProfileLanguages", r.Long("id"), ProfileUid(r), 0));
            Map("POST", CP + "UserExcellencesInfo/DeleteUserExcellencesInfo", r => ProfileDelete("ProfileExcellences", r.Long("id"), ProfileUid(r), 9));
            Map("POST", CP + "UserActivities/DeleteUserActivityAttachment", r =>
            {
                var activity = UserRows("ProfileActivities", ProfileUid(r)).FirstOrDefault(a => a["ActivityAttachments"] is JArray list && list.Any(t => t.Value<long>("ID") == r.Long("id")));
                if (activity == null) return Result("RES-1", null, "No Result Found");
                ((JArray)activity["ActivityAttachments"]).Where(t => t.Value<long>("ID") == r.Long("id")).ToList().ForEach(t => t.Remove());
                ProfileLog(10, "Delete attachment", "ProfileActivities", ProfileUid(r));
                return Result("OPP00", r.Long("id"));
            });
            Map("POST", CP + "UserLanguages/InsertUserLanguages", r =>
            {
                var ids = ((JArray)r.Json).OfType<JObject>().Select(o => { o["UserID"] = ProfileUid(r); o["CreatedBy"] = r.Long("createdBy"); o["ID"] = 0; return Store.Insert("ProfileLanguages", ProfileNames(o)); }).ToList();
                return Result("OPP00", ids);
            });
            // After the routes above: of two routes on one path, the first mapped answers.
            ProfileTable("EducationsInfo", "SchoolEducationInfo", "ProfileSchoolEducation", 2);
            ProfileTable("EducationsInfo", "UniversityEducationInfo", "ProfileUniversityEducation", 2);
            ProfileTable("EducationsInfo", "GraduateStudiesInfo", "ProfileGraduateStudies", 2, null, "LK_GraduateStudiesTypeID GraduateStudiesTypeName LK_UniversityStudyTypeID UniversityStudyTypeName "
                + "ScholarshipsSide LK_UniversityTypeID UniversityTypeName LK_CountriesID CountryName OtherCountry LK_CitiesID CityName OtherCity LK_UniversityID UniversityName OtherUniversity "
                + "LK_SpecializationID SpecializationName OtheSpecialization AccurateSpecialization LK_EducationStatusID EducationStatusName LK_GraduationYearID GraduationYearName CertificateURL "
                + "UniversityJoiningYearID UniversityJoiningYearName PostGraduateProgramName GraduationDegree Created CreatedBy CreatedByName Updated UpdatedBy UpdatedByName IsDeleted GraduateStudiesAttachments");
            ProfileTable("UserExperiences", "UserExperiences", "ProfileExperiences", 3, "GetUserExperiencesByIDOrUserID");
            ProfileTable("UserActivities", "UserActivities", "ProfileActivities", 10);
            ProfileTable("UserExams", "UserExams", "ProfileExams", 0, "GetAllUserExams");
            ProfileTable("UserPrizes", "UserPrizes", "ProfilePrizes", 11);
            ProfileTable("UserContacts", "UserContacts", "ProfileContacts", 8);
            ProfileTable("UserExcellencesInfo", "UserExcellencesInfo", "ProfileExcellences", 9, "GeUserExcellencesWithExamples");
            ProfileTable("UserLanguages", "UserLanguages", "ProfileLanguages", 0, "GeUserLanguages");
            ProfileTable("UsersNotes", "UsersNotes", "ProfileNotes", 0);

            // One introduction per user: insert replaces it.
            Map("GET", CP + "UserIntroduction/GetUserIntroduction", r => UserRows("ProfileIntroductions", ProfileUid(r)).FirstOrDefault() is JObject o ? Result("RES00", o) : Result("RES-1", null));
            Map("POST", CP + "UserIntroduction/InsertUserIntroduction", r =>
            {
                var o = (JObject)r.Json; var uid = o.Value<long?>("UserID") ?? 0;
                if (uid == 0) return Result("RES-20", null, "UserID is required");
                o["ID"] = UserRows("ProfileIntroductions", uid).FirstOrDefault()?["ID"] ?? 0; o["Updated"] = DateTime.Now;
                return Result("OPP00", Store.Insert("ProfileIntroductions", o));
            });

            // Interests: tags per interest type; saving a type replaces its tags.
            ProfileLookup(CP + "UserInterests/GetInterestingTypes", "GetInterestingTypes");
            Map("GET", CP + "UserInterests/GetUserInterests", r => Rows(UserRows("ProfileInterestTags", ProfileUid(r)).GroupBy(t => t.Value<int>("InterestingTyepsID")).Select(g => new JObject
            {
                ["InterestingTyepID"] = g.Key, ["InterestingTyepName"] = ProfileData("GetInterestingTypes").FirstOrDefault(t => t.Value<int>("ID") == g.Key)?["ArabicName"], ["UserTags"] = new JArray(g)
            })));
            Map("POST", CP + "UserInterests/InsertUserIntresetsandTags", r =>
            {
                var uid = ProfileUid(r); var type = r.Long("interestingTypeId");
                var tags = (r.Arg("tags") ?? "").Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
                if (tags.Count == 0 || type == 0) return Result("RES-20", null, "Tags and type are required");
                Store.Table("ProfileInterestTags").RemoveAll(t => OwnedBy(t, uid) && t.Value<long>("InterestingTyepsID") == type);
                tags.ForEach(t => Store.Insert("ProfileInterestTags", new JObject { ["UserID"] = uid, ["InterestingTyepsID"] = type, ["TagName"] = t }));
                return Result("OPP00", tags.Count);
            });

            // User agreement: unapproved until the user approves it.
            Map("GET", CP + "Common/CheckUserAgreement", r => Result("RES00", new[] { Store.Find("ProfileAgreements", "UserID", ProfileUid(r)) ?? new JObject { ["UserID"] = ProfileUid(r), ["IsAgreementApproved"] = false } }));
            Map("POST", CP + "Common/UpdateUserAgreementApproval", r =>
            {
                var row = Store.Find("ProfileAgreements", "UserID", ProfileUid(r)) ?? new JObject { ["UserID"] = ProfileUid(r) };
                row["IsAgreementApproved"] = r.Arg("isApproved") == "true"; row["Updated"] = DateTime.Now;
                return Result("OPP00", Store.Insert("ProfileAgreements", row));
            });
            Map("GET", CP + "Common/GetEPortfolioLogs", r => Rows(Store.Table("ProfileLogs").Where(l => l.Value<long>("StudentUserID") == ProfileUid(r) && l.Value<long>("ActionID") == r.Long("logType"))));

            // Read-only records that others write (notifications, notes, participations, dependants).
            Map("GET", CP + "EPortfolioUser/GetNotificationsForUser", r => Rows(UserRows("ProfileNotifications", ProfileUid(r))));
            Map("GET", CP + "EPortfolioUser/GetUserSchoolandClass", r => Rows(UserRows("ProfileMspiStudents", ProfileUid(r))));
            Map("GET", CP + "EPortfolioUser/GetRassedUserDataAPIV2", r => Rows(UserRows("ProfileParticipations", ProfileUid(r))));
            Map("GET", CP + "EPortfolioUser/GetUserSharakahParticipations", r => Rows(UserRows("ProfileSharakah", ProfileUid(r))));
            Map("GET", CP + "UsersRelationShips/GetUsersRelationShips", r => Rows(UserRows("ProfileRelationships", ProfileUid(r))));
            Map("GET", CP + "Users/GetByUserId", r => Store.Find("Users", "ID", ProfileUid(r)) is JObject u ? Result("RES00", u) : Result("RES-1", null));

            // Data sharing: one choice per organization.
            Map("GET", CP + "UserOrganizationFavorites/GetUserOrganizationFavorites", r => Rows(ProfileData("Organizations").Select(org =>
                (JToken)UserRows("ProfileOrgFavorites", ProfileUid(r)).FirstOrDefault(f => f.Value<int>("CurrentOrganizationID") == org.Value<int>("ID"))
                ?? new JObject { ["ID"] = 0, ["UserID"] = ProfileUid(r), ["CurrentOrganizationID"] = org["ID"], ["IsFavorite"] = false, ["UserOrganizations"] = org.DeepClone() })));
            Map("POST", CP + "UserOrganizationFavorites/InsertUserOrganizationFavorites", r =>
            {
                foreach (var o in ((JArray)r.Json).OfType<JObject>())
                {
                    var uid = o.Value<long?>("UserID") ?? 0;
                    if (uid == 0) return Result("RES-20", null, "UserID is required");
                    o["ID"] = UserRows("ProfileOrgFavorites", uid).FirstOrDefault(f => f.Value<int>("CurrentOrganizationID") == o.Value<int>("CurrentOrganizationID"))?["ID"] ?? 0;
                    Store.Insert("ProfileOrgFavorites", o);
                }
                return Result("OPP00", ((JArray)r.Json).Count);
            });

            ProfileLookup(CP + "ContactUsRequests/GetContactUsMessType", "GetContactUsMessType");
            Map("POST", CP + "ContactUsRequests/InsertContactUsRequests", r =>
            {
                var o = (JObject)r.Json;
                if (string.IsNullOrWhiteSpace(o.Value<string>("RequestDetail")) || (o.Value<long?>("UserID") ?? 0) == 0) return Result("RES-20", null, "The message is required");
                o["ID"] = 0; o["Created"] = DateTime.Now;
                return Result("OPP00", Store.Insert("ProfileContactUsRequests", o));
            });

            // Surveys: the available ones are those the user has not answered.
            Map("GET", CP + "UserSurveyDesires/GetUserSurveyDesires", r => Rows(UserRows("ProfileSurveyAnswers", ProfileUid(r))));
            Map("GET", CP + "UserSurveyDesires/GetAvailableSurveyDesires", r => Rows(ProfileData("Surveys")
                .Where(s => !UserRows("ProfileSurveyAnswers", ProfileUid(r)).Any(a => a.Value<int>("SurveyDesireID") == s.Value<int>("ID")))
                .Select(s => new JObject { ["ID"] = s["ID"], ["SurveyDesireID"] = s["ID"], ["SurveyName"] = s["SurveyName"] })));
            Map("GET", CP + "UserSurveyDesires/GetAssaignSurveyDesiresDetails", r => Rows(ProfileData("Surveys").Where(s => s.Value<long>("ID") == r.Long("surveyDesireId")).Select(s => new JObject
            {
                ["ID"] = s["ID"], ["SurveyDesireID"] = s["ID"], ["SurveyName"] = s["SurveyName"],
                ["SurveyDesireQuestions"] = new JArray(s["Questions"].Select(q => new JObject
                {
                    ["QuestionID"] = q["QuestionID"], ["SurveyDesireQuestionID"] = q["SurveyDesireQuestionID"], ["QuestionName"] = q["QuestionName"], ["OptionsTypeID"] = q["OptionsTypeID"],
                    ["DesireAnswers"] = new JArray(q["Answers"].Select(a => new JObject { ["ID"] = a["ID"], ["Option"] = a["Option"], ["IsSelected"] = false }))
                }))
            })));
            Map("POST", CP + "UserSurveyDesires/InsertUserSurveyDesires", r =>
            {
                var o = (JObject)r.Json; var uid = o.Value<long?>("UserID") ?? 0;
                if (uid == 0 || !ProfileData("Surveys").Any(s => s.Value<int>("ID") == o.Value<int>("SurveyDesireID"))) return Result("RES-20", null, "Unknown survey");
                if (UserRows("ProfileSurveyAnswers", uid).Any(a => a.Value<int>("SurveyDesireID") == o.Value<int>("SurveyDesireID"))) return Result("RES-2", null, "The survey was answered before");
                o["ID"] = 0; o["Created"] = DateTime.Now;
                var id = Store.Insert("ProfileSurveyAnswers", o); o["UserSurveyDesiresID"] = id;
                return Result("OPP00", id);
            });

            // Lookups.
            foreach (var key in new[] { "GetCountries", "GetAreas", "GetUniversities", "GetUniversitiesSpecialities", "GetGraduationYears", "GetStudyYears", "GetMaxDegreesValues", "GetStudyLevels",
                         "GetEducationStatus", "GetUniversityStudyType", "GetUniversityType", "GetGraduateStudiesType", "GetJobType", "GetExcellences", "GetExperianceFieldsAllOrByID", "GetLanguages", "GetLanguageLevels" })
                ProfileLookup(CP + "Lookups/" + key, key);
            ProfileLookup(CP + "Lookups/GetCities", "GetCities", (r, x) => x.Value<long>("CountryID") == r.Long("countryId") && (r.Long("areaId") <= 0 || x.Value<long?>("AreaID") == r.Long("areaId")));
            ProfileLookup(CP + "Lookups/GetEducationalAdministrationByAreaID", "GetEducationalAdministrationByAreaID", (r, x) => x.Value<long>("AreaID") == r.Long("areaId"));
            ProfileLookup(CP + "Lookups/GetSchools", "GetSchools", (r, x) => x.Value<long>("RegionID") == r.Long("regionId") && x.Value<long>("LevelID") == r.Long("levelId"));
            ProfileLookup(CP + "UserActivities/GetActivitiesType", "GetActivitiesType");
            ProfileLookup(CP + "UserPrizes/GetPrizes", "GetPrizes");
            ProfileLookup(CP + "Printing/GetPrintingTypes", "GetPrintingTypes");

            // The national register's exam results (data/profile-exam-register.json): updating copies the student's result into the portal's exams.
            JObject Exam(BackendRequest r) => Store.Data("profile-exam-register").OfType<JObject>().FirstOrDefault(x => (string)x["NationalID"] == r.Arg("id")
                && (string)x["ExamType"] == r.Arg("examType") && (string)x["ExamPeriod"] == r.Arg("examPeriod") && (r.Arg("examCode") == null || (string)x["ExamCode"] == r.Arg("examCode")));
            Map("GET", "*/api/Yassir/GetStudentExamResultsFromTalvavia", r => Exam(r) is JObject e ? Result("RES00", new JObject { ["ExamResult"] = e["ExamResult"] }) : Result("RES-1", null, "No Result Found"));
            Map("GET", "*/api/Yassir/UpdateStudentExamResults", r =>
            {
                var e = Exam(r); var uid = FindUser(r.Arg("id"))?.Value<long?>("ID") ?? 0;
                if (e == null || uid == 0) return Result("RES-1", false, "No Result Found");
                var row = UserRows("ProfileExams", uid).FirstOrDefault(x => (string)x["ExamCode"] == (string)e["ExamCode"]) ?? new JObject { ["UserID"] = uid, ["ExamCode"] = e["ExamCode"], ["IsEvvalixExams"] = true };
                row["Title"] = e["Title"]; row["Degree"] = e["ExamResult"]; row["PassDate"] = e["PassDate"]; row["Updated"] = DateTime.Now;
                Store.Insert("ProfileExams", row);
                return Result("RES00", true);
            });

            // Grades announcement: DegreeResults (one row per student, written by the exam body), DegreeExcluded, DegreeSocial.
            Map("GET", Degree + "UnifiedRegisteration/CheckGradesVisibility", r =>
            {
                var settings = (JObject)ProfileData("DegreeSettings").DeepClone();
                settings["StudentCompletedHisData"] = Store.Find("DegreeResults", "UserID", ProfileUid(r))?.Value<bool?>("AnnouncementConfirm") == true;
                return settings;
            });
            Map("GET", Degree + "DegreeAnnouncement/GetAcceptanceResult", r => Store.Find("DegreeResults", "UserID", ProfileUid(r)) is JObject d ? Result("RES00", d) : Result("RES-1", null, "No Result Found"));
            Map("GET", Degree + "UnifiedRegisteration/GetStudentsExcludedDegree", r => Store.Find("DegreeExcluded", "UserID", ProfileUid(r)) is JObject d ? Result("RES00", d) : Result("RES-1", null, "No Result Found"));
            Map("GET", Degree + "UnifiedRegisteration/CheckCheckMeqiyasExamUsers", r => Result("RES00", !string.IsNullOrEmpty(Store.Find("DegreeResults", "UserID", ProfileUid(r))?.Value<string>("QiyasDegree"))));
            Map("GET", Degree + "UnifiedRegisteration/GetTrackAcceptanceResult", r => Result("RES00", Store.Find("DegreeResults", "UserID", ProfileUid(r))?["ProgramsAcceptancesStatuses"] ?? new JArray()));
            Map("GET", Degree + "UnifiedRegisteration/GetRegisterationInformation", r =>
            {
                var u = Store.Find("Users", "ID", ProfileUid(r));
                if (u == null) return Result("RES-1", null, "No Result Found");
                var social = Store.Find("DegreeSocial", "userId", ProfileUid(r));
                // The school, its administration and stage: the national register's record of the student.
                var school = StudentEducation((string)u["Email"]);
                var stage = Store.Data("EducationalLevels").FirstOrDefault(l => (string)l["ID"] == (string)school?["SchoolInfo"]?["GradeId"]);
                return Result("RES00", new JObject
                {
                    ["Id"] = u["ID"], ["ArabicFullName"] = u["FullName"], ["Email"] = social?["Email"] ?? u["Email"], ["Mobile"] = social?["mobile"] ?? u["Mobile"],
                    ["LinkedinProfileUrl"] = social?["linkedInProfile"], ["TweeterUrl"] = social?["tweeter"], ["PersonalWebsite"] = social?["website"],
                    ["EnglishFullName"] = u["EnglishFullName"], ["ResidenceCity"] = (u["ResidenceCity"] as JObject)?["ArabicName"], ["EducationAdministration"] = school?["educationAreaNameAr"],
                    ["EducationStage"] = stage?["ArabicName"], ["EducationClass"] = (u["ClassName"] as JObject)?["ArabicName"], ["SchoolName"] = u["SchoolName"] ?? school?["schoolNameAr"]
                });
            });
            // Saving the contact data sends a verification code by SMS (kept in SmsMessages); confirming it confirms the announcement.
            Map("POST", Degree + "UnifiedRegisteration/UpdateMobileAndSocialReferences", r =>
            {
                var o = (JObject)r.Json; var uid = o.Value<long?>("userId") ?? 0;
                if (uid == 0 || string.IsNullOrWhiteSpace(o.Value<string>("mobile"))) return Result("RES-20", null, "يرجى إكمال جميع الحقول المطلوبة");
                var code = new Random().Next(1000, 10000).ToString();
                o["ID"] = Store.Find("DegreeSocial", "userId", uid)?["ID"] ?? 0; o["SmsCode"] = code;
                Store.Insert("DegreeSocial", o);
                Store.Insert("SmsMessages", new JObject { ["To"] = o["mobile"], ["UserID"] = uid, ["Code"] = code, ["Text"] = "رمز التحقق: " + code });
                Send(o["mobile"], "رمز التحقق: " + code);
                return Result("OPP00", uid);
            });
            Map("POST", Degree + "DegreeAnnouncement/UpdateAnnouncementConfirm", r =>
            {
                var o = (JObject)r.Json; var uid = o.Value<long?>("userId") ?? 0;
                var social = Store.Find("DegreeSocial", "userId", uid);
                if (social == null || social.Value<string>("SmsCode") != o.Value<string>("smsConfirm")) return Result("ERR00", null, "رمز التحقق غير صحيح");
                var result = Store.Find("DegreeResults", "UserID", uid);
                if (result == null) return Result("RES-1", null, "No Result Found");
                result["AnnouncementConfirm"] = true; social["SmsCode"] = null;
                return Result("OPP00", uid);
            });
        }
    }
}
