using Xunit;

namespace RenbeBex.Tests.Profile
{
    public partial class ProfileJobsTests
    {
        [Fact]
        public void UserAgreementIsAskedUntilAccepted()
        {
            Open(accept: false);
            Shows("Non-disclosure agreement");
            Do("tap Acceptance", "tap Main", "tap ePortfolio");
            Assert.DoesNotContain("Non-disclosure agreement", S.Render());
        }

        [Fact]
        public void NotificationsShowTheUsersOwn()
        {
            Open();
            Do("tap 1");
            Shows("Notifications", "تم قبولك في البرنامج الصيفي للعلوم");
        }

        [Fact]
        public void UniversityRecordIsSavedWithItsNamesAndReopensAsSaved()
        {
            Open();
            Do("tap Educational and Career info Follow ups", "tap Follow up on educational data", "tap Add educational follow-up", "tap جامعي", "tap متخرج",
               "choose Country: المملكة العربية السعودية", "choose City: الرياض", "choose University: جامعة الملك سعود", "choose Specialization: علوم الحاسب",
               "choose Joining year: 2022", "choose Graduation year: 2024", "type Cumulative rate: 4.5", "choose Out of: 4", "tap save");
            Shows("The cumulative rate should be less than or equal");
            Do("answer OK", "choose Out of: 5", "tap save", "answer OK", "tap University education");
            Shows("متخرج - جامعة الملك سعود - علوم الحاسب (2022-2024)");
            Do("tap متخرج - جامعة الملك سعود");
            Shows("الرياض", "جامعة الملك سعود", "\"4.5\"");
        }

        [Fact]
        public void GraduateStudiesRecordIsListed()
        {
            Open();
            Do("tap Educational and Career info Follow ups", "tap Follow up on educational data", "tap Add educational follow-up", "tap دراسات عليا", "tap متخرج", "tap ماجستير",
               "choose Country: المملكة العربية السعودية", "choose City: الرياض", "choose University: جامعة الملك سعود", "choose Specialization: علوم الحاسب",
               "choose Joining year: 2022", "choose Graduation year: 2024", "type Graduation degree: 90", "type Graduation certificate: https://files.example/c.pdf", "tap save", "answer Done", "tap Graduate Studies");
            Shows("جامعة الملك سعود", "علوم الحاسب", "Modification");
        }

        [Fact]
        public void SchoolRecordIsEditedAndDeleted()
        {
            Open();
            Do("tap Educational and Career info Follow ups", "tap Follow up on educational data", "tap Add educational follow-up", "tap على رأس الدراسة",
               "choose Country: المملكة العربية السعودية", "choose Area: منطقة الرياض", "choose City: الرياض", "choose Educational department: إدارة تعليم الرياض",
               "choose School stage: Secondary", "choose School: ثانوية الملز", "choose Class: Grade 11", "tap save", "answer OK", "tap Public education");
            Shows("ثانوية الملز");   // named by its own id: its SchoolId and ID add up to those of ثانوية الرياض الأولى
            Assert.Equal(90, (int)Rows("ProfileSchoolEducation").Single()["LK_schoolsDB_SchoolID"]);
            Assert.Equal("الثاني الثانوي", (string)Rows("ProfileSchoolEducation").Single()["ClassName"]);
            Do("tap Modification", "choose Class: Grade 12", "tap save", "answer OK");
            Assert.Equal("الثالث الثانوي", (string)Rows("ProfileSchoolEducation").Single()["ClassName"]);
            Do("tap Delete", "ok");
            Shows("There is no data");
            Assert.Empty(Rows("ProfileSchoolEducation"));
        }

        [Fact]
        public void ExperienceIsSavedWithItsNamesAndCertificate()
        {
            Open();
            Do("tap Educational and Career info Follow ups", "tap Follow up on professional experiences", "tap Add Professional Experience", "tap Joining Date", "tap 17", "tap Select", "tick 3",
               "type Job name: مبرمج", "choose Profession field: تقنية المعلومات", "choose The nature of the job: دوام كامل", "type Side Name: شركة البرمجيات",
               "type Experience Description: تطوير تطبيقات", "file experience.pdf", "tap Experience Certificate", "tap إضافة", "answer OK");
            Shows("مبرمج", "شركة البرمجيات", "From 08 / 01 / 0001");
            var row = Rows("ProfileExperiences").Single();
            Assert.Equal("دوام كامل", (string)row["JobTypeName"]);
            Assert.Contains("experience", (string)row["CertificateURL"]);
        }

        [Fact]
        public void ActivityIsSavedAndShownInTheChangeLog()
        {
            Open();
            Do("tap Educational and Career info Follow ups", "tap Follow-up events and activities", "tap Add Activity/ Event",
               "choose Type of Activity/ Event: مشاركة", "tap Date from", "tap 17", "tap Select", "tick 4", "type Activity/ Event: مسابقة علمية",
               "type Side Name: الجمعية", "type Activity Place: الرياض", "type Activity/ Event Description: مسابقة في العلوم", "file participation.pdf",
               "tap Certificate of Participation", "file pass.pdf", "tap Pass certificate", "tap إضافة");
            Shows("dialog");
            Do("answer OK");
            Shows("مسابقة علمية");
            Do("tap Attachments", "item 14 1", "back");   // the pass certificate opens the uploaded file
            Assert.Equal("%PDF-1.4", System.Text.Encoding.ASCII.GetString(S.Opened()));
            Do("tap 4");
            Shows("Insert ProfileActivities", "by محمد عبدالله سعد القحطاني");
            Do("back", "tap مسابقة علمية", "tap Delete", "ok");
            Shows("There is no data");   // the list empties with its last activity
        }

