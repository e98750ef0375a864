// The intl part's jobs (issue 9) through its landing pages, pages and view models on the host's
// platform (Screen) and the backend stand-in. User 1 is data/Users.json's student. A student's
// acceptance (a program link and its bill) is the staff's decision: Accept() stores it as they would.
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
            for (var i = 0; i < 40 && vm.CurrentIndex == at; i++) { System.Threading.Thread.Sleep(100); S.Settle(); }
            Assert.True(vm.CurrentIndex > at, at + Dialog());
        }
        /// <summary>The page on top once it is a T (loading popups and delays settled).</summary>
        T On<T>() where T : Page
        {
            for (var i = 0; i < 40 && !(S.Page is T); i++) { System.Threading.Thread.Sleep(100); S.Settle(); }
            Assert.True(S.Page is T, S.Render() + Dialog() + string.Join("\n", B.Calls.TakeLast(6)));
            return (T)S.Page;
        }
        string Dialog() => string.Join("|", Stand.Dialogs().Select(d => d.ToString()));

        /// <summary>The staff accept the student into a program and issue its bill (unpaid).</summary>
        void Accept(string payStatus = "SPS01")
        {
            B.Store.Insert("intl-LinkPrograms", new JObject { ["UserId"] = U, ["ID"] = 1, ["ProgramID"] = 1, ["LinkProgramStudentID"] = 31, ["ProgramName"] = "برنامج البحث العلمي", ["CurrentFollowUpStatusID"] = 1, ["FollowUpTerminated"] = false });
            B.Store.Insert("intl-Invoices", new JObject { ["UserId"] = U, ["PaymentId"] = 501, ["ParticipationCost"] = "5000", ["PayStatus"] = payStatus, ["BillingAccount"] = "900100501",
                ["Created"] = DateTime.Today, ["PaymentDays"] = 10, ["ProgramName"] = "برنامج البحث العلمي", ["HasInvoice"] = false });
        }

        /// <summary>Home, the service's landing (service 10), one entry of its menu.</summary>
        void FromHome(string entry)
        {
            for (var i = 0; i < 40 && !S.Render().Contains("البرامج الدولية"); i++) { System.Threading.Thread.Sleep(100); S.Settle(); }
            S.Tap("البرامج الدولية");
            S.Exec(On<LandingPage>().Actions.First(a => a.Title == entry).Command);
        }

        /// <summary>The Sofraa wizard as the app opens it: home, the service's landing menu, the student's data confirmed.</summary>
        RegistrationViewModel SofraaWizard()
        {
            FromHome("Registration".Translate());
            ((RenbeBex.Views.Tamyouz.Registration.StudentDataConfirmationVM)On<RenbeBex.Views.StudentDataConfirmation>().BindingContext).IsAgreementChecked = true;
            S.Tap("Confirm");
            return (RegistrationViewModel)((View)On<ServicePage>().Content).BindingContext;
        }

        /// <summary>Steps 1-4 of the Sofraa wizard filled and passed.</summary>
        RegistrationViewModel FillSofraa()
        {
            var vm = SofraaWizard();
            vm.ExemptModel.IsSonsOfMartyrs = true; vm.NeedExamption = true;
            S.Exec(vm.MoveToNext);
            Assert.Equal(1, vm.CurrentIndex);
            vm.PersonalInfoModel.PassportEnglishName = "Mohammed Alqahtani"; vm.PersonalInfoModel.CanProvideCompanion = true;
            vm.HowKnowAnswers.FirstOrDefault()?.IsSelected = true;
            S.Exec(vm.MoveToNext);
            Assert.Equal(3, vm.DesiresList.Count);
            S.Exec(vm.MoveToNext);
            vm.SelectedFutureDomain = vm.FutrueDomainsList[1];
            S.Exec(vm.MoveToNext);
            Assert.Equal(4, vm.CurrentIndex);
            vm.SelectedCountry = vm.EducationalCountriesList[0]; vm.PersonalInfoModel.YourselfAfterTenYears = "باحث في الطب";
            return vm;
        }

        [Fact] // intl-1: apply to Sofraa and send
        public void ApplyToSofraaAndSend()
        {
            Open();
            Assert.Contains(Get(new SofaraaServiceLandingPage().LoadCommandsFunction), c => c.Title == "Registration".Translate());
            var vm = FillSofraa();
            vm.TermsApproved = true;
            S.Exec(vm.SendData); S.Answer("نعم");
            var reg = Row("intl-SofraaRegistrations", "UserID", U);
            Assert.Equal(2, (int)reg["RegistrationStatusID"]);
            Assert.Equal("ESC01", (string)Row("intl-SofraaExemptions", "RegistrationID", reg["RegistrationId"])["ExemptionStatusCode"]);
            Assert.Equal("Mohammed Alqahtani", (string)Row("intl-SofraaPersonal", "DesireId", reg["DesireId"])["PassportEnglishName"]);
            Assert.IsType<ThankYouPage>(S.Page);
            var titles = Get(new SofaraaServiceLandingPage().LoadCommandsFunction).Select(c => c.Title).ToList();
            Assert.Contains("Registration data".Translate(), titles);
            Assert.Contains("My requests".Translate(), titles);
        }

        [Fact] // intl-1: the header's save keeps a draft that can still be changed
        public void SofraaDraftStaysEditable()
        {
            Open();
            var vm = FillSofraa();
            S.Exec(vm.TempSaveCommand);
            Assert.Equal(1, (int)Row("intl-SofraaRegistrations", "UserID", U)["RegistrationStatusID"]);
            Assert.Contains(Get(new SofaraaServiceLandingPage().LoadCommandsFunction), c => c.Title == "Modify the registry".Translate());
        }

        [Fact] // intl-1: sending needs the terms accepted
        public void SofraaSendNeedsTheTerms()
        {
            Open();
            var vm = FillSofraa();
            S.Exec(vm.SendData);
            Assert.Contains("يجب الموافقة على الشروط", Dialog());
            Assert.Equal(1, (int)Row("intl-SofraaRegistrations", "UserID", U)["RegistrationStatusID"]);
        }

        [Fact] // intl-2 then intl-3: register for the programs, rank them and answer the questionnaire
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

            // intl-3 opens at the end of the registration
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

        [Fact] // intl-3: every program must be ranked before going on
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

        /// <summary>A sent Sofraa registration (the app's own calls), with the exemption the student asked for.</summary>
        JObject Sent()
        {
            var vm = FillSofraa();
            vm.TermsApproved = true;
            S.Exec(vm.SendData); S.Answer("نعم");
            return Row("intl-SofraaRegistrations", "UserID", U);
        }

        [Fact] // intl-4 then intl-5: my requests; an exemption returned for changes is sent again
        public void SeeMyRequestsAndResendTheExemption()
        {
            Open();
            var reg = Sent();
            Tap(new SofaraaServiceLandingPage(), "My requests".Translate());
            var requests = (RequestsViewModel)S.Page.BindingContext;
            Assert.Equal((int)reg["RegistrationId"], requests.CurrentRegisteration.Id);
            Assert.True(requests.HasExemptionRequest);
            Assert.False(requests.ExemptionRequest.IsEditable);

            var ex = Row("intl-SofraaExemptions", "RegistrationID", reg["RegistrationId"]);
            ex["ExemptionStatusCode"] = "ESC04"; ex["Note"] = "أرفق صك الإعالة";   // the committee returns it
            Run(requests.InitializeDataAsync);
            Assert.True(requests.ExemptionRequest.IsEditable);
            Assert.Equal("أرفق صك الإعالة", requests.ExemptionRequest.Note);
            S.Exec(requests.OenExemptionEditorCommand);
            var editor = On<ExemptionRequestEditorPage>();
            S.Exec(editor.SubmitCommand);
            Assert.Equal("ESC01", (string)Row("intl-SofraaExemptions", "RegistrationID", reg["RegistrationId"])["ExemptionStatusCode"]);
            Assert.IsType<ThankYouPage>(S.Page);
        }

        [Fact] // intl-6: the fees and paying them; the bill stays unpaid until the gateway says so
        public void SeeTheFeesAndPay()
        {
            Open();
            Sent();
            Accept();
            Tap(new SofaraaServiceLandingPage(), "استعراض القيمة المالية و تعليمات الدفع");
            var page = On<PaymentDetailsPage>();
            Assert.Equal("5000", page.Invoice.ParticipationCost);
            Assert.Equal(10, page.FeesConfiguration.RefundChargesPercent);
            Assert.True(page.ComputedFields.CanCancel);
            S.Exec(page.StartPaymentCommand);
            Assert.NotEmpty(B.Store.Table("intl-PaymentSessions"));
            Assert.Equal("SPS01", (string)Row("intl-Invoices", "PaymentId", 501)["PayStatus"]);
        }

        [Fact] // intl-7: cancel the bill, then ask for it to be reissued; ask for an exemption from a new bill
        public void CancelReissueAndAskForExemption()
        {
            Open();
            Sent();
            Accept();
            Tap(new SofaraaServiceLandingPage(), "استعراض القيمة المالية و تعليمات الدفع");
            var page = On<PaymentDetailsPage>();
            S.Exec(page.OpenExemptionCommand);
            var popup = On<ExemptionPopup>();
            popup.Request.IsRelatedTheFollowingcategories = true; popup.Request.EvidenceReportURL = "/u/evidence.pdf"; popup.Request.StudentIdentityURL = "/u/id.pdf"; popup.Request.GuardianIdentityOrFamilyRecordURL = "/u/family.pdf";
            S.Exec(popup.SendCommand); S.Answer("OK".Translate());
            Assert.True(B.Store.Table("intl-FeeExemptions").Any(), Dialog() + string.Join("\n", B.Calls.TakeLast(5)));
            Assert.Equal("ESC01", (string)B.Store.Table("intl-FeeExemptions").Single()["ExemptionStatusCode"]);
            S.Exec(page.CancelInvoiceCommand); S.Answer("Yeah".Translate()); S.Answer("OK".Translate());
            Assert.Equal("SPS06", (string)Row("intl-Invoices", "PaymentId", 501)["PayStatus"]);
            S.Exec(page.ReissueCommand); S.Answer("تأخرت عن السداد");
            Assert.Equal(1, (int)B.Store.Table("intl-Reissues").Single()["BillsReissueRequestStatusID"]);
            S.Answer("OK".Translate());
            S.Exec(page.OpenRequestsViewCommand);   // the bill's requests, the reissue among them
            Assert.Equal(1, On<RenbeBex.Views.InternationalPrograms.Payment.PaymentRequests.PaymentRequestsView>().Requests.Single().BillsReissueRequestStatusID);
        }

        [Fact] // intl-8: a paid bill's refund (the test marks the bill paid), then the payment requests from home
        public void RefundAPaidBillAndSeeTheRequests()
        {
            Open();
            Accept("SPS02");
            // RequestDetails opens only through MyRequestsViewModel's own command: no page lists its requests.
            var list = new MyRequestsViewModel();
            Run(list.LoadRequestsAsync);
            S.Exec(list.OpenRegistrationPageCommand, list.RequestsList.Single());
            var details = On<RequestDetails>();
            Assert.Equal(5000, ((MyRequestsViewModel)details.BindingContext).RequestModel.BillAmount);
            S.Tap("Cancellation/refund".Translate());
            var popup = On<RefundPopup>();
            Assert.Equal(4500f, popup.CurrentRequest.RefundAmount);
            S.Exec(popup.SubmitCommand);
            Assert.Contains("يجب تحديد سبب طلب الإسترجاع", Dialog());
            S.Answer("OK".Translate());
            popup.SelectedReason = popup.ReasonsList[0];
            S.Exec(popup.SubmitCommand); S.Answer("OK".Translate());
            Assert.IsType<RequestDetails>(S.Page);   // the popup closes once the request is sent
            Assert.Equal("SPS04", (string)Row("intl-Invoices", "PaymentId", 501)["PayStatus"]);
            Run(((MyRequestsViewModel)details.BindingContext).LoadRequestsByIdAsync);
            S.Tap("Cancellation/refund".Translate());   // a second refund of the same bill is refused
            Assert.Contains("يوجد طلب إرجالع سابق على هذا  الطلب", Dialog());
            S.Answer("OK".Translate());
            Assert.Single(B.Store.Table("intl-Refunds"));

            S.Back();
            FromHome("استعراض القيمة المالية و تعليمات الدفع");
            S.Exec(On<PaymentDetailsPage>().OpenRequestsViewCommand);
            On<RenbeBex.Views.InternationalPrograms.Payment.PaymentRequests.PaymentRequestsView>();
            var shown = S.Render();
            Assert.Contains("900100501", shown);
            Assert.Contains("4500", shown);
            Assert.Contains((string)popup.ReasonsList[0].Name, shown);
        }

        [Fact] // intl-9 then intl-10: upload the follow-up files and comment with the coordinators
        public void UploadFollowUpFilesAndComment()
        {
            Open();
            Accept("SPS03");
            FromHome("Upload Files".Translate());
            var files = On<_NewFollowupsPage>();
            Assert.Equal("General Files", files.PhaseTitle);
            var passport = files.FollowupFiles.First(f => f.FileTypeCode == "FFT03");
            S.Exec(files.OpenDetailsCommand, passport);
            var item = On<_NewEditFollowupItemPage>();
            var file = System.IO.Path.GetTempFileName() + ".pdf";
            System.IO.File.WriteAllText(file, "passport");
            Xamarin.Essentials.FilePicker.NextFile = file;
            S.Exec(item.UploadFileCommand);
            for (var i = 0; i < 40 && !Dialog().Contains("File uploaded successfully."); i++) { System.Threading.Thread.Sleep(100); S.Settle(); }
            Assert.Contains("File uploaded successfully.", Dialog());
            S.Answer("OK".Translate());
            Assert.NotNull((string)B.Store.Table("intl-GeneralUploads").Single()["FilePath"]);

            S.Exec(files.OpenCommentsPageCommand);
            var chat = On<FollowUpCommentsPage>();
            chat.MessageToSent = "متى موعد السفر؟";
            S.Exec(chat.SendMessageCommand);
            Assert.True(B.Store.Table("intl-Comments").Count == 1, S.Render() + Dialog() + string.Join("\n", B.Calls.TakeLast(6)));
            var first = B.Store.Table("intl-Comments").Single();
            Assert.Equal("متى موعد السفر؟[General Comment]", (string)first["Comment"]);
            chat.SetMessageCommand.Execute(new IntlContracts.FollowUpComments { ID = (int)first["ID"] });
            chat.MessageToSent = "وشكراً";
            S.Exec(chat.SendMessageCommand);
            Assert.Equal((int)first["ID"], (int)B.Store.Table("intl-Comments").Last()["ParentID"]);
        }

        [Fact] // intl-9: an unpaid bill keeps the follow-ups closed
        public void FollowUpsWaitForThePayment()
        {
            Open();
            Accept();
            Assert.DoesNotContain(Get(new SofaraaServiceLandingPage().LoadCommandsFunction), c => c.Title == "Upload Files".Translate());
        }
    }
}
