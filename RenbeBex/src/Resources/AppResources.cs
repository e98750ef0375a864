using System.Globalization;
using System.Resources;

namespace RenbeBex.Localization
{
    /// <summary>
    /// The app's texts (AppResources.resx beside this file), in the form the resx designer
    /// generates: the ResourceManager, the Culture it reads with, and the keys named in XAML.
    /// </summary>
    public class AppResources
    {
        /// <summary>
        /// Created on first use of ResourceManager.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// The name must match the embedded resx resource (root namespace plus folder). A mismatch
        /// throws on the first lookup, not here.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("RenbeBex.Localization.AppResources", typeof(AppResources).Assembly));

        /// <summary>
        /// While Culture is null, lookups use the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key missing from the resx gives null instead of throwing.
        /// </summary>
        public static string Deleteyourfile => ResourceManager.GetString("Deleteyourfile", Culture);
        public static string DownloadTemplate => ResourceManager.GetString("DownloadTemplate", Culture);
        public static string FileID => ResourceManager.GetString("FileID", Culture);
        public static string Instructions => ResourceManager.GetString("Instructions", Culture);
        public static string IsProcessed => ResourceManager.GetString("IsProcessed", Culture);
        public static string No => ResourceManager.GetString("No", Culture);
        public static string Requirements => ResourceManager.GetString("Requirements", Culture);
        public static string Save => ResourceManager.GetString("Save", Culture);
        public static string Uploadyourfile => ResourceManager.GetString("Uploadyourfile", Culture);
        public static string Viewyourfile => ResourceManager.GetString("Viewyourfile", Culture);
        public static string Yes => ResourceManager.GetString("Yes", Culture);
    }
}
