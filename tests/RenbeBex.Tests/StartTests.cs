using Host;
using RenbeBex.Views.Intro;
using RenbeBex.Views.Login.LoginView;
using RenbeBex.Views.WebViews;
using Xunit;

namespace RenbeBex.Tests
{
    /// <summary>The start (App.SetStartupPage) on the host stand-in.</summary>
    public class StartTests
    {
        [Fact]
        public void FirstRunShowsTheIntroAndSkipLeadsToLogin()
        {
            // A start without keepStorage counts as a first run.
            var screen = Screen.Start();
            Assert.IsType<OneTimeIntro>(screen.Page);
            screen.Tap("Skip");
            Assert.IsType<LoginPage>(screen.Page);
        }

        [Fact]
        public void WithoutConnectionTheNoInternetPageShows()
        {
            // With no connection, this page shows instead of the first-run intro.
            var screen = Screen.Start(offline: true);
            Assert.IsType<NoInternetPage>(screen.Page);
        }
    }
}
