// The e-portfolio's jobs (issue 10), each through the profile tabs page and the views and editors it opens,
// on the host's platform and the backend stand-in. Buttons are clicked as the phone does (IButtonController);
// dialogs are answered with their first (ok) button.
using System.Reflection;
using System.Windows.Input;
using Backend;
using Host;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.CompleteProfile;
using RenbeBex.Views.CompleteProfile.Tabs;
using Xamarin.Forms;
using Xunit;

namespace RenbeBex.Tests.Profile
{
    public partial class ProfileJobsTests : IDisposable
    {
        /// <summary>Closes what a test leaves open (the popup stack outlives the app).</summary>
        public void Dispose() { while (Stand.Popups().Any()) { Stand.PopPopup(); S?.Settle(); } }

        const long Uid = 1;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        Screen S; PortalBackend B;
        _CompleteProfileTabs Tabs => SharedStatuses.CompleteProfileTabsContainer;

        /// <summary>The signed-in student (Users row 1) on home, who taps "ePortfolio"; the agreement approved unless said.</summary>
        void Open(bool agreed = true, Action<PortalBackend> seed = null)
        {
            B = new PortalBackend();
            if (agreed) B.Store.Insert("ProfileAgreements", new JObject { ["UserID"] = Uid, ["IsAgreementApproved"] = true });
            seed?.Invoke(B);
            while (Stand.Popups().Any()) Stand.PopPopup(); // left by another part's test
            S = AppFixture.SignedIn(backend: B);
            S.Tap("ePortfolio");
            Ok();
        }

        void Run(Func<Task> action) { Dispatcher.Run(async () => await action()); S.Settle(); Ok(); }
        void Run(Action action) { Dispatcher.Run(action); S.Settle(); Ok(); }
        /// <summary>Answers every open dialog with its first button (OK / yes).</summary>
        void Ok() { for (int i = 0; i < 10 && Stand.Dialogs().Any(); i++) S.Answer(Stand.Dialogs().Last().Buttons[0]); }
        T Show<T>(T view) where T : View { Run(() => Tabs.NavigateToView(view)); return view; }
        static object Get(object o, string name) => (object)o.GetType().GetField(name, All)?.GetValue(o) ?? o.GetType().GetProperty(name, All).GetValue(o);
        void Click(object view, string button) => Run(() => ((IButtonController)Get(view, button)).SendClicked());
        void Call(object o, string handler) => Run(() => o.GetType().GetMethod(handler, All).Invoke(o, new object[] { null, EventArgs.Empty }));
        void Exec(object o, string command, object parameter = null) => Run(() => ((ICommand)Get(o, command)).Execute(parameter));
        void Tap(params string[] texts) { foreach (var text in texts) { S.Tap(text); Ok(); } }
        /// <summary>The dashboard tab, then its tile.</summary>
        void Dashboard(string tile) { Run(() => { var h = (RenbeBex.UserControls.ToggleImageButton)Tabs.FindByName("DashboardTabHeader"); h.TapCommand.Execute(h.CommandParameter); }); Tap(tile); }
        /// <summary>"Additional Info", then its list's row.</summary>
        void Additional(int row) { Tap("Additional Info"); S.Item(System.Text.RegularExpressions.Regex.Match(S.Render(), @"\[(\d+)\] list").Groups[1].Value, row); Ok(); }
        T Shown<T>() => (T)(object)Tabs.FindByName<Layout<View>>("ContentArea").Children.Last();
        T Top<T>() where T : class => S.Page as T ?? throw new Xunit.Sdk.XunitException("on top: " + S.Page?.GetType().Name + "\n" + string.Join("\n", B.Calls.TakeLast(4)) + "\n" + Platform.Errors.LastOrDefault());
        List<JObject> Rows(string table) => B.Store.Table(table).Where(r => (long?)r["UserID"] == Uid).ToList();
        JObject Seed(string table, object row) { var o = JObject.FromObject(row); o["UserID"] = Uid; B.Store.Insert(table, o); return o; }
        static LookupValue L(int id, string name = null) => new LookupValue { Id = id, Name = name ?? id.ToString() };
    }
}