        [Fact]
        public void InterestsAreSavedAsTags()
        {
            Open();
            Do("tick 3", "tap Interests", "tap Add Area of Interest", "choose Area of: العلوم", "tap BtnAddItem", "type 5 فيزياء", "tap save", "answer Done");
            Shows("Interest management", "العلوم", "فيزياء");
            Do("tap العلوم", "tap BtnAddItem", "type 6 الروبوتات", "tap save", "answer Done");
            Shows("Interest management", "فيزياء,الروبوتات");
        }

        [Fact]
        public void StepGradeUpdateBringsItIntoTheExams()
        {
            Open();
            Do("tap Exams");
            Shows("\"87\"", "There is no data");
            Do("tap تحديث درجة ستيب");
            Shows("اختبار اللغة الإنجليزية");
        }

        [Fact]
        public void AwardIsSavedWithItsCertificate()
        {
            Open();
            Do("tap Awards and achievements", "tap Add Prize", "choose Award / Achievement Name: جائزة التميز");
            Shows("تمنح للطلاب المتفوقين في التحصيل الدراسي");   // the picked award's description
            Do("type Write here: الوزارة", "tap Date", "tap 17", "tap Select", "file prize.pdf", "tap Award / Achievement Certificate", "tap save", "answer OK");
            Shows("جائزة التميز", "الوزارة");
        }

        [Fact]
        public void NoteIsSent()
        {
            Open();
            Do("tick 3", "tap Send a note", "choose Message Type: استفسار", "type Message Title: سؤال", "type Message Body: متى يبدأ البرنامج؟", "tap Send", "answer OK");
            Assert.Equal("متى يبدأ البرنامج؟", (string)Rows("ProfileContactUsRequests").Single()["RequestDetail"]);
        }

        [Fact]
        public void IntroductionIsWrittenAndReadBack()
        {
            Open();
            Do("tick 3", "tap Introduction Managment", "type 4 طالب مهتم بالعلوم", "tap save", "answer OK", "tick 3", "tap Introduction Managment");
            Shows("طالب مهتم بالعلوم");
        }

        [Fact]
        public void ParticipationCertificateOpensItsVerification()
        {
            Open();
            Do("tap Student Participations");
            Shows("البرنامج الصيفي للعلوم", "مكتمل");
            Do("tap Print");
            Assert.Contains(Xamarin.Essentials.DeviceRequests.All, u => u.Contains("trnID=c2VlZC0x"));
        }

        [Fact]
        public void NotesAboutMeAreListed()
        {
            Open();
            Do("tap Notes");
            Shows("طالب متميز في العمل الجماعي والمشاركة", "مشرف البرنامج");
        }

        [Fact]
        public void SurveyIsAnsweredOnce()
        {
            Open();
            Do("tap Additional Info", "item 4 0", "tap استبيان الميول", "tap الأدب", "tap الرياضة", "tap save", "answer OK");
            Assert.Single(Rows("ProfileSurveyAnswers"));
            Assert.DoesNotContain("استبيان الميول", S.Render());
            Do("tap Main", "tap ePortfolio", "tap Additional Info", "item 4 0");
            var r = S.Render(); var survey = r.IndexOf("استبيان الميول");
            Assert.True(survey > r.IndexOf("Previous questionnaires") && survey < r.IndexOf("Available Questionnaires"), r);
        }

        [Fact]
        public void LanguagesStartWithArabicAndEnglish()
        {
            Open();
            Do("tap Additional Info", "item 4 1", "tap Add Language", "tap 4", "tap 7", "tap 9", "tap 12", "tap save", "answer OK");
            Shows("العربية", "الإنجليزية", "متقدم", "متوسط");
        }

        [Fact]
        public void DataSharingChoicesAreKept()
        {
            Open();
            Do("tap Additional Info", "item 4 2", "tap أرغب", "tap save", "answer OK");
            Assert.Equal(new[] { true, false }, Rows("ProfileOrgFavorites").Select(r => (bool)r["IsFavorite"]));
        }

        [Fact]
        public void PersonalDetailsSayWhoTheUserIs()
        {
            Open();
            Do("tap Additional Info", "item 4 3");
            Shows("Mohammed Abdullah Saad Alqahtani", "Student", "Enabled");
            Open(user: "tamayuz.mother@portal.example");   // the resident seed user 54: his iqama's end date
            Do("tap Additional Info", "item 4 3");
            Shows("End date", "8/20/2027");
        }

        [Fact]
        public void PartnershipParticipationsAreTheUsers()
        {
            Open();
            Do("tap Additional Info", "item 4 4");
            Shows("منحة كاملة");
            Assert.DoesNotContain("منحة جزئية", S.Render());
        }
    }
}
