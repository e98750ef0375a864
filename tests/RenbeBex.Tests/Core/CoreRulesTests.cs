// Core rules through the pages the seed student sees: the shared answer check shows an error only when
// its caller asks, the yes/no switch writes a first "No", and the loading popup is not left under another popup.
using System.Linq;
using Host;
using RenbeBex.UserControls;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.WebViews;
using Xunit;

namespace RenbeBex.Tests.Core
{
    public class CoreRulesTests
    {
        [Fact] // the nominator check fails for a student, and its caller asked for no message
        public void AFailedCheckShowsNoMessageItsCallerDidNotAskFor()
        {
            var s = AppFixture.SignedIn();
            s.Tap("برنامج التعرف");
            Assert.IsType<LandingPage>(s.Page);
            Assert.Empty(Stand.Dialogs());
        }

        [Fact] // the categories question stays unanswered until a tap; a first "No" is written
        public void AFirstNoIsWritten()
        {
            var s = AppFixture.SignedIn();
            s.Tap("برنامج التميز");
            s.Tap("2");
            s.Tap("Register");
            s.Tick("AgreementCheckBox");
            s.Tap("Confirm");
            s.Type("5", "Computer Science");
            s.Type("6", "MIT");
            Assert.Contains("أبناء الشهداء", s.Render());   // unanswered: the categories are shown
            s.Tap("No");
            Assert.DoesNotContain("أبناء الشهداء", s.Render());
            s.Tap("حفظ");
            s.Answer("Yeah");
            Assert.False((bool)s.Backend.Store.Table("TamayuzRegistrations").Single(r => (long)r["User"]["ID"] == 1)["IsRelatedTheFollowingcategories"]);
        }

        [Fact] // declining the participation terms leaves no loading popup behind
        public void NoLoadingPopupIsLeftUnderTheTerms()
        {
            var s = AppFixture.SignedIn();
            s.Tap("برنامج التعرف");
            s.Tap("2");
            s.Tap("التسجيل");
            Assert.IsType<NewWebPagePopUp>(Assert.Single(Stand.Popups()));
            s.Tap("6");   // the popup's close button
            Assert.Empty(Stand.Popups());
            Assert.IsType<LandingPage>(s.Page);
        }
    }
}
