// The identification and nomination jobs from the app's start on the host stand-in (Screen) and the
// backend stand-in: the seed student (data/Users.json) is nominated for grade 10 (data/taarrof-nominations.json);
// the seed nominating teacher (20, data/Users.taarrof.json and Nominators.taarrof.json) nominates students 21 and 22,
// whose earlier nominations (data/taarrof-old-registrations.json) name grades 10 and 7.
using System.Linq;
using Backend;
using Host;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Qiyas;
using RenbeBex.Views.Service;
using RenbeBex.Views.Taarrof;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Taarrof
{
    public class TaarrofJobsTests
    {
        private Screen _s;
        private PortalBackend B => _s.Backend;

        /// <summary>Signs in, opens the program from the home tab and returns its landing menu's titles.</summary>
        private string[] OpenService(PortalBackend backend = null)
        {
            _s = AppFixture.SignedIn(backend: backend);
            _s.Tap("برنامج التعرف");
            if (Stand.Dialogs().Any()) _s.Answer("OK"); // a student is not a nominator: the app says so
            return ((LandingPage)_s.Page).Actions.Select(a => a.Title).ToArray();
        }

        private void Menu(string title)
        {
            var landing = (LandingPage)Top;
            Dispatcher.Run(() => landing.Actions.First(a => a.Title == title).Command.Execute(null), false);
            Settle();
        }

        private static Page Top => RenbeBex.Services.SharedStatuses.NavigationService.NavigationStack.Last();

        private void Settle() { _s.Settle(); System.Threading.Thread.Sleep(400); _s.Settle(); }

        /// <summary>Taps once the element is shown: some steps wait on timers (Task.Delay) the host does not settle.</summary>
        private void TapWhenShown(string target)
        {
            for (var i = 0; i < 25; i++)
                try { _s.Tap(target); return; }
                catch (System.ArgumentException) { Settle(); }
            throw new System.Exception(target + " never shown\n" + _s.Render() + string.Join("\n", B.Calls.TakeLast(10)));
        }

        /// <summary>Picks an option of the options list on top (its page, or its popup where selectors are popups).</summary>
        private void Option(int index) => _s.Item(System.Text.RegularExpressions.Regex.Matches(_s.Render(), @"\[(\d+)\] list").Last().Groups[1].Value, index);

        private void Register()
        {
            Menu("التسجيل");
            AcceptTermsAndRegister();
        }

        private void AcceptTermsAndRegister()
        {
            _s.Tap("أقر بالاطلاع والموافقة علي شروط التسجيل");
            TapWhenShown("Next");
            _s.Tap("Choose the class");
            Option(0);
            _s.Tick("4");
            _s.Tap("التسجيل");
            Settle();
        }

        [Fact]
        public void StudentRegistersAndIsSignedOnToQiyas()
        {
            Assert.Equal(new[] { "التسجيل", "Display the degree of measurement" }, OpenService());
            var before = DeviceRequests.All.Count;
            Register();
            var reg = B.Store.Table("taarrof-registrations").Single();
            Assert.Equal(3, (int)reg["NomType"]);
            Assert.NotNull(B.Store.Find("taarrof-qiyas-accounts", "UserId", 1));
            Assert.StartsWith("Browser: ", DeviceRequests.All.Skip(before).Single());
            Assert.IsType<LandingPage>(Top);
        }

        [Fact]
        public void StudentViewsTheRegistrationAndOpensTheQiyasScore()
        {
            OpenService();
            Register();
            _s.Back();
            Assert.Equal(new[] { "التسجيل", "Registration Data", "Display the degree of measurement" }, OpenService(B));
            Menu("Registration Data");
            var wizard = (ServicePage)Top;
            Assert.IsType<SelfNominationView>(wizard.Content);
            Assert.Equal(10, ((RenbeBex.ViewModels.Taarrof.StudentNominationVm)wizard.Content.BindingContext).SelectedClass.Id);
            _s.Back();
            _s.Answer(Stand.Dialogs().Single().Buttons.First()); // leave the wizard
            Menu("Display the degree of measurement");
            Assert.IsType<QiyasRequstPage>(Top);
        }

        [Fact] // the terms run as the participation terms popup (the _TermsAndConditionsStep and _PoliciesStep views are in no wizard)
        public void LeavingTheTermsUnacceptedOpensNoWizard()
        {
            OpenService();
            Menu("التسجيل");
            Assert.Single(Stand.Popups().OfType<RenbeBex.Views.WebViews.NewWebPagePopUp>());
            _s.Tap("3"); // the popup's close button
            Settle();
            Assert.Empty(Stand.Popups().OfType<RenbeBex.Views.WebViews.NewWebPagePopUp>());
            Assert.IsType<LandingPage>(Top);
            Assert.Empty(B.Store.Table("taarrof-registrations"));
        }

        /// <summary>Signs in and opens the program's landing view from its home banner (BannerClickPath "taarrof").</summary>
        private void OpenFromBanner(string user = AppFixture.SeedUser)
        {
            _s = AppFixture.SignedIn(user);
            _s.Item("1", 4);
            _s.Tap("اكتشف برنامج التعرف");
            Settle();
            Assert.IsType<TaarrofLandingView>(((ServicePage)Top).Content);
        }

        /// <summary>Taps the landing view's registration; a student is told he is no nominator.</summary>
        private void TapRegistration()
        {
            if (Stand.Dialogs().Any()) _s.Answer("OK");
            _s.Tap("Registration");
            Settle();
            if (Stand.Dialogs().Any()) _s.Answer("OK");
        }

        [Fact] // the student's registration runs the service landing's checks, terms and wizard
        public void TheProgramBannerLeadsToTheRegistration()
        {
            OpenFromBanner();
            TapRegistration();
            AcceptTermsAndRegister();
            Assert.Equal(3, (int)B.Store.Table("taarrof-registrations").Single()["NomType"]);
            Assert.IsType<TaarrofLandingView>(((ServicePage)Top).Content);
        }

        /// <summary>The seed nominating teacher finds the student, whose earlier nomination the wizard reloads
        /// (personal data, class, parents, answers), and goes through the personal data step to the education step's declaration.</summary>
        private void NominateUpToEducation(string student)
        {
            OpenFromBanner("nominator@portal.example");
            TapRegistration();
            Assert.IsType<TeacherNominationView>(((ServicePage)Top).Content);
            _s.Type("Search by email or student ID number", student);
            _s.Tap("Search");
            Settle();
            TapWhenShown("Next"); // personal data
            _s.Tap("Yes"); // education: the mother is Saudi
            _s.Tick("6"); // the declaration
        }

        [Fact]
        public void ATeacherNominatesAStudent()
        {
            NominateUpToEducation("1021212121");
            _s.Tap("التالي");
            Settle();
            Assert.Contains("\"Home Phone No.\": \"0112345678\"", _s.Render()); // the parents step shows the reloaded record
            _s.Tap("7"); // parents
            Settle();
            _s.Tap("10"); _s.Tap("16"); // attributes 2 and 3 (the first is reloaded)
            _s.Tap("18");
            Settle();
            _s.Tap("3"); _s.Item("6", 1); // the second inclination (the first is reloaded)
            _s.Tap("5");
            Settle();
            Assert.IsType<ThankYouPage>(Top);
            var sent = B.Store.Table("taarrof-old-registrations").Last();
            Assert.Equal((21, 3, "Arabic", "0112345678"), ((int)sent["UserId"]["UserId"], (int)sent["NomType"], (string)sent["QiyasExamLanguage"], (string)sent["HomePhone"]));
            Assert.Equal(new[] { 3, 4, 5 }, sent["SurveyAnswers"].Select(a => (int)a["AnswerValue"]));
            Assert.Equal(new[] { 1, 4 }, sent["QuestionnaireAnswers"].Select(a => (int)a["AnswerId"]));
        }

        [Fact] // the class must suit the student's age (CheckUserAgeRange: student 22 is in grade 10, her earlier nomination names grade 7); another grade is chosen
        public void AClassThatDoesNotSuitTheStudentStopsTheNomination()
        {
            NominateUpToEducation("1022222222");
            _s.Tap("التالي");
            Settle();
            Assert.Equal("The age of the student does not suit the specified grade", Stand.Dialogs().Single().Message);
            Assert.Contains("Educational data", _s.Render());
            _s.Answer("OK");
            _s.Tap("Grade 7"); Option(2); // the teacher's grades: 3, 6, 9
            _s.Tap("التالي");
            Settle();
            Assert.Contains("Guardian Information", _s.Render());
        }
    }
}
