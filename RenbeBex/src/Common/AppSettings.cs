using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Models;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Common
{
    /// <summary>
    /// The app's settings. What must outlive the app (sign-in, language, first use, rating) is
    /// kept in the device preferences; the rest lives while the app runs.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>The layout direction; it also sets the language (right-to-left is Arabic).</summary>
        public static FlowDirection FlowDirection
        {
            get => Preferences.Get(nameof(FlowDirection), (int)FlowDirection.RightToLeft) == (int)FlowDirection.LeftToRight
                ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;
            set
            {
                Preferences.Set(nameof(FlowDirection), (int)value);
                CurrentLanguage = value == FlowDirection.LeftToRight ? "en" : "ar";
            }
        }

        public static bool IsRightToLeft => FlowDirection == FlowDirection.RightToLeft;

        /// <summary>-1 right-to-left, 1 left-to-right: the sign of a move towards the end of a line.</summary>
        public static int FlowDirectionSign => IsRightToLeft ? -1 : 1;

        /// <summary>Turns the direction icons round in right-to-left.</summary>
        public static double Rotation => IsRightToLeft ? 180 : 0;

        /// <summary>The culture name of the app's texts ("ar", "en").</summary>
        public static string CurrentLanguage
        {
            get => Preferences.Get(nameof(CurrentLanguage), "ar");
            set
            {
                Preferences.Set(nameof(CurrentLanguage), value);
                ApplyLanguage();
            }
        }

        /// <summary>The screen size in device-independent units (the platform sets it at start).</summary>
        public static double ScreenWidth { get; set; } = 360;
        public static double ScreenHeight { get; set; } = 640;

        public static string UserName
        {
            get => Preferences.Get(nameof(UserName), null);
            set => Preferences.Set(nameof(UserName), value);
        }

        public static string Password
        {
            get => Preferences.Get(nameof(Password), null);
            set => Preferences.Set(nameof(Password), value);
        }

        public static string SecretUserName
        {
            get => Preferences.Get(nameof(SecretUserName), null);
            set => Preferences.Set(nameof(SecretUserName), value);
        }

        public static bool IsFirstUse
        {
            get => Preferences.Get(nameof(IsFirstUse), true);
            set => Preferences.Set(nameof(IsFirstUse), value);
        }

        public static bool RatedTheApp
        {
            get => Preferences.Get(nameof(RatedTheApp), false);
            set => Preferences.Set(nameof(RatedTheApp), value);
        }

        public static bool ShowFingerOnLogin
        {
            get => Preferences.Get(nameof(ShowFingerOnLogin), false);
            set => Preferences.Set(nameof(ShowFingerOnLogin), value);
        }

        /// <summary>Set when the portal announces a change of the user's data (SignalR).</summary>
        public static bool IsReloadLocalInfoRequired { get; set; }

        public static Page AlertPopup { get; set; }

        public static AnnounceDegreeSectionsVisibilitySettingsDTO EPortDegreesSettings { get; set; }

        private static Dictionary<string, string> _appVariables = new Dictionary<string, string>();

        /// <summary>
        /// Applies the stored language and starts reading the portal's app variables; until they
        /// arrive GetAppVariableValue gives the defaults.
        /// </summary>
        public static void LoadAppVariables()
        {
            ApplyLanguage();
            Task.Run(async () =>
            {
                try
                {
                    var result = await new AppVariablesClient().GetAppVariablesAsync();
                    if (result?.ResultObject != null)
                        _appVariables = result.ResultObject.Where(v => v.VariableKey != null)
                            .GroupBy(v => v.VariableKey).ToDictionary(g => g.Key, g => g.Last().VariableValue);
                }
                catch (Exception)
                {
                    // The defaults stay in effect.
                }
            });
        }

        /// <summary>The app variable of the key (AppVariableEnum) as T, or the default when unknown.</summary>
        public static T GetAppVariableValue<T>(string key, T defaultValue)
        {
            if (key == null || !_appVariables.TryGetValue(key, out var value) || value == null)
                return defaultValue;
            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(T));
                return (T)converter.ConvertFromInvariantString(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        private static void ApplyLanguage()
        {
            var culture = new CultureInfo(CurrentLanguage);
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
