// The identification and nomination jobs (issue 13) from the app's start on the host stand-in (Screen) and the
// backend stand-in: the seed student (data/Users.json) is nominated for grade 10 (data/taarrof-nominations.json).
using System.Linq;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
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

        private void Register()
        {
            Menu("التسجيل");
            _s.Tap("أقر بالاطلاع والموافقة علي شروط التسجيل");
            TapWhenShown("Next");
            _s.Tap("Choose the class");
            _s.Item("3", 0);
            _s.Tick("4");
            _s.Tap("التسجيل");
            Settle();
        }

        [Fact] // TAA-1, TAA-2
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

        [Fact] // TAA-6, TAA-5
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
    }
}
