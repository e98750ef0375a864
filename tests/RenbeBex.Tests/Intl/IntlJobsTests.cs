// The intl part's jobs through its landing pages, pages and view models on the host's
// platform (Screen) and the backend stand-in. User 1 is data/Users.json's student; the staff's decisions
// (an accepted application with its bill, a returned exemption, an exempted bill) are held by the seed users
// of data/Users.intl.json (60-62).
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Views.InternationalPrograms;
using RenbeBex.Views.InternationalPrograms.Followups.Comments;
using RenbeBex.Views.InternationalPrograms.Followups.NewDesign;
using RenbeBex.Views.InternationalPrograms.MyRequests;
using RenbeBex.Views.InternationalPrograms.Payment;
using RenbeBex.Views.InternationalPrograms.RegistrationViews;
using RenbeBex.Views.InternationalPrograms.WishesViews;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using RenbeBex.Views.Sofraa;
using RenbeBex.Views.Sofraa.Registration;
using Xamarin.Forms;
using Xunit;
using IntlContracts = RenbeBex.Services.InternationalProgramsService.Contracts;

namespace RenbeBex.Tests.Intl
{
    public class IntlJobsTests
    {
        const int U = 1;
        Screen S;
        PortalBackend B => S.Backend;

        void Open()
        {
            S = AppFixture.SignedIn();
            Assert.Equal(U, SharedStatuses.Ibda.IbdaUser.ID);
            SharedStatuses.NavigationService ??= S.App.MainPage.Navigation;
            while (Stand.Popups().Any()) { Stand.PopPopup(); S.Settle(); }
        }

        void Run(Func<Task> action) { Dispatcher.Run(() => { _ = action(); }, false); S.Settle(); }
        T Get<T>(Func<Task<T>> action) { Task<T> t = null; Dispatcher.Run(() => t = action(), false); S.Settle(); return t.Result; }
        void Tap(ServiceLandingPageBase landing, string title) => S.Exec(Get(landing.LoadCommandsFunction).First(c => c.Title == title).Command);
        void Push(Page page) => Run(() => SharedStatuses.NavigationService.PushAsync(page));
        JObject Row(string table, string key, object value) => B.Store.Find(table, key, value);
        /// <summary>A wizard step's Next, waited for until the wizard has moved on.</summary>
        void Next(RenbeBex.ViewModels.NavigableVm vm, ICommand c)
        {
            var at = vm.CurrentIndex;
            S.Exec(c);
            Wait(() => vm.CurrentIndex > at);
            Assert.True(vm.CurrentIndex > at, at + Dialog());
        }
        /// <summary>The page on top once it is a T (loading popups and delays settled).</summary>
        T On<T>() where T : Page
        {
            Wait(() => S.Page is T);
            Assert.True(S.Page is T, S.Render() + Dialog() + string.Join("\n", B.Calls.TakeLast(6)));
            return (T)S.Page;
        }
        string Dialog() => string.Join("|", Stand.Dialogs().Select(d => d.ToString()));
        /// <summary>Lets the screen settle until the condition holds (4 s at most).</summary>
        void Wait(Func<bool> done) { for (var i = 0; i < 40 && !done(); i++) { System.Threading.Thread.Sleep(100); S.Settle(); } }
        /// <summary>The number shown now for the first element whose line matches the pattern, after the text <paramref name="after"/>.</summary>
        string N(string pattern, string after = "")
        {
            var shown = S.Render();
            var m = System.Text.RegularExpressions.Regex.Match(shown.Substring(Math.Max(0, shown.IndexOf(after))), @"\[(\d+)\] " + pattern);
            Assert.True(m.Success, pattern + " after " + after + "\n" + shown);
            return m.Groups[1].Value;
        }
        /// <summary>Taps the answer shown first after the question's text.</summary>
        void Reply(string question, string answer) => S.Tap(N($"tap: \"{answer}\"", question));
        /// <summary>Waits until the text is shown (the page loaded and settled).</summary>
        void Shows(string text)
        {
            Wait(() => S.Render().Contains(text));
            Assert.True(S.Render().Contains(text), text + "\n" + S.Render() + Dialog());
        }
        /// <summary>The landing's menu, opened by its button (the plus icon), once its entries are shown.</summary>
        void Menu(string entry)
        {
            Shows("plus_icon");
            S.Tap(N(@"tap: \(image \S*plus_icon"));
            Shows(entry);
        }
        /// <summary>The Sofraa wizard's Next, waited for until the wizard shows the step.</summary>
        void Next(RegistrationViewModel vm, int step)
        {
            S.Tap("Next");
            Wait(() => vm.CurrentIndex == step);
            Assert.True(vm.CurrentIndex == step, step + Dialog() + S.Render());
        }

