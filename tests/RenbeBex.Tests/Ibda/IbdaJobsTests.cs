// The competition's jobs (issue 6) on the signed-in app (host and backend stand-ins): registration from
// the home list, the older wizard from the home banner, the others through the landing page's commands
// for the user of each role and the view models of the pages they open.
using System.Windows.Input;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Ibda.CentralExhibitions;
using RenbeBex.MarkupExtension;
using RenbeBex.Ibda.Volunteers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Ibda.ScientificCommittees;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xunit;
using static RenbeBex.Tests.AppFixture;

namespace RenbeBex.Tests.Ibda
{
    public class IbdaJobsTests : IDisposable
    {
        public void Dispose() { while (Stand.Popups().Any()) { Stand.PopPopup(); S?.Settle(); } }

        const int Student = 7001, Judge = 9501, HeadJudge = 9600, Committee = 9700, Evaluator = 9800;
        Screen S; PortalBackend B;

        /// <summary>The signed-in app on home, the competition's user taken to be <paramref name="userId"/>.</summary>
        List<CommandData> Open(int userId)
        {
            S = AppFixture.SignedIn();
            B = S.Backend;
            SharedStatuses.Ibda.IbdaUser = new User { ID = userId, UserId = userId };
            CurrentAppUser.ID = userId;
            return Commands();
        }

        List<CommandData> Commands()
        {
            List<CommandData> commands = null;
            var landing = new IbdaServiceLandingPage();
            Dispatcher.Run(async () => commands = await landing.LoadCommandsFunction());
            return commands;
        }

        void Run(ICommand command, object parameter = null) => Dispatcher.Run(() => command.Execute(parameter));
        /// <summary>Lets the steps that wait on Task.Delay (the loading of questions, validation) finish.</summary>
        void Pause() { S.Settle(); Thread.Sleep(300); S.Settle(); }
        void Tap(List<CommandData> commands, string title) { var c = commands.First(x => x.Title == title); Run(c.Command, c.CommandParameter); }
        T PageVm<T>() where T : class => Vm<T>(S.Page);
        JObject Row(string table, string key, object value) => B.Store.Find(table, key, value);

        JObject Project(int userId, int status)
        {
            var p = new JObject { ["ProjectName"] = "خلية شمسية", ["userId"] = userId, ["ProjectDomainID"] = 1, ["IsSend"] = true, ["ProjectStatusID"] = status, ["ProjectCode"] = "IB00001" };
            p["ProjectID"] = B.Store.Insert("ibda-projects", p);
            return p;
        }

        void Role(int userId, int role) => B.Store.Insert("ibda-system-users", new JObject { ["UserID"] = userId, ["RoleID"] = role });

        [Fact] // ibda-1, from home: the data confirmation, the terms and the survey, then the landing offers the project
        public void Register()
        {
            S = AppFixture.SignedIn(); B = S.Backend;
            S.Tap("أولمبياد إبداع"); S.Tap("2");   // the landing page; [2] is its menu button
            S.Tap("Registration");
            S.Tick("AgreementCheckBox"); S.Tap("Confirm");
            Assert.IsType<StartRegistrationView>(S.Page);
            S.Tick("AgreeCheckBox"); S.Tap("كيف عرفت عن البرنامج؟");
            S.Tap("إرسال");
            Assert.NotNull(Row("ibda-registrations", "UserID", 1));
            Assert.Contains(Stand.Popups(), p => p is ThankYouWithRatingPopup);
            Stand.PopPopup(); S.Settle(); S.Tap("2");
            Assert.Contains("تسجيل المشروع", S.Render());
        }

