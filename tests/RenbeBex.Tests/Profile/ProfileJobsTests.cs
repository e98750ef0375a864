// The e-portfolio's jobs, each from the start: the seed student (stubs/Backend/data/Users.json) signed in,
// the "ePortfolio" tab, then taps, typing and choices as a user makes them. Staff-written records come
// from the profile seed files (data/Profile*.json, DegreeResults.json, profile-exam-register.json).
using System.Text.RegularExpressions;
using Host;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenbeBex.Tests.Profile
{
    public partial class ProfileJobsTests
    {
        Screen S;

        /// <summary>The seed student (or the seed user named) on the ePortfolio tab, the user agreement accepted unless said.</summary>
        void Open(bool accept = true, string user = AppFixture.SeedUser)
        {
            S = AppFixture.SignedIn(user);
            Do("show", "tap ePortfolio");
            if (accept) Do("tap Acceptance");
        }

        /// <summary>Host commands, plus "type Placeholder: text", "choose Picker: option" (the picker's list, then
        /// the option) and "file NAME" (a file of that name chosen at the next pick), "ok" (the dialog's first button). Returns the screen.</summary>
        string Do(params string[] lines)
        {
            foreach (var line in lines)
            {
                var (verb, rest) = (line.Split(' ')[0], line.Substring(line.IndexOf(' ') + 1));
                var colon = rest.IndexOf(": ");
                try
                {
                    if (verb == "type" && colon > 0) S.Type(rest[..colon], rest[(colon + 2)..]);
                    else if (verb == "choose" && colon > 0)
                    {
                        S.Tap(rest[..colon]);
                        var m = Regex.Match(S.Render(), @"\[(\d+)\] list[\s\S]*?\n\s*(\d+):\s*\n\s*""" + Regex.Escape(rest[(colon + 2)..]) + "\"");
                        S.Item(m.Groups[1].Value, int.Parse(m.Groups[2].Value));
                    }
                    else if (verb == "ok") S.Answer(Stand.Dialogs().Last().Buttons[0]);
                    else if (verb == "file") { var f = Path.Combine(Path.GetTempPath(), rest); File.WriteAllText(f, "%PDF-1.4"); S.File(f); }
                    else if (S.Do(line) is string o && o.StartsWith("??")) throw new InvalidOperationException(o);
                }
                catch (Exception e) when (!(e is Xunit.Sdk.XunitException)) { throw new Xunit.Sdk.XunitException(line + ": " + e.Message + "\n" + S.Render()); }
            }
            return S.Render();
        }

        /// <summary>The screen shows every text.</summary>
        void Shows(params string[] texts) { var r = S.Render(); foreach (var t in texts) Assert.True(r.Contains(t), "not shown: " + t + "\n" + r); }

        List<JObject> Rows(string table) => S.Backend.Store.Table(table).Where(r => (long?)r["UserID"] == 1).ToList();
    }
}
