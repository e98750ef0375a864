// The research part's jobs (issue 11): research support requests and Shawer consultations, each from the
// service's landing menu through the app's pages and view models on the host stand-in and the backend
// stand-in (tables research-requests, shawer-*). A consultant's reply is the one thing the app cannot
// make: the seed user advisee@portal.example (data/Users.research.json) holds a consultation answered.
using System.Windows.Input;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.ShawerService;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.ResearchSupport;
using RenbeBex.Views.ResearchSupport.ConsultationRequest;
using RenbeBex.Views.ResearchSupport.DetailsPage;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using RenbeBex.Views.Service;
using RenbeBex.Views.Shawer;
using RenbeBex.Views.Shawer.ConsultationReadView;
using RenbeBex.Views.Shawer.Registration;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Research
{
    public class ResearchJobsTests
    {
        const string Research = "دعم البحث العلمي", Shawer = "شاور";
        Screen S;
        PortalBackend B => S.Backend;

        void Open() => S = AppFixture.SignedIn();
        void Run(Func<Task> a) { Dispatcher.Run(() => { _ = a(); }, false); S.Settle(); }
        /// <summary>From home: taps the service in the home tab's list and returns its landing page's menu.</summary>
        List<CommandData> Menu(string service) { Run(() => SharedStatuses.NavigationService.PopToRootAsync()); S.Tap(service); return Top<LandingPage>().Actions; }
        void Tap(string service, string title) { var c = Menu(service).First(x => x.Title == title); S.Exec(c.Command, c.CommandParameter); }
        T Wizard<T>() where T : class => (((ServicePage)S.Page).Content as View)?.BindingContext as T;
        T Top<T>() where T : Page => Assert.IsType<T>(S.Page);
        List<JObject> Requests => B.Store.Table("research-requests");
        List<JObject> Consultations => B.Store.Table("shawer-consultations").Where(c => (int)c["CreatedBy"]["UserId"] == 1).ToList();

        void PersonalSteps(ResearchSupportBaseRequestVm vm, ICommand step1, ICommand step2, bool cv, bool pick = false)
        {
            S.Exec(step1);
            vm.UserDataVm.Address = "الرياض، حي النخيل";
            vm.UserDataVm.Qualification = new LookupValue { Id = 2, Name = "ماجستير" };
            vm.UserDataVm.Specialization = "علم النفس التربوي";
            vm.UserDataVm.Employer = "جامعة الملك سعود";
            if (cv && pick)
            {
                // The CV through its file picker: the phone hands a file, the app uploads it and keeps its address.
                Xamarin.Essentials.FilePicker.NextFile = Path.Combine(Path.GetTempPath(), "cv.pdf");
                File.WriteAllText(Xamarin.Essentials.FilePicker.NextFile, "%PDF-1.4 cv");
                S.Tap("Curriculum Vitae");
                Assert.StartsWith("https://sapi.portal.example/SharepointAPIProxy/Documents/", vm.UserDataVm.CVFileUrl);
            }
            else if (cv) vm.UserDataVm.CVFileUrl = "/uploads/cv.pdf";
            if (cv) vm.UserDataVm.WorkExperience = "عشر سنوات في التدريس";
            S.Exec(step2);
        }

        /// <summary>An information support request sent through the wizard (research-3).</summary>
        ResearchSupportInformationRequestVm SendInformationRequest(int type = 1, bool pick = false)
        {
            Tap(Research, "Information Support Request");
            var vm = Wizard<ResearchSupportInformationRequestVm>();
            PersonalSteps(vm, vm.ValidatePersonalData1AndGoNextCommand, vm.ValidatePersonalData2AndGoNextCommand, true, pick);
            var data = vm.InformationSupportRequestVm;
            data.RequiredInformationType = new LookupValue { Id = type, Name = "بيانات إحصائية" };
            data.ResearchTitle = "أثر برامج الإثراء على التحصيل";
            data.ResearchPlanUrl = "/uploads/plan.pdf";
            data.SpecializedInformationRequired = "أعداد الطلاب الموهوبين في المرحلة المتوسطة";
            S.Exec(vm.ValidateInformationSupportDataAndSendCommand);
            return vm;
        }

        MyRequestsView MyRequests()
        {
            Tap(Research, "My requests");
            return Top<MyRequestsView>();
        }

        [Fact] // research-1, research-2
        public void TheResearchSupportMenuAndItsAboutPage()
        {
            Open();
            Assert.Equal(new[] { "About The Service", "My requests", "Information Support Request", "Consultation Request", "Request for material support" },
                Menu(Research).Select(c => c.Title));
            Tap(Research, "About The Service");
            Top<AboutResearchSupport>();
        }

        [Fact] // research-3
        public void AskForInformationSupport()
        {
            Open();
            var vm = SendInformationRequest(pick: true);
            var row = Assert.Single(Requests);
            Assert.Equal(row["ID"].ToString(), vm.ConsultationNumber);
            Assert.Equal(2, (int)row["RequestType"]["Id"]);
            Assert.Equal("1010101010", (string)row["RequestedBy"]["NationalId"]);
            Assert.Equal(3, vm.CurrentIndex);   // SuccessSendRequest
        }

        [Fact] // a type 2 information request needs its institute, description and methodology
        public void InformationOfType2NeedsTheInstitute()
        {
            Open();
            SendInformationRequest(type: 2);
            Assert.Contains(Stand.Dialogs(), d => d.Message.Contains("* You must enter the person who follows the search"));
            Assert.Empty(Requests);
        }

        [Fact] // research-4
        public void AskForAResearchConsultation()
        {
            Open();
            Tap(Research, "Consultation Request");
            var vm = Wizard<ResearchSupportConsultationRequestVm>();
            PersonalSteps(vm, vm.ValidatePersonalData1AndGoNextCommand, vm.ValidatePersonalData2AndGoNextCommand, false);
            vm.ConsultationRequestVm.SearchTitle = "تصميم مقياس للإبداع";
            vm.ConsultationRequestVm.RequiredConsultation = "مراجعة صدق المقياس وثباته";
            S.Exec(vm.ValidateConsultationDataAndSendCommand);
            var row = Assert.Single(Requests);
            Assert.Equal(3, (int)row["RequestType"]["Id"]);
            Assert.Equal("مراجعة صدق المقياس وثباته", (string)row["RequestedConsultation"]);
            Assert.Equal(row["ID"].ToString(), vm.ConsultationNumber);
        }

        [Fact] // research-5
        public void AskForFinancialSupportWithResearchers()
        {
            Open();
            Tap(Research, "Request for material support");
            var vm = Wizard<ResearchSupportFinancialRequestVm>();
            PersonalSteps(vm, vm.ValidatePersonalData1AndGoNextCommand, vm.ValidatePersonalData2AndGoNextCommand, true);
            var data = vm.FinancialSupportRequestVm;
            LookupListResultG fields = null, topics = null;
            Dispatcher.Run(async () => fields = await data.LoadSubjects());
            data.Domain = fields.ResultObject[0];
            Dispatcher.Run(async () => topics = await data.LoadSubjectsByDomain());
            data.Subject = topics.ResultObject.Last();
            data.ResearchTitle = "برنامج إثرائي في الروبوت";
            data.ResearchPlanUrl = "/uploads/plan.pdf";
            data.ReserachBudgetUrl = "/uploads/budget.xlsx";
            data.IsMultiOwner = true;
            S.Exec(vm.ValidateFinReqResearchDataAndGoNextCommand);
            Assert.Equal(ResearchSupportFinancialRequestVm.ResearchPage, vm.CurrentIndex);
            S.Exec(vm.AddResearcherCommand);
            var page = Top<AddResearcherPage>();
            page.ResearcherVm.Fullname = "خالد الدوسري";
            page.ResearcherVm.Institute = "جامعة الملك عبدالعزيز";
            page.ResearcherVm.CVUrl = "/uploads/khalid.pdf";
            S.Back();
            Assert.Single(data.Researcherses);
            S.Exec(vm.ValidateFinReqResearchDataAndGoNextCommand);
            var row = Assert.Single(Requests);
            Assert.Equal(2, (int)row["Subject"]["ID"]);
            Assert.Equal("خالد الدوسري", (string)row["ResearchTeam"][0]["FullName33"]);
            Assert.Equal(row["ID"].ToString(), vm.ConsultationNumber);
        }

        [Fact] // research-6, research-7
        public void MyRequestsAndADetailsPage()
        {
            Open();
            SendInformationRequest();
            var view = MyRequests();
            var item = Assert.Single(view.ResearchSupportBaseRequestList);
            Assert.Contains("أثر برامج الإثراء على التحصيل", S.Render());
            S.Exec(view.DisplayCommand, item);
            var details = Top<RequestDetailsPage>();
            var vm = Assert.IsType<ResearchSupportInformationRequestVm>(details.BindingContext);
            Assert.True(vm.ForView);
            Assert.Equal("أعداد الطلاب الموهوبين في المرحلة المتوسطة", vm.InformationSupportRequestVm.SpecializedInformationRequired);
            Assert.Contains("أثر برامج الإثراء على التحصيل", S.Render());
        }

        [Fact] // research-8: a received request opens as an edit; one under study does not
        public void EditARequest()
        {
            Open();
            SendInformationRequest();
            var view = MyRequests();
            S.Exec(view.OpenDetailsCommand, view.ResearchSupportBaseRequestList[0]);
            var vm = Wizard<ResearchSupportInformationRequestVm>();
            Assert.True(vm.IsEdit);
            vm.CurrentIndex = 2;
            vm.InformationSupportRequestVm.ResearchTitle = "أثر برامج الإثراء على الدافعية";
            S.Exec(vm.ValidateInformationSupportDataAndSendCommand);
            Assert.Equal("أثر برامج الإثراء على الدافعية", (string)Assert.Single(Requests)["ResearchTitle"]);

            Requests[0]["Status"] = new JObject { ["Id"] = 2, ["Value"] = "قيد الدراسة" };
            view = MyRequests();
            S.Exec(view.OpenDetailsCommand, view.ResearchSupportBaseRequestList[0]);
            Assert.Same(view, S.Page);
        }

        [Fact] // research-9
        public void CancelAndDeleteRequests()
        {
            Open();
            SendInformationRequest();
            SendInformationRequest();
            var view = MyRequests();
            S.Exec(view.CancelRequestCommand, view.ResearchSupportBaseRequestList[0]);
            S.Answer("Yeah");
            Assert.Equal(4, (int)Requests[0]["Status"]["Id"]);
            Assert.Equal(4, view.ResearchSupportBaseRequestList[0].Status.Id);
            S.Exec(view.DeleteRequestCommand, view.ResearchSupportBaseRequestList[1]);
            S.Answer("Yeah");
            Assert.Single(Requests);
            Assert.Single(view.ResearchSupportBaseRequestList);
        }

        [Fact] // research-10
        public void UploadTheSignedUndertaking()
        {
            Open();
            SendInformationRequest();
            var view = MyRequests();
            S.Exec(view.AgreementFileCommand, view.ResearchSupportBaseRequestList[0]);
            var popup = Top<UploadAgreementPopup>();
            Assert.EndsWith("undertaking-template.pdf", popup.DownloadedAgreementFileUrl);
            popup.AgreementFileUrl = "/uploads/signed.pdf";
            S.Exec(popup.ValidateConsultationDataAndSendCommand);
            S.Answer("Done");
            Assert.Equal("/uploads/signed.pdf", (string)Requests[0]["UserAgreementFileUrl"]);
            Assert.Same(view, S.Page);
        }

        [Fact] // research-11
        public void TheSupportRequestViewShowsMyData()
        {
            Open();
            Dispatcher.Run(() => SharedStatuses.NavigationService.PushAsync(new SupportRequestView { BindingContext = new ResearchSupportInformationRequestVm() }));
            S.Settle();
            Assert.Contains("student@portal.example", S.Render());
        }

        // ---- Shawer ----

        MyConsultationsView MyConsultations()
        {
            Tap(Shawer, "My advice");
            return Assert.IsType<MyConsultationsView>(((ServicePage)S.Page).Content);
        }

        /// <summary>A consultation asked through the wizard (research-15); returns its view model.</summary>
        NewConsultationVm AskConsultation(string title = "كيف أتعامل مع قلق ابني؟")
        {
            Tap(Shawer, "Request a consultation");
            var vm = Wizard<NewConsultationVm>();
            vm.PoliciesModel.IsAccepted = true;
            S.Exec(vm.MoveToNext);
            vm.Consultation.SelectedAbout = new LookupValue { Id = 2 };
            vm.Consultation.SelectedCategory = vm.Consultation.Categories.First(c => c.Id == 1);
            S.Settle();
            vm.Consultation.Nationality = new LookupValue { Id = 1, Name = "سعودي" };
            vm.Consultation.SelectedAge = new LookupValue { Id = 3 };
            S.Exec(vm.ValidatePersonalDataAndGoNextCommand);
            vm.Consultation.SelectedSubCategory = vm.Consultation.SubCategories.First(c => c.Id == 11);
            S.Settle();
            vm.Consultation.Title = title;
            vm.Consultation.Subject = new string('ق', 60);
            S.Exec(vm.ValidateConsultationDataAndSendCommand);
            return vm;
        }

        [Fact] // research-12, research-15, research-16
        public void AskForANewConsultationSeeingSimilarOnes()
        {
            Open();
            Assert.Equal(new[] { "My advice", "Request a consultation" }, Menu(Shawer).Select(c => c.Title));
            var vm = AskConsultation();
            var row = Assert.Single(Consultations);
            Assert.Equal((int)row["ID"], vm.ConsultationNumber);
            Assert.Equal(11, (int)row["SubCategory"]["Id"]);
            Assert.True(vm.Consultation.IsRelatedConsultationsExist);
            S.Exec(vm.OpenRelatedConsultationsCommand);
            Assert.Contains("كيف أتعامل مع قلق الاختبارات؟", S.Render());
        }

        [Fact] // a title shorter than 10 letters is refused
        public void AShortTitleIsRefused()
        {
            Open();
            AskConsultation("قلق");
            Assert.Empty(Consultations);
        }

        [Fact] // research-13, research-14
        public void MyConsultationsAndSearchingThem()
        {
            Open();
            AskConsultation();
            AskConsultation("كيف أنمي موهبة ابنتي في الرسم؟");
            var view = MyConsultations();
            Assert.Equal(2, view.Consultations.Count);
            S.Exec(view.SearchForConsultationCommand);
            var filter = Top<FilterConsultationsPage>();
            filter.ConsultationNumber = Consultations[1]["ID"].ToString();
            S.Exec(filter.FilterCommand, FilterConsultationsPage.Search);
            Assert.Equal("كيف أنمي موهبة ابنتي في الرسم؟", Assert.Single(view.Consultations).Title);
            Assert.Contains("كيف أنمي موهبة ابنتي في الرسم؟", S.Render());
        }

        [Fact] // research-17
        public void EditAndDeleteAConsultation()
        {
            Open();
            AskConsultation();
            var view = MyConsultations();
            S.Exec(view.UpdateCommand, view.Consultations[0]);
            var vm = Wizard<NewConsultationVm>();
            Assert.Equal(1, vm.CurrentIndex);
            S.Exec(vm.ValidatePersonalDataAndGoNextCommand);
            vm.Consultation.Title = "كيف أساعد ابني على تجاوز القلق؟";
            S.Exec(vm.ValidateConsultationDataAndSendCommand);
            Assert.Equal("كيف أساعد ابني على تجاوز القلق؟", (string)Consultations[0]["Title"]);
            S.Exec(view.DeleteCommand, view.Consultations[0]);
            S.Answer("Yeah");
            Assert.True((bool)Consultations[0]["IsDeleted"]);
            Assert.Empty(view.Consultations);
        }

        /// <summary>The seed advisee's consultation, which the consultant has answered (status 6 and a reply), opened from the list.</summary>
        ConsultationReadView Answered()
        {
            S = AppFixture.SignedIn("advisee@portal.example");
            MyConsultations();
            S.Tap("Details");
            return Top<ConsultationReadView>();
        }

        [Fact] // research-18, research-19
        public void ReadAConsultationAndAskForClarification()
        {
            var page = Answered();
            Assert.Contains("ننصح بجدول يومي منتظم", S.Render());
            S.Tap("2");   // reply
            S.Type("Write here", "هل يناسب الجدول أيام الإجازة؟");
            S.Tap("Send a reply");
            Assert.Same(page, S.Page);
            Assert.Contains("هل يناسب الجدول أيام الإجازة؟", S.Render());
            Assert.Equal(15, (int)B.Store.Find("shawer-consultations", "ID", 1)["Status"]);
        }

        [Fact] // research-20: rated once, then no more
        public void RateAConsultation()
        {
            var page = Answered();
            S.Tap("3");   // review
            foreach (var excellent in new[] { "2", "5", "8", "11" }) S.Tap(excellent);
            S.Type("Write here", "شكرًا");
            S.Tap("Send");
            Assert.Same(page, S.Page);
            Assert.False(page.CanEvaluate);
            Assert.Equal(80, (int)Assert.Single(B.Store.Table("shawer-evaluations"))["User"]["UserId"]);
        }
    }
}