        /// <summary>Home, the service's landing (service 10), one entry of its menu.</summary>
        void FromHome(string entry)
        {
            Shows("البرامج الدولية");
            S.Tap("البرامج الدولية");
            Menu(entry);
            S.Tap(entry);
        }

        /// <summary>The Sofraa wizard as the app opens it: home, the service's landing menu, the student's data confirmed.</summary>
        RegistrationViewModel SofraaWizard()
        {
            FromHome("Registration".Translate());
            On<RenbeBex.Views.StudentDataConfirmation>();
            S.Tick(N(@"check \[ \]"));
            S.Tap("Confirm");
            return (RegistrationViewModel)((View)On<ServicePage>().Content).BindingContext;
        }

        /// <summary>Steps 1-4 of the Sofraa wizard filled through its pages (a martyr's son asking for the exemption), the last step's answers given.</summary>
        RegistrationViewModel FillSofraa(string tenYears = "باحث في الطب")
        {
            var vm = SofraaWizard();
            Shows("الضمان الاجتماعي");
            Reply("الضمان الاجتماعي", "No"); Reply("الجمعيات الخيرية", "No"); Reply("ابناء الشهداء", "Yes");   // no, no, a martyr's son
            PickFile("الملفات الثبوتية");
            Reply("بصك شرعي", "No"); Reply("الإعفاء الجزئي", "Yes");   // no deed; a partial exemption asked for
            Next(vm, 1);
            S.Type(N("entry", "English Name in your Passport"), "Mohammed Alqahtani");
            Reply("health problems", "No"); Reply("companion", "Yes"); S.Tap("المدرسة");   // no health problems, a companion, how they heard
            Next(vm, 2);
            Assert.Equal(3, vm.DesiresList.Count);
            Next(vm, 3);
            Reply("في المستقبل", "Select"); S.Item(N("list", "-- popup"), 1);   // the future domain
            foreach (var q in new[] { "مسابقات دولية", "برامج للموهوبين", "شهادات", "اهتمام في البحث العلمي", "بحث علمي من قبل" }) Reply(q, "No");
            Next(vm, 4);
            Reply("أي بلاد تفضل", "Select"); S.Item(N("list", "-- popup"), 0);   // the country
            foreach (var q in new[] { "خارج المملكة", "IELTS", "SAT ", "TOEFL" }) Reply(q, "No");
            if (tenYears != null) S.Type(N("editor", "بعد 10 سنوات"), tenYears);
            return vm;
        }

        [Fact] // apply to Sofraa and send
        public void ApplyToSofraaAndSend()
        {
            Open();
            Assert.Contains(Get(new SofaraaServiceLandingPage().LoadCommandsFunction), c => c.Title == "Registration".Translate());
            FillSofraa();
            S.Tick(N(@"check \[ \]"));   // the pledge
            S.Tap("Send"); S.Answer("نعم");
            var reg = Row("intl-SofraaRegistrations", "UserID", U);
            Assert.Equal(2, (int)reg["RegistrationStatusID"]);
            Assert.Equal("ESC01", (string)Row("intl-SofraaExemptions", "RegistrationID", reg["RegistrationId"])["ExemptionStatusCode"]);
            Assert.Equal("Mohammed Alqahtani", (string)Row("intl-SofraaPersonal", "DesireId", reg["DesireId"])["PassportEnglishName"]);
            Assert.IsType<ThankYouPage>(S.Page);
            var titles = Get(new SofaraaServiceLandingPage().LoadCommandsFunction).Select(c => c.Title).ToList();
            Assert.Contains("Registration data".Translate(), titles);
            Assert.Contains("My requests".Translate(), titles);
        }

        [Fact] // the header's save keeps a draft that can still be changed
        public void SofraaDraftStaysEditable()
        {
            Open();
            FillSofraa();
            S.Tap("حفظ");
            Assert.Equal(1, (int)Row("intl-SofraaRegistrations", "UserID", U)["RegistrationStatusID"]);
            Assert.Contains(Get(new SofaraaServiceLandingPage().LoadCommandsFunction), c => c.Title == "Modify the registry".Translate());
        }

