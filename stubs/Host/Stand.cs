// The host's view of the other stand-ins (Rg.Plugins.Popup's stack, Acr.UserDialogs' open dialogs,
// Xamarin.Essentials' connectivity).
using System.Collections;
using System.Reflection;
using Xamarin.Forms;

namespace Host
{
    public static class Stand
    {
        private static Type T(string name) => Type.GetType(name);
        private static object Static(string type, string member) =>
            T(type)?.GetProperty(member, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
            ?? T(type)?.GetField(member, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);

        /// <summary>Open popups, bottom first.</summary>
        public static IReadOnlyList<Page> Popups() =>
            ((Static("Rg.Plugins.Popup.Services.PopupNavigation, Rg.Plugins.Popup", "Instance") is object nav
                ? nav.GetType().GetProperty("PopupStack")?.GetValue(nav) as IEnumerable : null)?.Cast<Page>() ?? Enumerable.Empty<Page>()).ToList();

        public static void PopPopup()
        {
            var nav = Static("Rg.Plugins.Popup.Services.PopupNavigation, Rg.Plugins.Popup", "Instance");
            var pop = nav.GetType().GetMethods().First(m => m.Name == "PopAsync");
            pop.Invoke(nav, pop.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : true).ToArray());
        }

        /// <summary>Open dialogs, bottom first.</summary>
        public static IReadOnlyList<object> Dialogs() =>
            ((Static("Acr.UserDialogs.UserDialogs, Acr.UserDialogs", "Open") as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>()).ToList();

        public static string Describe(object dialog)
        {
            var parts = dialog.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => (p.Name, Value: p.GetValue(dialog)))
                .Where(p => p.Value is string s && s != "" || p.Value is IEnumerable<string>)
                .Select(p => p.Value is string s ? $"{p.Name}=\"{s}\"" : $"{p.Name}=[{string.Join(" | ", (IEnumerable<string>)p.Value)}]");
            return $"({dialog.GetType().Name}) " + string.Join(" ", parts);
        }

        public static void Answer(object dialog, string text) =>
            dialog.GetType().GetMethod("Answer", new[] { typeof(string) }).Invoke(dialog, new object[] { text });

        /// <summary>What Xamarin.Essentials' Connectivity reports: Internet, or None.</summary>
        public static void SetNetwork(bool on)
        {
            var c = T("Xamarin.Essentials.Connectivity, Xamarin.Essentials");
            var access = T("Xamarin.Essentials.NetworkAccess, Xamarin.Essentials");
            var p = c?.GetProperty("NetworkAccess", BindingFlags.Public | BindingFlags.Static);
            if (p?.SetMethod != null) p.SetValue(null, Enum.Parse(access, on ? "Internet" : "None"));
        }
    }
}
