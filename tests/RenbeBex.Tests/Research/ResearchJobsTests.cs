// The research part's jobs: research support requests and Shawer consultations, each from the
// service's landing menu through the app's pages on the host stand-in and the backend stand-in (tables
// research-requests, shawer-*). What staff do the app cannot make: the seed user advisee@portal.example
// (data/Users.research.json) holds a consultation answered and a research request under study.
using System.Text.RegularExpressions;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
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
    /// <summary>
    /// Each test calls Open, which signs in anew and replaces S. Requests and Consultations keep
    /// only rows of UserId 1, so rows of other users, such as the advisee's seed rows (UserId 80,
    /// see RateAConsultation), never count in them.
    /// </summary>
    public class ResearchJobsTests
    {
        /// <summary>
        /// The service titles as the home page shows them; Open taps them by this text.
        /// </summary>
        const string Research = "دعم البحث العلمي", Shawer = "شاور", Advisee = "advisee@portal.example";
        Screen S;
        PortalBackend B => S.Backend;

        /// <summary>Signs in and taps the service on home: its landing page.</summary>
        void Open(string service, string user = AppFixture.SeedUser) { S = AppFixture.SignedIn(user); S.Tap(service); }
        /// <summary>On the landing page: opens its menu (the "+" image) and taps the item.</summary>
        void Menu(string title) { TapImage("plus_icon.svg"); S.Tap(title); }
        /// <summary>The number the screen gives the element the pattern's group matches.</summary>
        string Number(string pattern) { var m = Regex.Match(S.Render(), pattern); Assert.True(m.Success, pattern); return m.Groups[1].Value; }
        /// <summary>
        /// The source only needs to contain the name after its opening quote. Regex.Match takes the
        /// first hit, so with two images of that name the first on the screen is tapped.
        /// </summary>
        void TapImage(string name) => S.Tap(Number(@"\[(\d+)\] tap: \(image ""[^""]*" + Regex.Escape(name)));
        /// <summary>
        /// The first editor on the rendered screen. A step with more than one editor needs another
        /// pattern.
        /// </summary>
        string Editor => Number(@"\[(\d+)\] editor");
        /// <summary>The wizard's next arrow, which has no text: the element after the back button.</summary>
        void NextArrow() => S.Tap(Number(@"""العودة""\s*\[(\d+)\]"));
        /// <summary>Taps the picker and the item at index in the list it opens.</summary>
        void Choose(string picker, int index) { S.Tap(picker); S.Item(Regex.Matches(S.Render(), @"\[(\d+)\] list \(").Last().Groups[1].Value, index); }
        /// <summary>The phone hands the file to the picker's file dialog.</summary>
        void Upload(string picker, string name)
        {
            // Writing to the temp folder overwrites any earlier file of the same name. The content
            // starts with "%PDF-1.4 " and ends with the name, so each file differs and can be read
            // back when opened.
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, "%PDF-1.4 " + name);
            // The file is handed over before the tap, so the dialog the tap opens takes it (see
            // TheChosenFileIsTheNextPick).
            S.File(path);
            S.Tap(picker);
        }
        /// <summary>
        /// Throws if the top page is not a ServicePage. Gives null if its content is not a View or
        /// its binding context is not a T.
        /// </summary>
        T Wizard<T>() where T : class => (((ServicePage)S.Page).Content as View)?.BindingContext as T;
        T Top<T>() where T : Page => Assert.IsType<T>(S.Page);
        List<JObject> Requests => B.Store.Table("research-requests").Where(q => (int)q["RequestedBy"]["UserId"] == 1).ToList();
        List<JObject> Consultations => B.Store.Table("shawer-consultations").Where(c => (int)c["CreatedBy"]["UserId"] == 1).ToList();

        /// <summary>The wizard's first two steps: the user's data shown, then address, qualification, specialization, employer, CV.</summary>
        void PersonalSteps(bool cv, bool experience = false)
        {
            // The first step only shows the user's data; Next passes it.
            S.Tap("Next");
            S.Type("Title", "الرياض، حي النخيل");   // the address
            Choose("Scientific qualification", 1);
            S.Type("Specialization", "علم النفس التربوي");
            S.Type("Place of Work", "جامعة الملك سعود");
            if (cv) Upload("Curriculum Vitae", "cv.pdf");
            // Only the financial wizard asks for experience. Editor finds the first editor on this
            // step.
            if (experience) S.Type(Editor, "عشر سنوات في التدريس");
            NextArrow();
        }

        /// <summary>An information support request sent through the wizard from the landing page.</summary>
        void SendInformationRequest(int type = 1)
        {
            Menu("Information Support Request");
            PersonalSteps(true);
            // The picker index is zero-based, so type 1 is the first field, at index 0.
            Choose("Research Field", type - 1);
            S.Type("Research Name", "أثر برامج الإثراء على التحصيل");
            Upload("Attach Research Proposal", "plan.pdf");
            S.Type(Editor, "أعداد الطلاب الموهوبين في المرحلة المتوسطة");
            S.Tap("Send Request");
        }

        /// <summary>From a sent request's last step back to the landing page, then My requests.</summary>
        MyRequestsView MyRequests()
        {
            // Return leaves the success step for the landing page, where the "+" menu is.
            S.Tap("Return");
            Menu("My requests");
            return Top<MyRequestsView>();
        }

        [Fact]
        public void TheResearchSupportMenuAndItsAboutPage()
        {
            Open(Research);
            Assert.Equal(new[] { "About The Service", "My requests", "Information Support Request", "Consultation Request", "Request for material support" },
                Top<LandingPage>().Actions.Select(c => c.Title));
            Menu("About The Service");
            Top<AboutResearchSupport>();
        }

        [Fact]
        public void AskForInformationSupport()
        {
            Open(Research);
            SendInformationRequest();
            var vm = Wizard<ResearchSupportInformationRequestVm>();
            var row = Assert.Single(Requests);
            // The number shown on the success step is the stored row's ID.
            Assert.Equal(row["ID"].ToString(), vm.ConsultationNumber);
            // Information requests are stored with RequestType 2, consultation requests with 3.
            Assert.Equal(2, (int)row["RequestType"]["Id"]);
            Assert.Equal("1010101010", (string)row["RequestedBy"]["NationalId"]);
            Assert.StartsWith("/SharepointAPIProxy/Documents/", (string)row["CvUrl"]);
            Assert.Equal(3, vm.CurrentIndex);   // SuccessSendRequest
        }

        [Fact] // a type 2 information request needs its institute, description and methodology
        public void InformationOfType2NeedsTheInstitute()
        {
            Open(Research);
            SendInformationRequest(type: 2);
            // A type 2 request is refused with a dialog before anything reaches the table.
            Assert.Contains(Stand.Dialogs(), d => d.Message.Contains("* You must enter the person who follows the search"));
            Assert.Empty(Requests);
        }

        [Fact]
        public void AskForAResearchConsultation()
        {
            Open(Research);
            Menu("Consultation Request");
            PersonalSteps(false);
            S.Type("Research Name", "تصميم مقياس للإبداع");
            S.Type(Editor, "مراجعة صدق المقياس وثباته");
            S.Tap("Send Request");
            var row = Assert.Single(Requests);
            Assert.Equal(3, (int)row["RequestType"]["Id"]);
            Assert.Equal("مراجعة صدق المقياس وثباته", (string)row["RequestedConsultation"]);
            Assert.Equal(row["ID"].ToString(), Wizard<ResearchSupportConsultationRequestVm>().ConsultationNumber);
        }

        [Fact]
        public void AskForFinancialSupportWithResearchers()
        {
            Open(Research);
            Menu("Request for material support");
            var vm = Wizard<ResearchSupportFinancialRequestVm>();
            PersonalSteps(true, experience: true);
            Choose("Research Field", 0);
            Choose("Research Topic", 1);
            S.Type("Research Name", "برنامج إثرائي في الروبوت");
            // Choosing several researchers makes Next open the researchers page instead of
            // sending.
            S.Tap("Yes");   // several researchers
            Upload("Research Proposal", "plan.pdf");
            Upload("Budget", "budget.xlsx");
            S.Tap("Next");
            Assert.Equal(ResearchSupportFinancialRequestVm.ResearchPage, vm.CurrentIndex);
            S.Tap("Add researcher");
            S.Type("Name", "خالد الدوسري");
            Choose("Gender", 0);
            S.Type("Institute", "جامعة الملك عبدالعزيز");
            Upload("Curriculum Vitae", "khalid.pdf");
            S.Tap("Add");
            // The researcher is held in the view model until the request is sent.
            Assert.Single(vm.FinancialSupportRequestVm.Researcherses);
            S.Tap("Send Request");
            var row = Assert.Single(Requests);
            // The topic picked at index 1 is saved as Subject ID 2.
            Assert.Equal(2, (int)row["Subject"]["ID"]);
            // FullName33 is the field name as the row stores it.
            Assert.Equal("خالد الدوسري", (string)row["ResearchTeam"][0]["FullName33"]);
            Assert.Equal(row["ID"].ToString(), vm.ConsultationNumber);
        }

        [Fact]
        public void MyRequestsAndADetailsPage()
        {
            Open(Research);
            SendInformationRequest();
            var view = MyRequests();
            Assert.Single(view.ResearchSupportBaseRequestList);
            Assert.Contains("أثر برامج الإثراء على التحصيل", S.Render());
            S.Tap("Details");
            var details = Top<RequestDetailsPage>();
            var vm = Assert.IsType<ResearchSupportInformationRequestVm>(details.BindingContext);
            Assert.True(vm.ForView);
            Assert.Equal("أعداد الطلاب الموهوبين في المرحلة المتوسطة", vm.InformationSupportRequestVm.SpecializedInformationRequired);
            Assert.Contains("أثر برامج الإثراء على التحصيل", S.Render());
            S.Tap("3");   // the CV's "View" opens the uploaded file
            // S.Opened gives the bytes of the file the app opened, which are the ones Upload wrote
            // for the CV.
            Assert.Equal("%PDF-1.4 cv.pdf", System.Text.Encoding.ASCII.GetString(S.Opened()));
        }

        [Fact] // a received request opens as an edit; one under study (the advisee's seed request) does not
        public void EditARequest()
        {
            Open(Research);
            SendInformationRequest();
            MyRequests();
            // Tapping a request's title opens it in the wizard.
            S.Tap("أثر برامج الإثراء على التحصيل");
            Assert.True(Wizard<ResearchSupportInformationRequestVm>().IsEdit);
            // Next passes the data step and the arrow passes the personal step unchanged. The
            // saved values stay filled in.
            S.Tap("Next");
            NextArrow();
            S.Type("Research Name", "أثر برامج الإثراء على الدافعية");
            S.Tap("Send Request");
            Assert.Equal("أثر برامج الإثراء على الدافعية", (string)Assert.Single(Requests)["ResearchTitle"]);

            Open(Research, Advisee);
            Menu("My requests");
            var view = Top<MyRequestsView>();
            // This seed request is under study, so tapping it leaves the list on top.
            S.Tap("أثر الألعاب التعليمية على التفكير الناقد");
            Assert.Same(view, S.Page);
        }

        [Fact]
        public void CancelAndDeleteRequests()
        {
            Open(Research);
            SendInformationRequest();
            // Back on the landing page, so a second request can be sent.
            S.Tap("Return");
            SendInformationRequest();
            var view = MyRequests();
            // The first Cancel on the list belongs to the first request, which is Requests[0]. A
            // cancelled request gets status 4, both in the table and in the list.
            S.Tap("Cancel");
            S.Answer("Yeah");
            Assert.Equal(4, (int)Requests[0]["Status"]["Id"]);
            Assert.Equal(4, view.ResearchSupportBaseRequestList[0].Status.Id);
            S.Tap("Delete");   // the second's: the cancelled one shows no delete
            S.Answer("Yeah");
            Assert.Single(Requests);
            Assert.Single(view.ResearchSupportBaseRequestList);
        }

        [Fact]
        public void UploadTheSignedUndertaking()
        {
            Open(Research);
            SendInformationRequest();
            var view = MyRequests();
            S.Tap("Undertaking");
            var popup = Top<UploadAgreementPopup>();
            // The popup offers a template to download and sign before uploading.
            Assert.EndsWith("undertaking-template.pdf", popup.DownloadedAgreementFileUrl);
            Upload("Certificate file", "signed.pdf");
            S.Tap("Send");
            S.Answer("Done");
            Assert.Matches("^/SharepointAPIProxy/Documents/.*signed", (string)Requests[0]["UserAgreementFileUrl"]);
            // Sending closes the popup, and the list is on top again.
            Assert.Same(view, S.Page);
        }

        // ---- Shawer ----

        MyConsultationsView MyConsultations() => Assert.IsType<MyConsultationsView>(((ServicePage)S.Page).Content);

        /// <summary>A consultation asked through the wizard from the landing page; <paramref name="atDetails"/> runs
        /// on its details step once the subcategory is chosen.</summary>
        void AskConsultation(string title = "كيف أتعامل مع قلق ابني؟", Action atDetails = null)
        {
            Menu("Request a consultation");
            // The terms box is the only unticked check on the first step, and Next does not go on
            // until it is ticked.
            S.Tick(Number(@"\[(\d+)\] check \[ \]"));   // the terms
            S.Tap("Next");
            Choose("The consultation is about", 1);
            Choose("Consultation category", 0);
            Choose("Nationality", 0);
            Choose("Age", 2);
            NextArrow();
            Choose("Classification of consultation", 0);
            atDetails?.Invoke();
            S.Type("Consultation Title", title);
            // Sixty letters fill the description, so in AShortTitleIsRefused only the title's
            // length can cause the refusal.
            S.Type(Editor, new string('ق', 60));
            S.Tap("Send");
        }

        [Fact]
        public void AskForANewConsultationSeeingSimilarOnes()
        {
            Open(Shawer);
            Assert.Equal(new[] { "My advice", "Request a consultation" }, Top<LandingPage>().Actions.Select(c => c.Title));
            AskConsultation(atDetails: () =>
            {
                S.Tap("Similar consultations");
                Assert.Contains("كيف أتعامل مع قلق الاختبارات؟", S.Render());
                // Back returns to the details step with its choices kept, so the title is typed
                // there next.
                S.Back();
            });
            var row = Assert.Single(Consultations);
            Assert.Equal((int)row["ID"], Wizard<NewConsultationVm>().ConsultationNumber);
            // Classification index 0 is saved as SubCategory 11.
            Assert.Equal(11, (int)row["SubCategory"]["Id"]);
        }

        [Fact] // a title shorter than 10 letters is refused
        public void AShortTitleIsRefused()
        {
            Open(Shawer);
            // Three letters, under the ten a title needs.
            AskConsultation("قلق");
            Assert.Empty(Consultations);
        }

        [Fact]
        public void MyConsultationsAndSearchingThem()
        {
            Open(Shawer);
            AskConsultation();
            S.Tap("Return");
            AskConsultation("كيف أنمي موهبة ابنتي في الرسم؟");
            S.Tap("Return");
            Menu("My advice");
            var view = MyConsultations();
            Assert.Equal(2, view.Consultations.Count);
            TapImage("search_blue_icon.svg");
            Top<FilterConsultationsPage>();
            // Consultations[1] is the second one asked, in table order.
            S.Type("Request Number", Consultations[1]["ID"].ToString());
            S.Tap("Search");
            // The search filters the same view's list rather than opening a new one.
            Assert.Equal("كيف أنمي موهبة ابنتي في الرسم؟", Assert.Single(view.Consultations).Title);
            Assert.Contains("كيف أنمي موهبة ابنتي في الرسم؟", S.Render());
        }

        [Fact]
        public void EditAndDeleteAConsultation()
        {
            Open(Shawer);
            AskConsultation();
            S.Tap("Return");
            Menu("My advice");
            S.Tap("Modification");
            // Modification opens the wizard at index 1, past the terms step.
            Assert.Equal(1, Wizard<NewConsultationVm>().CurrentIndex);
            Assert.Contains("\"ابن / ابنة\"", S.Render());   // the saved "about" and category show
            Assert.Contains("\"نفسية\"", S.Render());
            NextArrow();
            Assert.Contains("\"القلق\"", S.Render());   // and the classification
            S.Type("Consultation Title", "كيف أساعد ابني على تجاوز القلق؟");
            S.Tap("Send");
            Assert.Equal("كيف أساعد ابني على تجاوز القلق؟", (string)Consultations[0]["Title"]);
            S.Tap("Return");
            var view = MyConsultations();
            S.Tap("Delete");
            S.Answer("Yeah");
            // Deleting only marks the row, which stays in the table; the list drops it.
            Assert.True((bool)Consultations[0]["IsDeleted"]);
            Assert.Empty(view.Consultations);
        }

        /// <summary>The seed advisee's consultation, which the consultant has answered (status 6 and a reply), opened from the list.</summary>
        ConsultationReadView Answered()
        {
            Open(Shawer, Advisee);
            Menu("My advice");
            S.Tap("Details");
            return Top<ConsultationReadView>();
        }

        [Fact]
        public void ReadAConsultationAndAskForClarification()
        {
            var page = Answered();
            Assert.Contains("ننصح بجدول يومي منتظم", S.Render());
            TapImage("reply.svg");
            S.Type("Write here", "هل يناسب الجدول أيام الإجازة؟");
            S.Tap("Send a reply");
            Assert.Same(page, S.Page);
            Assert.Contains("هل يناسب الجدول أيام الإجازة؟", S.Render());
            // The seed consultation, ID 1, goes from status 6 to 15 once the advisee replies.
            Assert.Equal(15, (int)B.Store.Find("shawer-consultations", "ID", 1)["Status"]);
        }

        [Fact] // rated once, then no more
        public void RateAConsultation()
        {
            var page = Answered();
            TapImage("review.svg");
            // Taps every "Excellent", one for each question on the rating form.
            foreach (Match excellent in Regex.Matches(S.Render(), @"\[(\d+)\] tap: ""Excellent""")) S.Tap(excellent.Groups[1].Value);
            S.Type("Write here", "شكرًا");
            S.Tap("Send");
            Assert.Same(page, S.Page);
            Assert.False(page.CanEvaluate);
            // The evaluation is stored under the advisee's user id, 80.
            Assert.Equal(80, (int)Assert.Single(B.Store.Table("shawer-evaluations"))["User"]["UserId"]);
        }
    }
}