        [Fact] // a draft saved from the second step, before the last step's answers exist
        public void SofraaDraftFromAnEarlierStep()
        {
            Open();
            var vm = SofraaWizard();
            foreach (var q in new[] { "الضمان الاجتماعي", "الجمعيات الخيرية", "ابناء الشهداء", "بصك شرعي" }) Reply(q, "No");
            Next(vm, 1);
            S.Tap("حفظ");
            Wait(() => S.Page is ThankYouPage);
            Assert.IsType<ThankYouPage>(S.Page);
            Assert.Equal(1, (int)Row("intl-SofraaRegistrations", "UserID", U)["RegistrationStatusID"]);
        }

        [Fact] // a partial exemption declined stays declined when a later exemption answer is given
        public void SofraaDeclinedPartialExemptionIsKept()
        {
            Open();
            var vm = SofraaWizard();
            Shows("الضمان الاجتماعي");
            Reply("ابناء الشهداء", "Yes"); PickFile("الملفات الثبوتية");
            Reply("الإعفاء الجزئي", "No"); Reply("بصك شرعي", "Yes");
            Next(vm, 1);
            Assert.Null((string)Row("intl-SofraaExemptions", "RegistrationID", Row("intl-SofraaRegistrations", "UserID", U)["RegistrationId"])["ExemptionStatusCode"]);
        }

        [Fact] // sending needs the pledge ticked (Send stays disabled until then)
        public void SofraaSendNeedsTheTerms()
        {
            Open();
            FillSofraa();
            Assert.Contains("disabled", Assert.Throws<InvalidOperationException>(() => S.Tap("Send")).Message);
            Assert.Equal(1, (int)Row("intl-SofraaRegistrations", "UserID", U)["RegistrationStatusID"]);
        }

        [Fact] // register for the programs, rank them and answer the questionnaire
        public void RegisterRankAndAnswer()
        {
            Open();
            // The older landing (no opener: service 10 opens the Sofraa landing) offers a new student "تعديل التسجيل".
            Tap(new InternationalProgramsServiceLandingPage(), "تعديل التسجيل");
            var vm = (InternationalProgramsRegistrationVm)((View)((ContentPage)S.Page).Content).BindingContext;
            var r = vm.Registration;
            r.PassportEnglishName = "Mohammed Alqahtani";
            Next(vm, vm.PersonalDataGoNextCommand);
            r.Area = Get(r.LoadAreasFunction).ResultObject[0]; r.City = Get(r.LoadCitiesFunction).ResultObject[0];
            r.Address = "الملقا"; r.HomeTel = "0112345678";
            Next(vm, vm.LivingDataGoNextCommand);
            r.SchoolType = Get(vm.LoadSchoolTypes).ResultObject[0]; r.SchoolPhone = "0114567890"; vm.EducationalLevel = vm.EducationalLevels.First();
            Next(vm, vm.EducationalDataGoNextCommand);
            r.GurdianName = "عبدالله"; r.GurdianRelationshipType = Get(r.LoadKinshipTypesFunction).ResultObject[0]; r.GurdianCareer = "مهندس";
            r.GurdianEducationalLevel = new RenbeBex.Services.CommonContracts.LookupValue { Id = 3 }; r.GurdianMobile = "0555555555"; r.GurdianEmail = "father@portal.example";
            Next(vm, vm.GuardianDataGoNextCommand);
            S.Exec(vm.AcceptTermsAndConditionsGoNextCommand);
            Assert.True(Dialog().Contains("تم الحفظ بنجاح"), S.Render() + Dialog() + string.Join("\n", B.Calls.TakeLast(8)));
            S.Answer("OK".Translate());
            var saved = B.Store.Table("intl-Registrations").Single();
            Assert.Equal("Mohammed Alqahtani", (string)saved["PassportEnglishName"]);

            // the ranking opens at the end of the registration
            var wishes = (WishesViewModel)((View)((ContentPage)S.Page).Content).BindingContext;
            S.Settle();
            Assert.Equal(3, wishes.Wishes.Count);
            foreach (var p in wishes.Wishes.ToList()) wishes.MoveToOrderedCommand.Execute(p);
            S.Exec(wishes.MoveUpCommand, wishes.OrderedWishes[2]);
            S.Exec(wishes.WishesMoveNextCommand);
            Assert.Equal(new[] { 1, 3, 2 }, B.Store.Table("intl-Desires").OrderBy(d => (int)d["Order"]).Select(d => (int)d["ProgramID"]));
            var s = wishes.Survey;
            s.PassportEnglishName = "Mohammed Alqahtani"; s.GuardianName = "عبدالله"; s.GuardianKindershipType = r.GurdianRelationshipType; s.GuardianCareer = "مهندس";
            s.GuardianMobile = "0555555555"; s.GuardianEmail = "father@portal.example"; s.RankInFamily = "2";
            s.SchoolmasterName = "خالد"; s.SchoolmasterMobile = "0566666666"; s.SchoolmasterEmail = "head@school.example";
            s.Countries.First().IsSelected = true; s.BestThreeCourseMaterials = "الرياضيات"; s.DescribeYourself = "طموح"; s.ThreeAttributesDescribedByYourFriends = "مجتهد"; s.YourselfAfterTenYears = "طبيب";
            foreach (var c in new[] { wishes.SurveyPersonalDataStepMoveNext, wishes.SurveyGuardianDataStepMoveNext, wishes.SurveySchoolDataStepMoveNext, wishes.SurveyStepOneMoveNext }) S.Exec(c);
            S.Exec(wishes.SurveyStepTwoGoNextCommand);
            Assert.Equal("طموح", (string)B.Store.Table("intl-Surveys").Single()["DescribeYourself"]);
            while (Stand.Popups().Any(p => !(p is RenbeBex.UserControls.LoadingPopup))) { Stand.PopPopup(); S.Settle(); }   // the service survey
            On<ThankYouPage>();
        }

