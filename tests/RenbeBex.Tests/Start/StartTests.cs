using Host;
using RenbeBex.Common;
using RenbeBex.Views.Home;
using RenbeBex.Views.Intro;
using RenbeBex.Views.Login.LoginView;
using Xunit;

namespace RenbeBex.Tests.Start
{
    /// <summary>The other starts of App.SetStartupPage (the first run and no connection: tests/StartTests.cs).</summary>
    public class StartPathsTests
    {
        [Fact]
        public void ALaterRunStartsAtLogin()
        {
            // The flag is set after clearing, and keepStorage keeps both for the start, so the
            // intro is skipped while no sign-in is kept.
            Stand.ClearStorage();
            AppSettings.IsFirstUse = false;
            Assert.IsType<LoginPage>(Screen.Start(keepStorage: true).Page);
        }

        [Fact]
        public void TheConnectionComingBackLeavesTheNoInternetPage()
        {
            var screen = Screen.Start(offline: true);
            // When the connection comes back, the start goes on from fresh storage, which counts
            // as a first run, so the intro opens.
            screen.Net(true);
            Assert.IsType<OneTimeIntro>(screen.Page);
        }

        [Fact]
        public void AKeptSignInOpensHome()
        {
            var screen = AppFixture.SignedIn();
            Assert.IsType<HomePage>(screen.Page);
            // A kept sign-in is checked again with the backend's login call before home opens.
            Assert.Contains(screen.Backend.Calls, c => c.StartsWith("GET /UserProfile/api/Login/Login"));
        }
    }
}
