using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.CompleteProfile;
using RenbeBex.Views.CompleteProfile.ContactInfo;
using RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation;
using RenbeBex.Views.CompleteProfile.Intersets;
using RenbeBex.Views.CompleteProfile.Tabs;
using Xamarin.Forms;
using Xunit;
using static RenbeBex.Tests.AppFixture;

namespace RenbeBex.Tests.Profile
{
    /// <summary>The Miqyas grade (banner, confirmation of the contact data), the screens joined on the dashboard, and the rules.</summary>
    public partial class ProfileJobsTests
    {
        void Grade(bool confirmed) => Seed("DegreeResults", new { QiyasDegree = "1850", AnnouncementConfirm = confirmed, IsNotAcheved = false,
            ProgramsAcceptancesStatuses = new[] { new { TrackId = 1, ProgramNameArabic = "برنامج موهبة", AcceptanceStatus = "True", RegisterationInformationNotAccepted = "", TrackVisible = true } } });

        _MyProfileTab ProfileTab() => (_MyProfileTab)Tabs.FindByName<Layout<View>>("ContentArea").Children.Single();

        [Fact] // profile-19
        public void BannerOpensTheMiqyasGrade()
        {
            Open(seed: b => Grade(confirmed: true));
            var tab = ProfileTab();
            Assert.True(tab.BannerIsShown);
            Exec(tab, "OpenGradesAnnouncementCommand");
            var vm = Vm<_MiqyasGradesViewModel>(S.Page);
            Assert.Equal("1850", vm.AnnouncedGrade.QiyasDegree);
            Assert.Equal("برنامج موهبة", vm.QualifiedProgramsList.Single().ProgramNameArabic);
        }

        [Fact] // profile-20
        public void UnconfirmedContactDataIsConfirmedBySmsBeforeTheGrade()
        {
            Open(seed: b => Grade(confirmed: false));
            Exec(ProfileTab(), "OpenGradesAnnouncementCommand");
            var wizard = Vm<CompleteDataViewModel>(S.Page);
            Run(() => wizard.SocialData.Mobile = "0555555555");
            Exec(wizard, "UpdatePersonalDataCommand");
            var code = (string)B.Store.Table("SmsMessages").Last()["Code"];
            Run(() => wizard.ConfirmationSmsCode = code);
            Exec(wizard, "VerifyMobileBySmsCodeCommand");
            Assert.True((bool)Rows("DegreeResults").Single()["AnnouncementConfirm"]);
            Assert.Equal("1850", Vm<_MiqyasGradesViewModel>(S.Page).AnnouncedGrade.QiyasDegree);
        }

        [Fact] // profile-21
        public void DashboardOpensContactDataExcellenceDependantsAndPrinting()
        {
            Open(seed: b => { Grade(confirmed: true); Seed("ProfileContacts", new { WorkPhone = "0114444444", CreatedBy = Uid }); Seed("ProfileRelationships", new { PersonID = "2020202020", FullName = "ابن" });
                Seed("ProfileExcellences", new { ExcellenceID = 1, ExcellenceName = "الرياضيات", ExcellencesExamples = new object[0] }); });
            Dashboard("Manage communication data");
            var contact = Shown<_ContactInfo>();
            Run(() => ((ContactInfoVm)contact.BindingContext).SecondEmail = "me@portal.example");
            Call(contact, "SaveContactInfo_OnClicked");
            Assert.Equal("me@portal.example", (string)Rows("ProfileContacts").Single()["SecondEmail"]);

            Dashboard("Dependants");
            Assert.Single(Shown<RenbeBex.Views.CompleteProfile.Followers.Dependants>().RelationShips);

            Dashboard("Areas of excellence");
            Assert.Equal("الرياضيات", Shown<RenbeBex.Views.CompleteProfile.ExcellenceFields._FieldsOfExcellence>().Excellences.Single().Excellence.Name);

            Dashboard("Qualifying programs");
            Assert.Equal("برنامج موهبة", Vm<_QualifyingPrograms>(S.Page).GradesList.Single().ProgramNameArabic);
            Run(() => S.App.MainPage.Navigation.PopAsync());

            Dashboard("Print the profile");
            Assert.Equal(2, Top<RenbeBex.Views.CompleteProfile.PrintProfile.PrintProfileView>().PrintTypes.Count);
        }

        [Fact]
        public void WrongSmsCodeLeavesTheGradeUnconfirmed()
        {
            Open(seed: b => Grade(confirmed: false));
            Exec(ProfileTab(), "OpenGradesAnnouncementCommand");
            var wizard = Vm<CompleteDataViewModel>(S.Page);
            Exec(wizard, "UpdatePersonalDataCommand");
            Run(() => wizard.ConfirmationSmsCode = "0");
            Exec(wizard, "VerifyMobileBySmsCodeCommand");
            Assert.False((bool)Rows("DegreeResults").Single()["AnnouncementConfirm"]);
            Assert.IsType<CompleteDataViewModel>(Vm<CompleteDataViewModel>(S.Page));
        }

        [Fact]
        public void EducationWithoutCountryIsNotSent()
        {
            Open();
            Tap("Educational and Career info Follow ups", "Follow up on educational data", "Add educational follow-up");
            var add = Top<AddEducationView>();
            Run(() => { add.AddEducationVm.StudyLevel = L(1); add.AddEducationVm.EducationStatus = L(1); });
            Dispatcher.Run(() => ((IButtonController)Get(add, "SaveEducation")).SendClicked());
            S.Settle();
            Assert.Contains(Stand.Dialogs(), d => d.Message.Contains("* The country must be chosen ".Translate().Trim()));
            Ok();
            Assert.Empty(Rows("ProfileSchoolEducation"));
            Assert.Same(add, S.Page);
        }

        [Fact]
        public void InterestWithoutTagsIsNotSent()
        {
            Open();
            Run(() => SharedStatuses.NavigationService.PushAsync(new AddIntersets(new InterestsVm { InterestingType = L(1) })));
            Click(Top<AddIntersets>(), "SaveIntersets");
            Assert.Empty(Rows("ProfileInterestTags"));
            Assert.IsType<AddIntersets>(S.Page);
        }

        [Fact]
        public void AnotherUsersRecordIsNotChanged()
        {
            Open(seed: b => b.Store.Insert("ProfileSchoolEducation", new JObject { ["UserID"] = 99, ["LK_EducationalClassID"] = 10 }));
            var other = B.Store.Table("ProfileSchoolEducation").Single();
            var response = new RenbeBex.Services.CompleteProfileService.EducationsInfoClient()
                .UpdateSchoolEducationInfoAsync(new RenbeBex.Services.CompleteProfileService.SchoolEducationInfo { ID = (int)other["ID"], UserID = Uid, LK_EducationalClassID = 12 }).Result;
            Assert.Equal("RES-1", response.ResultCode);
            Assert.Equal(10, (int)other["LK_EducationalClassID"]);
        }
    }
}
