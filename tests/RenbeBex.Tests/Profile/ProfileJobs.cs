using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.CompleteProfile;
using RenbeBex.Views.CompleteProfile.AdditionalDetailsTab;
using RenbeBex.Views.CompleteProfile.Awards;
using RenbeBex.Views.CompleteProfile.Exams;
using RenbeBex.Views.CompleteProfile.Followers;
using RenbeBex.Views.CompleteProfile.Followups.Activities;
using RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation;
using RenbeBex.Views.CompleteProfile.Followups.ProfessionalSkills;
using RenbeBex.Views.CompleteProfile.Intersets;
using RenbeBex.Views.CompleteProfile.Languages;
using RenbeBex.Views.CompleteProfile.Logs;
using RenbeBex.Views.CompleteProfile.Participations;
using RenbeBex.Views.CompleteProfile.SendNote;
using RenbeBex.Views.CompleteProfile.Survey;
using RenbeBex.Views.CompleteProfile.Tabs;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Profile
{
    public partial class ProfileJobsTests
    {
        [Fact] // profile-1
        public void UserAgreementIsAskedUntilApproved()
        {
            Open(agreed: false);
            var popup = Assert.IsType<UserAgreementApprovalPopup>(Stand.Popups().Last());
            Exec(popup, "UpdateUserAgreementApprovalCommand");
            Assert.Empty(Stand.Popups());
            Assert.True((bool)B.Store.Find("ProfileAgreements", "UserID", Uid)["IsAgreementApproved"]);
            S.Tap("Main"); S.Tap("ePortfolio");
            Assert.Empty(Stand.Popups());
        }

        [Fact] // profile-2
        public void NotificationsListTheUsersOwn()
        {
            Open(seed: b => { Seed("ProfileNotifications", new { Name = "تم قبولك" }); b.Store.Insert("ProfileNotifications", new JObject { ["UserID"] = 99, ["Title"] = "x" }); });
            Call(Tabs, "TapGestureRecognizer_Tapped");
            var view = Shown<RenbeBex.Views.CompleteProfile.Notifications.Notifications>();
            Assert.Equal("تم قبولك", view.NotificationsList.Single().Name);
        }

        [Fact] // profile-3
        public void EducationIsAddedEditedAndDeleted()
        {
            Open();
            Tap("Educational and Career info Follow ups", "Follow up on educational data", "Add educational follow-up");
            var add = Top<AddEducationView>();
            var vm = add.AddEducationVm;
            Run(() =>
            {
                vm.StudyLevel = L(1); vm.EducationStatus = L(1);
                vm.SchoolEducationVm.Country = L(1); vm.SchoolEducationVm.Area = L(1); vm.SchoolEducationVm.City = L(1);
                vm.SchoolEducationVm.EducationRegion = L(1); vm.SchoolEducationVm.EducationalLevel = L(3); vm.SchoolEducationVm.School = L(101); vm.SchoolEducationVm.EducationalClass = L(11);
            });
            Click(add, "SaveEducation");
            Assert.Equal(101, (int)Rows("ProfileSchoolEducation").Single()["LK_schoolsDB_SchoolID"]);

            Tap("Public education");
            var list = Shown<SchoolEducationList>();
            Exec(list, "EditCommand", list.SchoolEducationsList.Single());
            var edit = Top<AddEducationView>();
            Run(() => edit.AddEducationVm.SchoolEducationVm.EducationalClass = L(12));
            Click(edit, "SaveEducation");
            Assert.Equal(12, (int)Rows("ProfileSchoolEducation").Single()["LK_EducationalClassID"]);
            list = Shown<SchoolEducationList>();
            Exec(list, "DeleteCommand", list.SchoolEducationsList.Single());
            Assert.Empty(Rows("ProfileSchoolEducation"));
            Assert.Empty(list.SchoolEducationsList);

            Run(() => Tabs.GoBackCommand.Execute(null));
            Tap("Add educational follow-up");
            add = Top<AddEducationView>();
            Run(() => { add.AddEducationVm.StudyLevel = L(2); add.AddEducationVm.EducationStatus = L(2); });
            var u = add.AddEducationVm.UniversityEducation;
            Run(() => { u.Country = L(1); u.City = L(1); u.University = L(1); u.Specialization = L(3); u.GraduationYear = L(2); });
            Click(add, "SaveEducation");
            Tap("University education");
            Assert.Single(Shown<UniversityEducationList>().UniversityEducationsList);
            Assert.Equal(1, (int)Rows("ProfileUniversityEducation").Single()["LK_UniversityID"]);
        }

        [Fact] // profile-4
        public void ExperienceIsAddedEditedDeletedWithAttachments()
        {
            Open();
            Tap("Educational and Career info Follow ups", "Follow up on professional experiences");
            var list = Shown<_ProfessionalSkills>();
            Call(list, "Button_OnClicked");
            var add = Top<AddProfessionalSkillView>();
            Run(() => { var vm = add.AddProfessionalSkillVm; vm.JobTitle = "مبرمج"; vm.CompanyName = "شركة"; vm.FromDate = new DateTime(2023, 1, 1); vm.IsCurrentlyWork = true; vm.ExperianceField = L(1); vm.JobType = L(1); });
            Click(add, "SaveProfessionalSkill");
            var row = Rows("ProfileExperiences").Single();
            Assert.Equal("مبرمج", (string)row["JobTitle"]);

            row["ExperienceAttachments"] = new JArray(new JObject { ["ID"] = 5, ["Name"] = "شهادة", ["AttachmentURL"] = "/d/c.pdf" });
            list = Shown<_ProfessionalSkills>();
            Exec(list, "DisplayAttachementsCommand", list.Experiences.Single());
            Assert.IsType<ProfessionalSkillAttachements>(Stand.Popups().Single());
            Run(() => Stand.PopPopup()); // a tap outside closes it

            Exec(list, "EditProfessionalSkill", list.Experiences.Single());
            var edit = Top<AddProfessionalSkillView>();
            Run(() => edit.AddProfessionalSkillVm.JobTitle = "محلل");
            Click(edit, "SaveProfessionalSkill");
            Assert.Equal("محلل", (string)Rows("ProfileExperiences").Single()["JobTitle"]);

            list = Shown<_ProfessionalSkills>();
            Exec(list, "EditProfessionalSkill", list.Experiences.Single());
            Click(Top<AddProfessionalSkillView>(), "DeleteProfessionalSkill");
            Assert.Empty(Rows("ProfileExperiences"));
        }

        [Fact] // profile-5
        public void ActivityIsAddedEditedDeletedWithAttachments()
        {
            Open();
            Tap("Educational and Career info Follow ups", "Follow-up events and activities");
            var list = Shown<_ActivitiesList>();
            Call(list, "Button_OnClicked");
            var add = Top<AddActivityView>();
            Run(() => { var vm = add.AddActivityVm; vm.ActivityTitle = "مسابقة"; vm.ActivitySide = "الجمعية"; vm.ActivityPlace = "الرياض"; vm.ActivityType = L(1); vm.ActivityDesc = "مسابقة علمية"; vm.PassCertificateUrl = "/docs/a.pdf"; vm.FromDate = new DateTime(2024, 2, 1); vm.IsContinuous = true; });
            Click(add, "SaveActivity");
            var row = Rows("ProfileActivities").Single();
            Assert.Equal("مسابقة", (string)row["ActivityTitle"]);

            list = Shown<_ActivitiesList>();
            Exec(list, "EditActivity", list.Activities.Single());
            var edit = Top<AddActivityView>();
            Run(() => edit.AddActivityVm.ActivityPlace = "جدة");
            Click(edit, "SaveActivity");
            Assert.Equal("جدة", (string)Rows("ProfileActivities").Single()["ActivityPlace"]);

            list = Shown<_ActivitiesList>();
            Exec(list, "DisplayAttachementsCommand", list.Activities.Single());
            var popup = Assert.IsType<ActivityAttachements>(Stand.Popups().Single());
            Exec(popup, "DeleteAttachmentCommand", ((System.Collections.IEnumerable)Get(popup, "Attachements")).Cast<object>().Single());
            Assert.DoesNotContain(Rows("ProfileActivities").Single()["ActivityAttachments"], a => (string)a["AttachmentURL"] == "/docs/a.pdf");
            Assert.Empty(Stand.Popups());
            Exec(list, "EditActivity", list.Activities.Single());
            Click(Top<AddActivityView>(), "DeleteActivity");
            Assert.Empty(Rows("ProfileActivities"));
        }

        [Fact] // profile-6
        public void ChangeLogShowsTheWritesOfItsKind()
        {
            Open();
            Tap("Educational and Career info Follow ups", "Follow-up events and activities");
            Call(Shown<_ActivitiesList>(), "Button_OnClicked");
            var add = Top<AddActivityView>();
            Run(() => { var vm = add.AddActivityVm; vm.ActivityTitle = "ندوة"; vm.ActivitySide = "س"; vm.ActivityPlace = "ص"; vm.ActivityType = L(1); vm.ActivityDesc = "ندوة"; vm.PassCertificateUrl = "/docs/n.pdf"; vm.FromDate = DateTime.Today; vm.IsContinuous = true; });
            Click(add, "SaveActivity");
            Run(() => LogsView.ShowLogs.ExecuteAsync(EPortfolioLogType.AddUpdateActivities));
            Assert.Single(((LogsView)S.Page).LogItems);
            Run(() => LogsView.ShowLogs.ExecuteAsync(EPortfolioLogType.EducationInfo));
            Assert.Empty(((LogsView)S.Page).LogItems);
        }

        [Fact] // profile-7
        public void InterestsAreSavedAsTags()
        {
            Open();
            Dashboard("Interests");
            var interests = Shown<_Interests>();
            Call(interests, "AddInterset_OnClicked");
            var add = Top<AddIntersets>();
            Run(() => { add.InterestsVm.InterestingType = L(1, "العلوم"); add.InterestsVm.AddTagCommand.Execute(null); add.InterestsVm.TagsList[0].TagName = "فيزياء"; });
            Click(add, "SaveIntersets");
            Assert.Equal("فيزياء", (string)Rows("ProfileInterestTags").Single()["TagName"]);
            var vm = interests.InterestsVm.Interests.Single();
            Assert.Equal("فيزياء", vm.TagsString);
        }

        [Fact] // profile-8
        public void ExamsListAndStepGrade()
        {
            Open(seed: b => Seed("ProfileExams", new { Title = "قدرات", Degree = "95", PassDate = "2024-01-10" }));
            Tap("Exams");
            var exams = Shown<_Exams>();
            Assert.Equal("قدرات", exams.ExamsList.Single().Title);
            Call(exams, "BtnUpdateStep_Clicked");
            Assert.Contains(B.Calls, c => c.Contains("UpdateStudentExamResults"));
        }

        [Fact] // profile-9
        public void AwardIsAddedEditedAndDeleted()
        {
            Open();
            Tap("Awards and achievements");
            var awards = Shown<_Awards>();
            Call(awards, "Button_OnClicked");
            var add = Top<AwardDetailsView>();
            Run(() => { var vm = add.AddAwardVm; vm.SelectedPrize = L(1, "جائزة التميز"); vm.OrganizaionName = "الوزارة"; vm.PrizeDate = new DateTime(2024, 3, 1); vm.CertificateUrl = "/docs/prize.pdf"; });
            Click(add, "SaveAward");
            Assert.Equal("الوزارة", (string)Rows("ProfilePrizes").Single()["OrganizaionName"]);
            awards = Shown<_Awards>();
            Exec(awards, "EditAward", awards.AwardsList.Single());
            var edit = Top<AwardDetailsView>();
            Run(() => edit.AddAwardVm.OrganizaionName = "الجامعة");
            Click(edit, "SaveAward");
            Assert.Equal("الجامعة", (string)Rows("ProfilePrizes").Single()["OrganizaionName"]);
            awards = Shown<_Awards>();
            Exec(awards, "EditAward", awards.AwardsList.Single());
            Click(Top<AwardDetailsView>(), "DeleteAward");
            Assert.Empty(Rows("ProfilePrizes"));
        }

        [Fact] // profile-10
        public void NoteIsSent()
        {
            Open();
            Dashboard("Send a note");
            var note = Shown<_SendNote>();
            Run(() => { var vm = (AddNoteVm)note.BindingContext; vm.MessageType = L(1, "استفسار"); vm.RequestTitle = "سؤال"; vm.RequestDetail = "متى يبدأ البرنامج؟"; });
            Click(note, "SaveNote");
            Assert.Equal("متى يبدأ البرنامج؟", (string)Rows("ProfileContactUsRequests").Single()["RequestDetail"]);
        }

        [Fact] // profile-11
        public void IntroductionIsWrittenAndReadBack()
        {
            Open();
            Dashboard("Introduction Managment");
            var intro = Shown<IntroManagement>();
            Run(() => intro.UserIntro = "طالب مهتم بالعلوم");
            Click(intro, "SaveIntro");
            Dashboard("Introduction Managment");
            Assert.Equal("طالب مهتم بالعلوم", Shown<IntroManagement>().UserIntro);
            Assert.Single(Rows("ProfileIntroductions"));
        }

        [Fact] // profile-12
        public void ParticipationCertificateOpensItsVerification()
        {
            Open(seed: b => Seed("ProfileParticipations", new { Title = "أولمبياد", TransactionEncID = "abc" }));
            Tap("Student Participations");
            var view = Shown<_ParticipationView>();
            Exec(view, "PrintParticipationCommand", view.RassedSystemList.Single());
            Assert.Contains(Xamarin.Essentials.DeviceRequests.All, u => u.Contains("trnID=abc"));
        }

        [Fact] // profile-13
        public void NotesAboutMeAreListed()
        {
            Open(seed: b => Seed("ProfileNotes", new { Note = "متميز" }));
            Tap("Notes");
            Assert.Single(Shown<UserNotesView>().UsersNotes);
        }

        [Fact] // profile-14
        public void SurveyIsAnsweredOnce()
        {
            Open();
            Additional(0);
            var surveys = Shown<_Surveys>();
            var available = ((StackLayout)Get(surveys, "Container")).Children.OfType<AvailableSurveyDesires>().Single();
            Exec(available, "ShowUserSurveyDesires", available.UserSurveyDesires.Single());
            var page = Top<ShowOrAddUserSurveyDesireView>();
            Run(() =>
            {
                var q = page.AddUserSurveyDesiresVm.UserSurveyDesiresQuestions;
                q[0].SelectedRadioChoise = q[0].UserSurveyDesiresAnswers[1];
                q[1].UserSurveyDesiresAnswersChoosed = new System.Collections.ObjectModel.ObservableCollection<UserSurveyDesiresAnswer>(q[1].UserSurveyDesiresAnswers.Take(1));
            });
            Click(page, "SaveSurvey");
            Assert.Single(Rows("ProfileSurveyAnswers"));
            surveys = Show(new _Surveys());
            var container = ((StackLayout)Get(surveys, "Container")).Children;
            Assert.Empty(container.OfType<AvailableSurveyDesires>().Single().UserSurveyDesires);
            Assert.Single(container.OfType<PreviousSurveyDesiresxaml>().Single().UserSurveyDesires);
        }

        [Fact] // profile-15
        public void LanguagesStartWithArabicAndEnglish()
        {
            Open();
            Additional(1);
            var langs = Shown<_Languages>();
            Call(langs, "Button_OnClicked");
            var basic = Top<BasicLanguagesView>();
            Run(() => { basic.ArabicSpokenLevel = basic.ArabicReadingLevel = L(3); basic.EnglishSpokenLevel = basic.EnglishReadingLevel = L(2); });
            Exec(basic, "SaveCommand");
            Assert.Equal(2, Rows("ProfileLanguages").Count);
            langs = Shown<_Languages>();
            Assert.Equal(2, langs.Languages.Count);
            Exec(langs, "EditLanguage", langs.Languages[1]);
            Click(Top<AddLanguageView>(), "DeleteLanguage");
            Assert.Single(Rows("ProfileLanguages"));
        }

        [Fact] // profile-16
        public void DataSharingChoicesAreKept()
        {
            Open();
            Additional(2);
            var share = Shown<_ShareWithThirdParties>();
            var vm = (OrganizationFavoriteVm)share.BindingContext;
            Run(() => vm.OrganizationFavorites[0].IsFavorite = true);
            Click(share, "SaveOrganizationsFavorites");
            var again = new OrganizationFavoriteVm();
            List<OrganizationFavoriteVm> loaded = null;
            Run(async () => loaded = await again.LoadOrganizationFavorites());
            Assert.Equal(new[] { true, false }, loaded.Select(o => o.IsFavorite));
        }

        [Fact] // profile-17
        public void PersonalDetailsShowTheUser()
        {
            Open();
            Additional(3);
            Assert.Equal("1010101010", Shown<_PersonalDetails>().UserDataVm.Username);
        }

        [Fact] // profile-18
        public void PartnershipParticipationsAreTheUsers()
        {
            Open(seed: b => { Seed("ProfileSharakah", new { ProgramName = "شراكة" }); b.Store.Insert("ProfileSharakah", new JObject { ["UserID"] = 584130 }); });
            Additional(4);
            Assert.Single(Shown<UserSharakahParticipationsView>().UserSharakahParticipations);
        }
    }
}
