using System.IO;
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
    }
}
