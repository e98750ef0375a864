// Stand-in for Xamarin.Essentials' FilePicker: returns the file the host or a test set in NextFile, else null (cancelled).
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FilePickerFileType
    {
        private readonly string _name;
        private FilePickerFileType(string name) => _name = name;
        public static FilePickerFileType Pdf { get; } = new FilePickerFileType("Pdf");
        public static FilePickerFileType Videos { get; } = new FilePickerFileType("Videos");
        public override string ToString() => _name;
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
    }

    public class FileResult
    {
        public FileResult(string fullPath) { FullPath = fullPath; FileName = Path.GetFileName(fullPath); }
        public string FullPath { get; }
        public string FileName { get; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class FilePicker
    {
        /// <summary>Path of the file the next pick returns (used once); null makes the pick cancelled.</summary>
        public static string NextFile { get; set; }

        public static async Task<FileResult> PickAsync(PickOptions options = null)
        {
            await DeviceRequests.Add("FilePicker: " + (options?.FileTypes?.ToString() ?? "any"));
            var path = NextFile;
            NextFile = null;
            return path == null ? null : new FileResult(path);
        }
    }
}
