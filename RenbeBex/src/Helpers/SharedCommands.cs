using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.UserControls;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    /// <summary>
    /// Commands and checks shared by the services' pages. Result codes are given as one text,
    /// separated by '|' ("OPP00|RES00").
    /// </summary>
    public static partial class SharedCommands
    {
        /// <summary>The codes the portal answers a done or found request with.</summary>
        public const string SuccessCodes = "OPP00|RES00|RES-1|RES02";

        /// <summary>
        /// True when the answer's code is one of the accepted codes; the success message (if
        /// any) is then shown. Otherwise the error message (or the portal's message) is handed to
        /// the error action and, when asked for, shown under the service's name; false.
        /// </summary>
        public static async Task<bool> CheckApiResponse<T>(this ApiResultG<T> response, string ignoredValidationStatuses = SuccessCodes,
            string successMessage = null, string errorMessage = null, bool showErrorMessage = false, bool showSuccessMessage = true,
            string serviceDisplayName = null, Action<string> errorMessageAction = null)
        {
            if (IsCodeIn(response, ignoredValidationStatuses))
            {
                if (showSuccessMessage && !string.IsNullOrWhiteSpace(successMessage))
                    await UserDialogs.Instance.NewAlertAsync(successMessage, serviceDisplayName, "OK".Translate());
                return true;
            }

            var message = errorMessage
                          ?? (response == null ? "Check your network connection".Translate()
                              : response.ResultCode == null || string.IsNullOrWhiteSpace(response.ResultMessage)
                                  ? "Service Unavailable, Please try again later".Translate()
                                  : response.ResultMessage);
            errorMessageAction?.Invoke(message);
            if (showErrorMessage)
                await UserDialogs.Instance.NewAlertAsync(message, serviceDisplayName, "OK".Translate());
            return false;
        }

        /// <summary>True when the answer has one of the codes, then shows the success message; otherwise shows the error message.</summary>
        public static Task<bool> CheckApiResponse<T>(ApiResultG<T> response, string codes, string successMessage, string errorMessage)
            => CheckApiResponse(response, codes, successMessage, errorMessage, showErrorMessage: true);

        /// <summary>The single flags set in a flags value.</summary>
        public static IEnumerable<T> GetFlags<T>(this T value) where T : Enum
            => Enum.GetValues(typeof(T)).Cast<T>().Where(f => Convert.ToInt64(f) != 0 && value.HasFlag(f));

        /// <summary>True when the answer's code is one of the codes; shows nothing.</summary>
        public static Task<bool> CheckApiResponseShort<T>(this ApiResultG<T> response, string ignoredValidationStatuses = SuccessCodes)
            => Task.FromResult(IsCodeIn(response, ignoredValidationStatuses));

        /// <summary>The answer's object and message; the default value when the code is not accepted.</summary>
        public static (T value, string message) GetValueFromApiResponse<T>(ApiResultG<T> response, T defaultValue = default, string ignoredValidationStatuses = SuccessCodes)
            => IsCodeIn(response, ignoredValidationStatuses)
                ? (response.ResultObject, response.ResultMessage)
                : (defaultValue, response?.ResultMessage ?? "Service Unavailable, Please try again later".Translate());

        private static bool IsCodeIn<T>(ApiResultG<T> response, string codes)
            => response?.ResultCode != null
               && (codes ?? SuccessCodes).Split('|').Any(c => string.Equals(c.Trim(), response.ResultCode, StringComparison.OrdinalIgnoreCase));

        /// <summary>Opens the address given as the command's parameter.</summary>
        public static ICommand OpenUriCommand { get; } = new Command(async p =>
        {
            if (p != null) await LinkLauncher.OpenAsync(p.ToString());
        });

        /// <summary>Opens a page given as "title, address" in the command's parameter.</summary>
        public static ICommand OpenWebPage { get; } = new Command(async p =>
        {
            var parts = (p?.ToString() ?? "").Split(',').Select(s => s.Trim()).ToArray();
            var url = parts.Length > 1 ? parts[1] : parts[0];
            await LinkLauncher.OpenAsync(url, parts.Length > 1 ? parts[0] : "");
        });

        /// <summary>Hands the file or address in the parameter to the program the device opens it with.</summary>
        public static ICommand OpenInDefaultProgramCommand { get; } = new Command(async p =>
        {
            if (p != null) await Launcher.OpenAsync(p.ToString());
        });

        public static ICommand NoActionCommand { get; } = new Command(() => { });

        /// <summary>Shows the parameter as a message.</summary>
        public static ICommand ShowAlertCommand { get; } = new Command(async p =>
            await UserDialogs.Instance.NewAlertAsync(p?.ToString(), null, "OK".Translate()));

        public static ICommand GoBack { get; } = new Command(async () => await SharedStatuses.NavigationService.PopAsync());

        public static ICommand DismissPopupCommand { get; } = new Command(async () =>
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAsync();
        });

        /// <summary>The message at the end of a service's wizard, once its steps are done.</summary>
        public static Task DisplayEndOfWizardMsg()
            => UserDialogs.Instance.NewAlertAsync("The request has been completed successfully.".Translate(), null, "OK".Translate());

        public static Task DisplayNextVersionDialog()
            => UserDialogs.Instance.NewAlertAsync("This service will be available in the next version.".Translate(), null, "OK".Translate());

        /// <summary>
        /// Shows the items in a popup and gives the one chosen, or default when it is closed.
        /// itemTemplateNameProperty is the property shown for each item ("." the item itself).
        /// </summary>
        public static async Task<T> ShowSelectItemPopup<T>(string title, string cancelButtonText, IEnumerable<T> items,
            string itemTemplateNameProperty = ".", Func<string, IEnumerable<T>> searchFunction = null, string messageToShow = null)
        {
            var popup = new SelectItemPopup<T>(title, cancelButtonText, items ?? Enumerable.Empty<T>(), itemTemplateNameProperty ?? ".", searchFunction, messageToShow);
            var chosen = new TaskCompletionSource<T>();
            popup.Disappearing += (s, e) => chosen.TrySetResult(popup.SelectedItem);
            await SharedStatuses.NavigationService.PushPopupAsync(popup);
            return await chosen.Task;
        }

        /// <summary>
        /// Asks for a text until the check accepts it or the user cancels: (text, true) or
        /// (null, false).
        /// </summary>
        public static async Task<(string result, bool inputTrue)> ShowInputPopup(string title, string placeholder, string okText, Func<string, bool> isValid = null)
        {
            while (true)
            {
                var answer = await UserDialogs.Instance.PromptAsync(placeholder, title, okText, "Cancel".Translate(), placeholder, InputType.Default);
                if (!answer.Ok)
                    return (null, false);
                if (isValid == null || isValid(answer.Text))
                    return (answer.Text, true);
            }
        }

        /// <summary>A code of four digits (sent to the user to confirm a number or address).</summary>
        public static string RandomFourNumbers() => Random.Next(1000, 10000).ToString(CultureInfo.InvariantCulture);

        private static readonly Random Random = new Random();

        /// <summary>The date in the Umm al-Qura calendar, as dd/MM/yyyy.</summary>
        public static string HijriDate(DateTime? date)
        {
            if (date == null) return null;
            var calendar = new UmAlQuraCalendar();
            var d = date.Value.Date;
            if (d < calendar.MinSupportedDateTime || d > calendar.MaxSupportedDateTime) return null;
            return $"{calendar.GetDayOfMonth(d):00}/{calendar.GetMonth(d):00}/{calendar.GetYear(d):0000}";
        }

        /// <summary>Saves the bytes to a new file of the app's cache; gives its path.</summary>
        public static async Task<string> SaveFile(byte[] content, string extension)
        {
            var path = Path.Combine(FileSystem.CacheDirectory, Guid.NewGuid().ToString("N") + extension);
            using (var stream = File.Create(path))
                await stream.WriteAsync(content, 0, content.Length);
            return path;
        }

        public static Task OpenFileAction(string filePath)
            => Launcher.OpenAsync(new Uri(filePath));
    }
}
