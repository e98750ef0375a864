// Stand-in for Xamarin.Essentials' Launcher, Browser and Share: each request is recorded in DeviceRequests for the host to print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>What the app asked the device to open or share, e.g. "Launcher: https://...", oldest first.</summary>
    public static class DeviceRequests
    {
        private static readonly List<string> _all = new List<string>();
        public static IReadOnlyList<string> All { get { lock (_all) return _all.ToList(); } }
        public static event Action<string> Made;

        internal static Task Add(string request)
        {
            lock (_all) _all.Add(request);
            Made?.Invoke(request);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri) => DeviceRequests.Add("Launcher: " + uri);
        public static Task OpenAsync(Uri uri) => OpenAsync(uri?.ToString());
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => DeviceRequests.Add("Browser: " + uri);
    }

    public class ShareTextRequest
    {
        public ShareTextRequest(string text, string title) { Text = text; Title = title; }
        public string Text { get; set; }
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request) =>
            DeviceRequests.Add($"Share: {request.Title} | {request.Subject} | {request.Text} | {request.Uri}");
    }
}
