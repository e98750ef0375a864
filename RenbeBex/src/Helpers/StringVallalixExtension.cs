/*
 * Prefixes two spaces to a message, whatever string it is called on.
 */
using Acr.UserDialogs;
using Flurl.Util;
using Microsoft.AppCenter.Crashes;

namespace RenbeBex.Helpers
{
    public static class StringVallalixExtension
    {
        /// <summary>
        /// When no second argument is given, the result is two spaces followed by the built-in
        /// default text.
        /// </summary>
        public static string TalkIfnormaliAppService(this string Error, string defaultString = "قمنا بتحديث المعلومات، حاول مجددا في وقت لاحق") {

            return "  " + defaultString;

        }
    }
}