        /// <summary>Fills each step of the project form up to the survey, and answers it.</summary>
        void FillTheProjectForm(IbdaProjectRegistrationVm vm, string title)
        {
            var d = vm.ProjectData;
            d.ProjectTitle = title; d.ProjectStartDate = new DateTime(2024, 9, 1); d.Language = d.Languages[0];
            d.ProjectDomain = new LookupValue { Id = 1, Name = "الطاقة" };
            d.Summary = string.Join(" ", Enumerable.Repeat("خلية", 90));
            d.ProjectPlanFile = "/uploads/plan.pdf";
            vm.SupervisorData.Name = "أحمد"; vm.SupervisorData.Phone = "966500000002"; vm.SupervisorData.Email = "s@portal.example"; vm.SupervisorData.SupervisorWorkplace = "مدرسة";
            for (var step = 0; step < vm.WizardItems.Length - 1; step++)
            {
                if (step == 3) d.ReSearchDestination = "جامعة الملك سعود";   // typed on its step: the field validates as it changes
                Run(vm.MoveToNext); Pause();
                Assert.True(vm.CurrentIndex == step + 1, S.Render());
            }
            vm.ProjectQuestions.SurveyQuestions.ForEach(q => q.SurveyAnswer = q.QuestionAnswersLookUps.First());
        }

        [Fact] // ibda-2, ibda-3
        public void FillSaveAndSendTheProject()
        {
            Open(Student);
            B.Store.Insert("ibda-registrations", new JObject { ["UserID"] = Student });
            Tap(Commands(), "تسجيل المشروع");
            var vm = PageVm<IbdaProjectRegistrationVm>();
            FillTheProjectForm(vm, "خلية شمسية مرنة");
            Run(vm.MoveToNext);   // the survey step saves a draft
            var saved = B.Store.Table("ibda-projects").Single(p => p.Value<int>("userId") == Student);
            Assert.False(saved.Value<bool>("IsSend"));
            Assert.IsType<ThankYouPage>(S.Page);
            Run(vm.SendToArbitrationCommand); S.Answer("موافق");
            Assert.True(Row("ibda-projects", "ProjectID", saved["ProjectID"]).Value<bool>("IsSend"));
        }

        [Fact] // ibda-4: a release lets a sent project be amended, and sending closes the release
        public void AmendUnderARelease()
        {
            Open(Student);
            B.Store.Insert("ibda-registrations", new JObject { ["UserID"] = Student });
            var p = Project(Student, 11);
            B.Store.Insert("ibda-releases", new JObject { ["Id"] = 1, ["ID"] = 1, ["ProjectId"] = p["ProjectID"], ["ReleaseState"] = 1, ["ProjectTitleArEn"] = true, ["Created"] = "2024-01-01" });
            Tap(Commands(), "تعديل نموذج المشروع");
            var vm = PageVm<IbdaProjectRegistrationVm>();
            FillTheProjectForm(vm, "عنوان معدل");
            Run(vm.SendToArbitrationCommand); S.Answer("موافق");
            Assert.Equal(2, Row("ibda-releases", "Id", 1).Value<int>("ReleaseState"));
            Assert.Equal("عنوان معدل", Row("ibda-projects", "ProjectID", p["ProjectID"]).Value<string>("ProjectName"));
            Assert.DoesNotContain(Commands(), c => c.Title == "تعديل نموذج المشروع");
        }

        [Fact] // ibda-5: a sent project's survey step prints its card
        public void PrintTheParticipationCard()
        {
            Open(Student);
            B.Store.Insert("ibda-registrations", new JObject { ["UserID"] = Student });
            var p = Project(Student, 11);
            Tap(Commands(), "Project Details".Translate());
            var vm = PageVm<IbdaProjectRegistrationVm>();
            FillTheProjectForm(vm, "خلية شمسية");
            Assert.True(vm.CanPrintIbdaCard);
            Run(vm.PrintIbdaCard); Pause();
            Assert.Contains(Platform.OpenedUris, u => u.ToString().Contains("frmPrintCard.aspx?ProID="));
        }