        [Fact] // a required text left empty shows its check's message, and nothing is sent
        public void SofraaSendNeedsTheTexts()
        {
            Open();
            FillSofraa(tenYears: null);
            S.Tick(N(@"check \[ \]"));
            S.Tap("Send");
            Assert.Contains("اين ترى نفسك بعد عشر سنوات مطلوب", Dialog());
            Assert.Equal(1, (int)Row("intl-SofraaRegistrations", "UserID", U)["RegistrationStatusID"]);
        }

        [Fact] // every program must be ranked before going on
        public void WishesNeedEveryProgramRanked()
        {
            Open();
            B.Store.Insert("intl-Registrations", new JObject { ["UserId"] = new JObject { ["UserId"] = U } });
            var vm = new WishesViewModel(Get(() => new RenbeBex.Services.InternationalProgramsService.Client.RegisterationClient().GetRegisterationAsync(U)).ResultObject);
            Run(vm.LoadInitials);
            vm.MoveToOrderedCommand.Execute(vm.Wishes[0]);
            S.Exec(vm.WishesMoveNextCommand);
            Assert.Contains("All available programs must be arranged.".Translate(), Dialog());
            Assert.Empty(B.Store.Table("intl-Desires"));
        }

        /// <summary>A seed user of data/Users.intl.json signed in, the service's landing opened from home and its menu shown.</summary>
        void Landing(string user, PortalBackend backend = null)
        {
            S = AppFixture.SignedIn(user, backend: backend);
            Shows("البرامج الدولية");
            S.Tap("البرامج الدولية");
            Menu("My requests");
        }

        const string Accepted = "intl-accepted@portal.example", Returned = "intl-returned@portal.example", Exempted = "intl-exempted@portal.example";

        /// <summary>The accepted student's bill (seed: program linked, bill 60 unpaid) from the landing's menu.</summary>
        PaymentDetailsPage Fees(PortalBackend backend = null)
        {
            Landing(Accepted, backend);
            S.Tap("استعراض القيمة المالية و تعليمات الدفع");
            return On<PaymentDetailsPage>();
        }

        void PickFile(string target)
        {
            var file = System.IO.Path.GetTempFileName() + ".pdf";
            System.IO.File.WriteAllText(file, "%PDF-1.4");
            S.File(file);
            S.Tap(target);
        }

        [Fact] // my requests; the exemption the committee returned (seed, ESC04) is sent again
        public void SeeMyRequestsAndResendTheExemption()
        {
            Landing(Returned);
            S.Tap("My requests");
            On<RequestsIndex>();
            Assert.Contains("أرفق صك الإعالة", S.Render());
            S.Tap("3");   // the exemption request's details
            On<ExemptionRequestEditorPage>();
            S.Tap("Send");
            Assert.IsType<ThankYouPage>(On<ThankYouPage>());
            Assert.Equal("ESC01", (string)Row("intl-SofraaExemptions", "RegistrationID", 61)["ExemptionStatusCode"]);
        }

        [Fact] // the fees and paying them; the bill stays unpaid until the gateway says so
        public void SeeTheFeesAndPay()
        {
            Fees();
            Assert.Contains("غير مدفوعة", S.Render());
            S.Tap("الدفع");
            On<RenbeBex.Views.WebViews.Payment.HybridWebViewPage>();
            Assert.Single(B.Store.Table("intl-PaymentSessions"), x => (int)x["PaymentId"] == 60);
            Assert.Equal("SPS01", (string)Row("intl-Invoices", "PaymentId", 60)["PayStatus"]);
        }

