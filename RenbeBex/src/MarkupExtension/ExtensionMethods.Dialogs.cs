using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FluentValidation;

namespace RenbeBex.MarkupExtension
{
    public static partial class ExtensionMethods
    {
        /// <summary>Shows the message in the app's alert and waits until it is closed.</summary>
        public static Task NewAlertAsync(this IUserDialogs dialogs, string message, string title = null, string okText = null)
            => dialogs.AlertAsync(message, title, okText ?? TranslateExtension.Translate("OK"));

        /// <summary>
        /// Validates the data with the rule set (all rules when none is named); on failure shows
        /// every error message in one alert and answers false.
        /// </summary>
        public static bool IsDataStepValid<T>(this IValidator<T> validator, T data, string ruleSet = null)
        {
            var result = string.IsNullOrEmpty(ruleSet)
                ? validator.Validate(data)
                : validator.Validate(data, options => options.IncludeRuleSets(ruleSet));
            if (result.IsValid) return true;
            UserDialogs.Instance.NewAlertAsync(string.Join("\n", result.Errors.Select(e => e.ErrorMessage)),
                TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
            return false;
        }
    }
}
