// Stand-in for Xamarin.Essentials' FileSystem: the app's folders under the host's temporary folder
// (the host or a test may point them elsewhere).
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        private static string _appData, _cache;

        public static string AppDataDirectory
        {
            get => Ensure(ref _appData, "AppData");
            set => _appData = value;
        }

        public static string CacheDirectory
        {
            get => Ensure(ref _cache, "Cache");
            set => _cache = value;
        }

        private static string Ensure(ref string folder, string name)
        {
            folder = folder ?? Path.Combine(Path.GetTempPath(), "RenbeBex", name);
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