        [Fact] // ibda-6
        public void CompleteTheProjectsDataAndFiles()
        {
            Open(Student);
            B.Store.Insert("ibda-registrations", new JObject { ["UserID"] = Student });
            var p = Project(Student, 19);
            Tap(Commands(), "إستكمال بيانات المشروع");
            var vm = PageVm<CompleteProjectParentViewModel>();
            foreach (var q in vm.ProjectQuestions) q.QuestionAnswers.First().IsSelected = true;   // human, not published, robot
            Run(vm.MoveToNext);
            Assert.Equal(new[] { "1", "A1", "B1", "7", "2" }.OrderBy(x => x), vm.TemplateFiles.Select(f => f.FileCode).OrderBy(x => x));
            vm.TemplateFiles.ForEach(f => f.NewFileURL = "/uploads/" + f.FileCode + ".pdf");
            Run(vm.MoveToNext);
            Assert.Equal(5, B.Store.Table("ibda-user-files").Count);
            Assert.Equal(14, Row("ibda-projects", "ProjectID", p["ProjectID"]).Value<int>("ProjectStatusID"));
        }

        [Fact] // ibda-8 then ibda-7: the committee returns a file; the student uploads it again
        public void CommitteeReturnsAFileAndTheStudentUploadsItAgain()
        {
            Open(Committee); Role(Committee, 11);
            var p = Project(Student, 14);
            var file = new JObject { ["ProjectID"] = p["ProjectID"], ["Name"] = "نموذج المشرف", ["AttachmentTypeCode"] = "2", ["AttachmentURL"] = "/u/a1.pdf", ["StatusCode"] = "AST01" };
            B.Store.Insert("ibda-user-files", file);
            Tap(Commands(), "مراجعة نماذج المشاريع");
            Run(PageVm<ScientificCommVm>().SearchAssignProjectCommand);
            S.Item("2", 0); Pause();   // the project's forms, for review
            var review = PageVm<CompleteProjectParentViewModel>();
            Assert.True(review.IsReviewingByCommettee, S.Render());
            Run(review.MoveToNext); Pause();
            S.Tap("إرجاع الملف"); S.Type("Write here", "غير واضح"); S.Tap("إرجاع"); S.Answer("حسناً");
            Assert.Equal("غير واضح", Row("ibda-user-files", "ID", file["ID"]).Value<string>("AttachmentRejectReason"));
            Run(review.CommetteeReturnToStudent); S.Answer("OK");
            Assert.Equal(15, Row("ibda-projects", "ProjectID", p["ProjectID"]).Value<int>("ProjectStatusID"));

            SharedStatuses.Ibda.IbdaUser = new User { ID = Student }; B.Store.Table("ibda-system-users").Clear();
            B.Store.Insert("ibda-registrations", new JObject { ["UserID"] = Student });
            Tap(Commands(), "إستكمال بيانات المشروع");
            var vm = PageVm<CompleteProjectParentViewModel>();
            Run(vm.MoveToNext);
            vm.ProjectFiles.Single(f => f.UploadFileVisible).NewFileURL = "/u/a1-v2.pdf";
            Run(vm.MoveToNext);
            Assert.Equal("/u/a1-v2.pdf", B.Store.Table("ibda-user-files").Single().Value<string>("AttachmentURL"));
            Assert.Equal(14, Row("ibda-projects", "ProjectID", p["ProjectID"]).Value<int>("ProjectStatusID"));
        }

        [Fact] // ibda-9, and a second sign-up is refused
        public void VolunteerAsAJudge()
        {
            Tap(Open(Student), "التسجيل كمحكم متطوع");
            var vm = PageVm<VolunteerRegisterViewModel>();
            Run(vm.MoveToNext);   // personal data
            vm.EducationalDegree = vm.Degrees[1]; vm.EducationalYear = vm.EducationalYears.First();
            vm.CurrentVolunteer.DegreeInstitute = "جامعة الملك سعود"; vm.CurrentVolunteer.MainMajor = "الفيزياء"; vm.CurrentVolunteer.SpecializedMajor = "فيزياء المواد";
            Run(vm.MoveToNext);
            vm.ArbitratorDomainLookup1 = vm.Fields[1]; vm.ArbitratorDomainLookup2 = vm.Fields[2]; vm.ArbitratorDomainLookup3 = vm.Fields[2];
            Run(vm.MoveToNext);
            vm.CurrentVolunteer.WorkingPlace = "جامعة الملك سعود"; vm.CurrentVolunteer.JobTitle = "أستاذ مشارك";
            Run(vm.MoveToNext);
            Run(vm.MoveToNext);   // the last step saves
            S.Answer("الرجوع للرئيسية");
            Assert.Equal(vm.Fields[2].Id, Row("ibda-volunteers", "Id", 1)["ArbitratorDomain2"].Value<int>("ID"));
            Tap(Commands(), "التسجيل كمحكم متطوع");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("لايمكنك التسجيل مرتين"));
        }

