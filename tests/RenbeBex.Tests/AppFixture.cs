// Tests drive the app as a tester would, through the host's Screen (stubs/Host): Screen.Start() starts
// RenbeBex.App on a fresh backend (screen.Backend) and a phone with nothing stored; AppFixture.SignedIn()
// starts it for a user who signed in on an earlier run (the seed user of stubs/Backend/data/Users.json).
// The app and Xamarin.Forms keep static state, so tests run one at a time.
using Backend;
using Host;
using RenbeBex.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenbeBex.Tests
{
    public static class AppFixture
    {
        public const string SeedUser = "student@portal.example", SeedPassword = "Pass@1234";

        /// <summary>The app as it opens for a user whose sign-in it kept: it signs in again and shows home.</summary>
        public static Screen SignedIn(string user = SeedUser, string password = SeedPassword, PortalBackend backend = null)
        {
            Stand.ClearStorage();
            AppSettings.IsFirstUse = false;
            AppSettings.UserName = user;
            AppSettings.Password = password;
            return Screen.Start(backend, keepStorage: true);
        }
    }
}
