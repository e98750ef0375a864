// Tests drive the app as a tester would, through the host's Screen (stubs/Host): Screen.Start() starts
// RenbeBex.App on a fresh backend (screen.Backend) and a phone with nothing stored; AppFixture.SignedIn()
// starts it for a user who signed in on an earlier run (the seed user of stubs/Backend/data/Users.json).
// The app and Xamarin.Forms keep static state, so tests run one at a time.
using Backend;
using System.Linq;
using System.Windows.Input;
using Host;
using RenbeBex.Common;
using Xamarin.Forms;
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

        /// <summary>Runs the command on the main thread, as a tap on its button does, and lets the screen settle.</summary>
        public static void Exec(this Screen screen, ICommand command, object parameter = null)
        {
            Dispatcher.Run(() => command.Execute(parameter), false);
            screen.Settle();
        }

        /// <summary>What the backend gives for the address the phone was last asked to open.</summary>
        public static byte[] Opened(this Screen screen)
        {
            var a = Xamarin.Essentials.DeviceRequests.All.Last();
            using var c = new System.Net.Http.HttpClient(screen.Backend, false);
            return c.GetByteArrayAsync(a.Substring(a.IndexOf(": ") + 2)).Result;
        }

        /// <summary>The view model of type T bound to the element or to one of the elements in it.</summary>
        public static T Vm<T>(Element e) where T : class =>
            e.BindingContext as T ?? ((IElementController)e).LogicalChildren.Select(Vm<T>).FirstOrDefault(x => x != null);
    }
}
