/*
 * Holds a static event that any code can raise through OnSetUserData, passing a null sender to
 * each handler.
 */
using Acr.UserDialogs;
using Flurl.Util;
using RenbeBex.Models;
using Microsoft.AppCenter.Crashes;
using System;
using Xamarin.Forms;

namespace RenbeBex.Helpers
{
    public static class RealmVallalixExtension
    {
        public static event EventHandler setUserData;
        public static void OnSetUserData(EventArgs e)
        {
            setUserData?.Invoke(null, e);
        }

    }
}
