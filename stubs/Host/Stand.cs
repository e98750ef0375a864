// The host's view of the other stand-ins: Rg.Plugins.Popup's stack, Acr.UserDialogs' open dialogs and
// loading state, Xamarin.Essentials' connectivity.
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Host
{
    public static class Stand
    {
        /// <summary>Open popups, bottom first.</summary>
        public static IReadOnlyList<Page> Popups() => PopupNavigation.Instance.PopupStack.Cast<Page>().ToList();

        public static void PopPopup() => PopupNavigation.Instance.PopAsync();

        /// <summary>Open dialogs, bottom first.</summary>
        public static IReadOnlyList<OpenDialog> Dialogs() => UserDialogs.Open;

        public static string Describe(OpenDialog d) =>
            $"{d.Kind}: " + (d.Title != null ? $"\"{d.Title}\" " : "") + (d.Message != null ? $"\"{d.Message}\" " : "")
            + (d.Kind == "Prompt" ? $"(text: {d.Placeholder}) " : "") + "buttons: " + string.Join(" | ", d.Buttons);

        public static string Loading() => UserDialogs.LoadingVisible ? $"(loading {UserDialogs.LoadingTitle})" : null;

        public static void Answer(OpenDialog d, string text) => d.Answer(text);

        /// <summary>What Xamarin.Essentials' Connectivity reports: Internet, or None.</summary>
        public static void SetNetwork(bool on) => Connectivity.NetworkAccess = on ? NetworkAccess.Internet : NetworkAccess.None;

        /// <summary>A fresh phone: no preferences or secure storage kept.</summary>
        public static void ClearStorage()
        {
            Preferences.Clear();
            SecureStorage.RemoveAll();
        }
    }
}
