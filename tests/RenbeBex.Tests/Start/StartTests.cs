using Host;
using Xunit;

namespace RenbeBex.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void FirstRunShowsTheIntroThenTheLoginPage()
        {
            var screen = Screen.Start();
            Assert.Contains("(OneTimeIntro)", screen.Render());

            screen.Tap("SkipButton");
            Assert.Contains("(LoginPage)", screen.Render());
            Assert.Contains("(LoginPage)", Screen.Start(keepStorage: true).Render());
        }

        [Fact]
        public void WithoutConnectionTheNoInternetPageShowsUntilItComesBack()
        {
            var screen = Screen.Start(offline: true);
            Assert.Contains("(NoInternetPage)", screen.Render());

            screen.Net(true);
            Assert.Contains("(OneTimeIntro)", screen.Render());
        }

        [Fact]
        public void AKeptSignInOpensHome()
        {
            var screen = AppFixture.SignedIn();
            Assert.Contains("(HomePage)", screen.Render());
            Assert.Contains(screen.Backend.Calls, c => c.StartsWith("GET /UserProfile/api/Login/Login"));
        }
    }
}
