// The excellence program's and the scholarship's jobs (issue 7) from the home page's service tile and the
// landing menus, through the pages and view models they open, on the host and backend stand-ins.
// The seed user (data/Users.json, ID 1) is a Saudi student of 18 whose mother is Saudi.
using System;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views.Service;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Tamyouz.Registration;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Tamayuz
{
    public class TamayuzJobsTests
    {
        private Screen _s;
        private PortalBackend B => _s.Backend;
        private Page Top => SharedStatuses.NavigationService.NavigationStack.Last();
        private string Shown => string.Join("\n", B.Calls.TakeLast(12)) + "\n" + string.Join("\n", Microsoft.AppCenter.Crashes.Crashes.Errors.TakeLast(2)) + "\n"
            + string.Join(",", Stand.Popups().Select(p => p.GetType().Name)) + "\n" + _s.Render() + string.Join("\n", Stand.Dialogs().Select(d => d.ToString()));
        private void Log(string what) => System.IO.File.AppendAllText("/tmp/tz.log", "\n===== " + what + "\n" + Shown);
        private void Run(Func<Task> action) { Dispatcher.Run(() => { _ = action(); }, false); _s.Settle(); }
        private void Exec(System.Windows.Input.ICommand c, object p = null) { Dispatcher.Run(() => c.Execute(p), false); _s.Settle(); }

        /// <summary>Signed in, the program opened from its tile on home; the menu's items by title.</summary>
        private void Open(string service = "برنامج التميز", bool again = false)
        {
            _s = AppFixture.SignedIn(backend: again ? B : null);
            SharedStatuses.NavigationService = _s.App.MainPage.Navigation;
            _s.Tap(service);
            Landing = (LandingPage)_s.Page;
        }
        private LandingPage Landing;
        /// <summary>Taps the landing menu's item of that title.</summary>
        private void Menu(string title) => Exec(Landing.Actions.First(a => a.Title == title).Command);

        private static T Vm<T>(Element e) where T : class => e.BindingContext as T ?? ((IElementController)e).LogicalChildren.Select(Vm<T>).FirstOrDefault(x => x != null);
        private T PageVm<T>() where T : class => Vm<T>(_s.Page);
        private JObject Reg => B.Store.Table("TamayuzRegistrations").LastOrDefault();

        [Fact] // tamayuz-1: a draft saved, then completed and sent
        public void RegisterForTheProgram()
        {
            Open();
            Menu("Register");
            var confirm = (StudentDataConfirmationVM)_s.Page.BindingContext;
            confirm.IsAgreementChecked = true;
            Exec(confirm.ConfirmData);
            var vm = PageVm<TamyouzRegistrationVm>();
            Assert.True(vm != null, Shown);
            vm.Registration.Major = "Computer Science";
            vm.Registration.University = "MIT";
            Exec(vm.StepSaveCommand);
            _s.Answer("Yeah".Translate());
            Log("draft");
            Assert.Equal(1, (int)Reg["RegisterationStatus"]["Id"]);
            Assert.IsType<ThankYouPage>(Top);

            Open(again: true);
            Menu("Register");
            Log("reopened");
            vm = PageVm<TamyouzRegistrationVm>();
            Assert.Equal("MIT", vm.Registration.University);
            Exec(vm.EducationalDataGoNext);
            vm.SelectedEnglishDegree = new LookupValue { Id = 2, Name = "TOEFL" };
            vm.SelectedEnglishDegreeScore = 100;
            Exec(vm.AddDegreeToList);
            vm.Registration.GradeGPAOf9TH = 3.9;
            vm.Registration.GradeGPAOf10TH = 3.8;
            Exec(vm.GradesGoNext);
            Exec(vm.AttachmentsGoNext);
            Log("terms");
            if (vm.HasQuestions) vm.HowKnowAnswers[0].IsSelected = true;
            Exec(vm.SendRegistrationCommand);
            Log("sent");
            Assert.Equal(2, (int)Reg["RegisterationStatus"]["Id"]);
            Assert.Equal("100", (string)Reg["TOEFLScore"]);
            Assert.Contains(Stand.Popups(), p => p is ThankYouWithRatingPopup);
        }
    }
}
