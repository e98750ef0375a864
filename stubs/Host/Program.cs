// Stand-in for the phone: starts the app on the platform stand-in against the backend stand-in, shows the
// page as text and takes commands from standard input. What the app stores on the phone (preferences,
// secure storage) is kept between runs in the user's local data folder, as a phone keeps it.
// --offline: the phone reports no connection; --reset: forget what earlier runs stored.
using Xamarin.Essentials;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var state = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RenbeBex.Host");
            if (args.Contains("--reset") && Directory.Exists(state)) Directory.Delete(state, true);
            Directory.CreateDirectory(state);
            Preferences.FilePath = Path.Combine(state, "preferences");
            SecureStorage.FilePath = Path.Combine(state, "securestorage");

            var screen = Screen.Start(offline: args.Contains("--offline"), keepStorage: true);
            Console.Write(screen.Render());
            Console.WriteLine("commands: " + Screen.Usage);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(screen.Do(line));
        }
    }
}