        [Fact] // ibda-10
        public void EvaluateInTheCentralExhibition()
        {
            Open(Evaluator); Role(Evaluator, 12);
            var p = Project(Student, 17);
            Tap(Commands(), "تقييم مشاريع المعرض المركزي");
            Assert.Equal(Evaluator, SharedStatuses.Ibda.ExhibitionUserId);
            Run(PageVm<CentralExhibitionsViewModel>().SearchAssignProjectCommand);
            S.Item("2", 0); Pause();   // [2]: the list of projects
            var vm = PageVm<EvaluateCentralViewModel>();
            vm.CentralExhibitionEvaluationType.First().IsSelected = true;
            vm.EvaluatorOfCentralExhibitionNote = "مشروع متميز"; vm.EvaluatorOfCentralExhibitionNoteForStudent = "أحسنت";
            Run(vm.SaveEvaluateCentralCommand, "1");
            Assert.Equal(18, Row("ibda-projects", "ProjectID", p["ProjectID"]).Value<int>("ProjectStatusID"));
            Assert.Equal("مشروع متميز", Row("ibda-evaluations", "ProjectID", p["ProjectID"]).Value<string>("EvaluatorOfCentralExhibitionNote"));
        }

        void HeadJudgeOf(int committee) => B.Store.Insert("ibda-arbitrators", new JObject { ["EducationRegionArbitratorID"] = 600, ["EducationRegionArbitrationCommitteeID"] = committee, ["UserID"] = HeadJudge, ["IsAdmin"] = true });

        [Fact] // ibda-13, ibda-11, ibda-12: the head judge assigns, the judge sees the project and sends his marks
        public void AssignJudgeAndSend()
        {
            Open(HeadJudge); HeadJudgeOf(1);
            var p = Project(Student, 11);
            Tap(Commands(), "Assign projects".Translate());
            Run(PageVm<IbdaArbitratorSearchVm>().SearchCommand);
            var projects = PageVm<ArbitratorProjectsVm>();
            projects.Projects.Single().IsChecked = true;
            Run(projects.OpenAssignProjectsView);
            var assign = PageVm<AssignProjectsViewVm>();
            Run(assign.SearchForArbitratorCommand);
            assign.Arbitrators.First(a => a.UserID == Judge).IsChecked = true;
            Run(assign.AssignProjectsToArbitratorCommand);
            Assert.NotNull(Row("ibda-assignments", "ProjectID", p["ProjectID"]));

            SharedStatuses.Ibda.IbdaUser = new User { ID = Judge, UserId = Judge };
            Tap(Commands(), "Arbitration".Translate());
            Run(PageVm<IbdaArbitratorSearchVm>().SearchCommand);
            S.Item("3", 0); Pause();   // the judge's list of projects
            Run(PageVm<ProjectReadonlyDataVm>().ShowArbitrationProjectViewCommand); Pause();
            var arbitration = PageVm<ArbitrationVm>();
            foreach (var c in arbitration.ArbitrationGroups.SelectMany(g => g.ArbitrationCriteria)) { c.Degree = 10; c.CriteriaNotes = "جيد جداً"; }
            Run(arbitration.SaveArbitrationCommand, "2");
            Assert.False(arbitration.IsEditEnabled);
            Assert.Equal(6, Row("ibda-projects", "ProjectID", p["ProjectID"]).Value<int>("ProjectStatusID"));
        }

