using Acr.UserDialogs;
using Flurl.Util;
using RenbeBex.Resources.Strings;
using Microsoft.AppCenter.Crashes;
using RenbeBex.Services.Base;
using RenbeBex.Services.Account.Contracts;

namespace RenbeBex.Helpers
{
    public static class StringVallalixExtension
    {
        public static string TalkIfnormaliAppService(this string Error, string defaultString = "قمنا بتحديث المعلومات، حاول مجددا في وقت لاحق") {

            // The result is always two spaces followed by defaultString, whatever the receiver
            // string holds.
            return "  " + defaultString;

        }
    }
}
