using System.IO;
using System.Text.RegularExpressions;
using Host;
using RenbeBex.Common;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews.Payment;
using Xunit;

namespace RenbeBex.Tests.Start
{
    /// <summary>The host's commands for what a phone gives its user beyond the page: choosing a file, messages received, requests handed to the phone.</summary>
    public class HostCommandsTests
    {
        [Fact]
        public void TheChosenFileIsTheNextPick()
        {
            var screen = AppFixture.SignedIn();
            foreach (var t in new[] { "ePortfolio", "Acceptance", "Awards and achievements", "Add Prize" }) screen.Tap(t);
            var file = Path.Combine(Path.GetTempPath(), "certificate.pdf");
            File.WriteAllText(file, "%PDF-1.4 certificate");
            screen.Do("file " + file);
            screen.Tap("Award / Achievement Certificate");
            Assert.Contains("\"certificate.pdf\"", screen.Render());
        }

        [Fact]
        public void AMessageIsShownAfterTheCommandDuringWhichItArrived()
        {
            Stand.ClearStorage();
            AppSettings.IsFirstUse = false;
            var screen = Screen.Start(keepStorage: true);
            screen.Tap("I cannot log in to my account");
            screen.Pick("Identity type", 0);
            screen.Type("ID Number", "1010101010");
            screen.Tap("Check");
            screen.Pick("Recovery Method", 1);
            var sms = Regex.Match(screen.Do("tap Next"), "-- message to 0500000001: \"رمز التحقق: (\\d+)\"");
            screen.Type("Verification code", sms.Groups[1].Value);
            screen.Tap("Check");
            Assert.Contains("Reset your password", screen.Render());
        }

        [Fact]
        public void WhatTheAppHandsToThePhoneIsShown()
        {
            var screen = AppFixture.SignedIn();
            screen.Tap("More");
            Assert.Contains("-- device Share: Application of talent services |", screen.Do("tap Share Evvalix App"));
        }

        [Fact]
        public void BackClosesAPopupThatDoesNotHandleIt()
        {
            var screen = AppFixture.SignedIn();
            screen.Tap("اختبارات موهوب");
            screen.Tap("2"); // the menu
            screen.Tap("الإختبارات");
            screen.Tick("3");
            screen.Tap("Confirm");
            screen.Tap("اختبار الرياضيات");
            screen.Tap("بدء التسجيل");
            screen.Tap("كيف عرفت عن البرنامج؟");
            screen.Tick("3");
            screen.Tap("حفظ و إستكمال");
            Assert.IsType<HybridWebViewPopup>(screen.Page);
            screen.Back();
            Assert.IsType<ThankYouWithRatingPopup>(screen.Page);
        }

        [Fact]
        public void AGroupHeaderIsShownFromItsTemplate()
        {
            var screen = AppFixture.SignedIn();
            screen.Tap("أولمبياد إبداع");
            screen.Tap("2"); // the menu
            screen.Tap("Winners");
            Assert.Contains("group:\n      \"المركز الأول\"", screen.Render());
        }
    }
}
