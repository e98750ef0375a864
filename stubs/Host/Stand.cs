// The host's view of the other stand-ins and of Xamarin.Forms' own dialogs: Rg.Plugins.Popup's stack, the
// dialogs open (Acr.UserDialogs' and Page.DisplayAlert/DisplayActionSheet/DisplayPromptAsync, which the
// phone's platform shows), the loading state, Xamarin.Essentials' connectivity and storage.
using System.Reflection;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>A dialog on screen. Answer: one of its buttons, or the text typed into a prompt.</summary>
    public class Dialog
    {
        internal Func<bool> IsOpen;
        public string Kind { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public IReadOnlyList<string> Buttons { get; internal set; }
        public string Placeholder { get; internal set; }
        public Action<string> Answer { get; internal set; }

        public override string ToString() =>
            $"{Kind}: " + (Title != null ? $"\"{Title}\" " : "") + (Message != null ? $"\"{Message}\" " : "")
            + (Kind == "Prompt" ? $"(text: {Placeholder}) " : "") + "buttons: " + string.Join(" | ", Buttons);
    }

    public static class Stand
    {
        private static readonly List<Dialog> Shown = new List<Dialog>();
        private static readonly object Subscriber = new object();

        internal static void Install()
        {
            UserDialogs.Opened += d => Show(new Dialog { Kind = d.Kind, Title = d.Title, Message = d.Message, Buttons = d.Buttons, Placeholder = d.Placeholder,
                Answer = d.Answer, IsOpen = () => UserDialogs.Open.Contains(d) });
        }

        /// <summary>The pages' alerts, action sheets and prompts, which the platform shows: the only messages heard
        /// at a start (the pages and view models of an earlier app no longer hear the new one's).</summary>
        private static void Listen()
        {
            var clear = typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
            clear.Invoke(clear.IsStatic ? null : MessagingCenter.Instance, null);
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Xamarin.Forms.Page.AlertSignalName, (p, a) => PageDialog(new Dialog
                { Kind = a.Accept == null ? "Alert" : "Confirm", Title = a.Title, Message = a.Message, Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList() },
                t => a.SetResult(a.Accept != null && string.Equals(t, a.Accept, StringComparison.OrdinalIgnoreCase))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Xamarin.Forms.Page.ActionSheetSignalName, (p, a) => PageDialog(new Dialog
                { Kind = "ActionSheet", Title = a.Title, Buttons = (a.Buttons ?? new string[0]).Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToList() }, a.SetResult));
            MessagingCenter.Subscribe<Page, PromptArguments>(Subscriber, Xamarin.Forms.Page.PromptSignalName, (p, a) => PageDialog(new Dialog
                { Kind = "Prompt", Title = a.Title, Message = a.Message, Placeholder = a.Placeholder, Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList() },
                t => a.SetResult(string.Equals(t, a.Cancel, StringComparison.OrdinalIgnoreCase) ? null : t)));
        }

        private static void PageDialog(Dialog d, Action<string> answer)
        {
            var open = true;
            d.IsOpen = () => open;
            d.Answer = t => { if (!open) return; open = false; answer(t); };
            Show(d);
        }

        private static void Show(Dialog d) { lock (Shown) Shown.Add(d); }

        // A fresh start has no popups: those left by an earlier run are dropped unclosed (their handlers belong to that run).
        internal static void Reset() { lock (Shown) Shown.Clear(); PopupNavigation.Instance = new PopupNavigation(); Listen(); }

        /// <summary>Open dialogs, bottom first. The phone shows one dialog at a time: one that opens while another is
        /// shown waits beneath it until that one closes, so the top (last) is the one that opened first.</summary>
        public static IReadOnlyList<Dialog> Dialogs() { lock (Shown) { Shown.RemoveAll(d => !d.IsOpen()); return Enumerable.Reverse(Shown).ToList(); } }

        /// <summary>Open popups, bottom first.</summary>
        public static IReadOnlyList<Page> Popups() => PopupNavigation.Instance.PopupStack.Cast<Page>().ToList();

        public static void PopPopup() => PopupNavigation.Instance.PopAsync();

        public static string Loading() => UserDialogs.LoadingVisible ? $"(loading {UserDialogs.LoadingTitle})" : null;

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
