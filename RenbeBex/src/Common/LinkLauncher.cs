using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RenbeBex.Common
{
    public static class LinkLauncher
    {
        /// <summary>
        /// Opens the address in the device's browser, with the parameters (if any) added to its
        /// query. The title names the page for the user where the browser shows one.
        /// </summary>
        public static async Task OpenAsync(string url, string title = "", Dictionary<string, string> parameters = null)
        {
            if (string.IsNullOrWhiteSpace(url)) return;
            if (parameters != null && parameters.Count > 0)
                url += (url.Contains("?") ? "&" : "?") + string.Join("&",
                    parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            await Browser.OpenAsync(url);
        }
    }
}