        [Fact] // ask for an exemption from the bill, cancel the bill, then ask for it to be reissued
        public void CancelReissueAndAskForExemption()
        {
            Fees();
            S.Tap("Request for exemption from payment");
            S.Tap("Yes");
            foreach (var n in new[] { "6", "7", "8" }) PickFile(n);   // the proof, the student's and the guardian's identities
            S.Tap("Send the request");
            S.Answer("OK");
            Assert.Equal("ESC01", (string)Row("intl-FeeExemptions", "PaymentID", 60)["ExemptionStatusCode"]);
            S.Tap("Cancel");
            S.Answer("Yeah");
            S.Answer("OK");
            Assert.Contains("ملغاة", S.Render());
            S.Tap("Reissue the invoice");
            S.Answer("");   // no reason: the check's alert opens over the reason prompt and is answered first
            Assert.Contains("must be written", Stand.Dialogs().Last().Message);
            S.Answer("OK");
            S.Answer("تأخرت عن السداد");
            S.Answer("OK");
            Assert.Equal("تأخرت عن السداد", (string)Row("intl-Reissues", "PaymentID", 60)["Reason"]);
            Assert.Equal(1, (int)Row("intl-Reissues", "PaymentID", 60)["BillsReissueRequestStatusID"]);
            S.Tap("All requests");   // the bill's requests, the reissue among them
            On<RenbeBex.Views.InternationalPrograms.Payment.PaymentRequests.PaymentRequestsView>();
            Assert.Contains("بانتظار المنسق", S.Render());
        }

        [Fact] // a paid bill (the test marks the seed bill paid) is listed among the requests; the page offers no refund
        public void APaidBillAndItsRequests()
        {
            var backend = new PortalBackend();
            backend.Store.Find("intl-Invoices", "PaymentId", 60)["PayStatus"] = "SPS02";
            Fees(backend);
            Assert.Contains("مدفوعة", S.Render());
            Assert.DoesNotContain("Retrieve", S.Render());   // the first commit turns refunding off on this page
            S.Tap("All requests");
            On<RenbeBex.Views.InternationalPrograms.Payment.PaymentRequests.PaymentRequestsView>();
            Assert.Contains("900100060", S.Render());
            Assert.Contains("مدفوعة", S.Render());
        }

        [Fact] // the exempted student (seed bill SPS03) uploads a follow-up file and comments with the coordinators
        public void UploadFollowUpFilesAndComment()
        {
            Landing(Exempted);
            S.Tap("Upload Files");
            On<_NewFollowupsPage>();
            S.Tap(N("tap:\\s+\"Last updated[^\"]*\"\\s+\"موافقة ولي الأمر\""));   // the guardian's consent, a form to download and fill (FFT02)
            On<_NewEditFollowupItemPage>();
            var before = Xamarin.Essentials.DeviceRequests.All.Count;
            S.Tap("Download template");
            Assert.EndsWith(".pdf", Xamarin.Essentials.DeviceRequests.All.Skip(before).Single());
            PickFile("Upload your file");   // a file of the template's type
            Wait(() => Dialog().Contains("File uploaded successfully."));
            S.Answer("OK");
            Assert.NotNull((string)Row("intl-GeneralUploads", "UserID", 62)["FilePath"]);
            On<_NewFollowupsPage>(); S.Tap(N("tap:\\s+\"Last updated[^\"]*\"\\s+\"موافقة ولي الأمر\""));
            On<_NewEditFollowupItemPage>(); S.Tap("View your file");
            Assert.Equal("%PDF-1.4", System.Text.Encoding.ASCII.GetString(S.Opened()));   // the uploaded file
            S.Back();

            S.Tap("8");   // the comments
            On<FollowUpCommentsPage>();
            S.Type("Write here", "متى موعد السفر؟");
            S.Tap("3");   // send
            var first = Row("intl-Comments", "UserID", 62);
            Assert.Equal("متى موعد السفر؟[General Comment]", (string)first["Comment"]);
            S.Tap("Reply");
            S.Type("Write here", "وشكراً");
            S.Tap("5");   // send
            Assert.Equal((int)first["ID"], (int)B.Store.Table("intl-Comments").Last()["ParentID"]);
        }

        [Fact] // an unpaid bill keeps the follow-ups closed
        public void FollowUpsWaitForThePayment()
        {
            Landing(Accepted);
            Assert.Contains("استعراض القيمة المالية و تعليمات الدفع", S.Render());
            Assert.DoesNotContain("Upload Files", S.Render());
        }
    }
}