        [Fact] // ibda-14
        public void ReassignAProject()
        {
            Open(HeadJudge); HeadJudgeOf(1);
            var p = Project(Student, 4);
            B.Store.Insert("ibda-assignments", new JObject { ["ProjectID"] = p["ProjectID"], ["UserID"] = Judge, ["EducationRegionArbitratorID"] = 501 });
            Tap(Commands(), "Assign projects".Translate());
            Run(PageVm<IbdaArbitratorSearchVm>().SearchCommand);
            S.Item("3", 0); Pause();   // [2] is the counts, [3] the projects
            Run(PageVm<ProjectReadonlyDataVm>().ReassignProjectCommand);
            var vm = PageVm<AssignProjectsViewVm>();
            Run(vm.SearchForArbitratorCommand);
            vm.Arbitrators.First(a => a.UserID == 9502).IsChecked = true;
            Run(vm.AssignProjectsToArbitratorCommand);
            Assert.Equal(9502, B.Store.Table("ibda-assignments").Single().Value<int>("UserID"));
        }

        [Fact] // ibda-15
        public void WinnersByYear()
        {
            Tap(Open(Student), "Winners".Translate()); Pause();
            var vm = PageVm<IbdaWinnersVm>();
            Assert.Equal(2024, vm.SelectedYear.YearID);
            Assert.Equal("دواء من الطحالب", vm.Winners.Single().Single().ProjectName);
            vm.SelectedYear = vm.Years.First();
            S.Settle();
            Assert.Equal(new[] { "المركز الأول", "المركز الثاني" }, vm.Winners.Select(g => g.Title));
        }

        [Fact] // ibda-16: the older wizard, from the home banner: the student's school, the guardian, the terms, then the project
        public void RegisterThroughTheOlderWizard()
        {
            S = AppFixture.SignedIn(); B = S.Backend;
            S.Tap("التسجيل في إبداع مفتوح"); Pause();
            var vm = PageVm<IbdaRegistrationVm>();
            Run(vm.MoveToNext); Pause();
            vm.EducationalLevel = vm.EducationalLevels.First(); Pause(); vm.Class = vm.Classes.First();
            vm.StudentData.City = new LookupValue { Id = 1, Name = "الرياض" };
            vm.StudentData.MobileNumber = "0500000001"; vm.StudentData.PhoneNumber = "0110000000";
            Run(vm.MoveToNext); Pause();
            vm.GuardianInfo.GuardianName = "عبدالله"; vm.GuardianInfo.RelativeRelation = new LookupValue { Id = 1, Name = "الأب" };
            vm.GuardianInfo.GuardianPhoneNumber = "0500000009"; vm.GuardianInfo.Email = "father@portal.example";
            Run(vm.MoveToNext); Pause();
            S.Tick("2"); Run(vm.MoveToNext); Pause();   // the terms, accepted: registers
            Assert.NotNull(Row("ibda-registrations", "UserID", 1)?["SchoolID"]);
            Assert.Equal(4, vm.CurrentIndex);   // on to the project's first step
        }

        [Fact] // closed periods: registration, then the project form, only answer with an alert
        public void ClosedPeriodsOnlyAlert()
        {
            Open(Student);
            B.Store.Table("ibda-settings")[0]["RegistrationClosed"] = true;
            Tap(Commands(), "Registration".Translate());
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("انتهت فترة التسجيل"));
            S.Answer("OK".Translate());
            Assert.Empty(B.Store.Table("ibda-registrations"));

            B.Store.Insert("ibda-registrations", new JObject { ["UserID"] = Student });
            B.Store.Table("ibda-settings")[0]["ProjectRegistrationClosed"] = true;
            Tap(Commands(), "تسجيل المشروع");
            Assert.Contains(Stand.Dialogs(), d => d.ToString().Contains("غير متاح الآن"));
            Assert.Null(PageVm<IbdaProjectRegistrationVm>());
        }
    }
}
