using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RenbeBex.Services.ServiceEvvalixGeneralService
{
    /// <summary>Keeps the services' home images on the device (the side menu downloads them once).</summary>
    public static class ImageService
    {
        /// <summary>
        /// Returns null for a blank url and for any failed download, so callers get null instead of
        /// an exception.
        /// </summary>
        public static async Task<byte[]> DownloadImage(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;
            try { return await SharedStatuses.HttpClient.GetByteArrayAsync(url); }
            catch (Exception) { return null; }
        }

        public static void SaveToDisk(string fileName, byte[] data)
        {
            // A null from a failed download writes nothing, so a file already saved under that
            // name is kept.
            if (data == null) return;
            File.WriteAllBytes(Path.Combine(FileSystem.AppDataDirectory, fileName), data);
        }
    }
}
