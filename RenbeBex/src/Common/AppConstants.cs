using System;
using System.Globalization;
using Xamarin.Essentials;

namespace RenbeBex.Common
{
    public static class AppConstants
    {
        /// <summary>The version numbers the portal checks (AppVersion header, GetVersionInfoByOS).</summary>
        public const string AndroidAppNumber = "1";
        public const string IOSAppNumber = "1";

        public const string AppLinkOnStore = "https://apps.apple.com/us/app/example-app/id0000000000";

        /// <summary>The Qiyas results page; the user's token is appended.</summary>
        public const string QiyasLink = "https://qiyas.portal.example/Result?token=";

        /// <summary>The date the installed version was first used.</summary>
        public static DateTime CurrentVersionDate
        {
            get => DateTime.TryParse(Preferences.Get(nameof(CurrentVersionDate), null), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Today;
            set => Preferences.Set(nameof(CurrentVersionDate), value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }
    }
}
