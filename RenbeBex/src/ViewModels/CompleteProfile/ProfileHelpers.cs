// Helpers the e-portfolio's views call and nothing declares: dates of the records (text), the log
// types' descriptions, and the dialogs taken as AlertConfig / answered yes-no.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace RenbeBex.Helpers
{
    public static class ParseHelper
    {
        /// <summary>The date the text holds (first as the views write it, dd/MM/yyyy), else the fallback (null when none is given).</summary>
        public static DateTime? ParseDate(string value, DateTime? fallback = null)
            => DateTime.TryParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
               || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(value, out d) ? d : fallback;
    }
}

namespace RenbeBex.MarkupExtension
{
    public static partial class ExtensionMethods
    {
        /// <summary>The value's [Description], else its name.</summary>
        public static string GetDescription<T>(this T value) where T : struct
            => typeof(T).GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault()?.Description ?? value.ToString();

        /// <summary>The alert of the config, waiting until it is closed.</summary>
        public static Task NewAlertAsync(this IUserDialogs dialogs, AlertConfig config) => dialogs.AlertAsync(config);

        /// <summary>Asks yes or no; true for yes.</summary>
        public static Task<bool> NewConfirmAsync(this IUserDialogs dialogs, string message, string title = null, string okText = null, string cancelText = null)
            => dialogs.ConfirmAsync(message, title, okText ?? TranslateExtension.Translate("Yeah"), cancelText ?? TranslateExtension.Translate("No"));
    }
}

namespace RenbeBex.Services.CommonContracts
{
    /// <summary>How the user's identity was verified (User.VerificationType), as IdentityType numbers it.</summary>
    public enum VerificationType { SaudiID = 2, MuqeemID = 3 }
}
