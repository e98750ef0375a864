// Stand-in for the phone's screen and fingers: shows the visible page (and open popups and dialogs) as
// numbered text and acts on it (type, pick, tick, tap, select a list item, back, answer a dialog).
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;
using Backend;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public class Screen
    {
        private readonly List<(Element Element, string Kind, string Text)> _targets = new List<(Element, string, string)>();
        private readonly HashSet<Element> _seen = new HashSet<Element>();
        private List<Page> _shown = new List<Page>();
        private int _inItem;
        private int _sent, _requests, _opened;
        private static readonly ConditionalWeakTable<Element, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<Element, Dictionary<object, View>>();
        private static List<BindableProperty> _effectCommands;
        private static int _assembliesSeen;

        public PortalBackend Backend => Platform.Backend;
        private Screen() => (_sent, _requests) = (Backend.Sent.Count, Xamarin.Essentials.DeviceRequests.All.Count);
        public Application App => Application.Current;

        /// <summary>Starts the app (RenbeBex.App) as the phone does, on a fresh backend (unless given) and, unless
        /// <paramref name="keepStorage"/>, a phone with nothing stored; <paramref name="offline"/>: no connection.</summary>
        public static Screen Start(PortalBackend backend = null, bool offline = false, bool keepStorage = false)
        {
            Platform.Init(backend);
            if (!keepStorage) Stand.ClearStorage();
            Stand.SetNetwork(!offline);
            var screen = new Screen();
            Dispatcher.Run(() =>
            {
                var app = (Application)Activator.CreateInstance(System.Type.GetType("RenbeBex.App, RenbeBex", true));
                app.SendStart();
            }, false);
            screen.Settle();
            return screen;
        }

        /// <summary>Shows a page the caller builds (on the main thread) inside a plain Application.</summary>
        public static Screen Show(Func<Page> page, PortalBackend backend = null)
        {
            Platform.Init(backend);
            Stand.SetNetwork(true);
            var screen = new Screen();
            Dispatcher.Run(() => new Application { MainPage = page() }, false);
            screen.Settle();
            return screen;
        }

        /// <summary>The page in front: the top popup, else the top modal page, else the main page's current page.</summary>
        public Page Page => Stand.Popups().LastOrDefault() ?? Leaf(App?.NavigationProxy.ModalStack.LastOrDefault() ?? App?.MainPage);

        // ---- settling and page lifecycle -------------------------------------------------------------

        public void Settle()
        {
            for (int i = 0; i < 20; i++)
            {
                Dispatcher.Settle();
                // No renderer finishes a shown ScrollView's ScrollToAsync: finish it as one would.
                Dispatcher.Run(() => Appeared().ForEach(FinishScrolls), true);
                var now = Appeared();
                // Shown pages have a renderer: their DisplayAlert/ActionSheet/Prompt calls reach the platform.
                Dispatcher.Run(() => now.ForEach(p => p.IsPlatformEnabled = true), false);
                var gone = _shown.Where(p => !now.Contains(p)).Reverse().ToList();
                var come = now.Where(p => !_shown.Contains(p)).ToList();
                _shown = now;
                if (gone.Count == 0 && come.Count == 0) return;
                Dispatcher.Run(() => { gone.ForEach(p => p.SendDisappearing()); come.ForEach(p => p.SendAppearing()); }, false);
            }
        }

        private List<Page> Appeared()
        {
            var list = new List<Page>();
            var modal = App?.NavigationProxy.ModalStack.LastOrDefault();
            Chain(modal ?? App?.MainPage, list);
            list.AddRange(Stand.Popups());
            return list;
        }

        private static void FinishScrolls(Element e)
        {
            if (e is ScrollView s) ((IScrollViewController)s).SendScrollFinished();
            foreach (var c in ((IElementController)e).LogicalChildren) FinishScrolls(c);
        }

        private static void Chain(Page p, List<Page> list)
        {
            if (p == null) return;
            list.Add(p);
            if (p is FlyoutPage f) { Chain(f.Flyout, list); Chain(f.Detail, list); }
            else if (p is IPageContainer<Page> c) Chain(c.CurrentPage, list);
        }

        private static Page Leaf(Page p) =>
            p is FlyoutPage f ? Leaf(f.IsPresented ? f.Flyout : f.Detail) : p is IPageContainer<Page> c && c.CurrentPage != null ? Leaf(c.CurrentPage) : p;

        // ---- showing ---------------------------------------------------------------------------------

        public string Render()
        {
            _targets.Clear();
            _seen.Clear();
            var sb = new StringBuilder();
            var modal = App?.NavigationProxy.ModalStack.LastOrDefault();
            var chain = new List<Page>();
            Chain(modal ?? App?.MainPage, chain);
            var page = Leaf(modal ?? App?.MainPage);
            sb.AppendLine(page == null ? "== (no page)" : $"== {page.Title ?? ""} ({page.GetType().Name})");
            foreach (var p in chain)
            {
                if (p is TabbedPage tabs)
                    foreach (var child in tabs.Children)
                        Line(sb, 1, Number(child, "tab", child.Title) + $"tab \"{child.Title}\"" + (child == tabs.CurrentPage ? " (current)" : ""));
                foreach (var t in p.ToolbarItems) Line(sb, 1, Number(t, "toolbar", t.Text) + $"toolbar \"{t.Text}\"");
            }
            Walk(page, sb, 1);
            foreach (var popup in Stand.Popups().Reverse())
            {
                sb.AppendLine($"-- popup ({popup.GetType().Name})");
                Walk(popup, sb, 1);
            }
            if (Stand.Loading() is string loading) sb.AppendLine(loading);
            var dialogs = Stand.Dialogs().Reverse().ToList();   // the top first; those beneath wait for it
            foreach (var d in dialogs)
                sb.AppendLine("-- dialog " + (d == dialogs[0] ? "" : "(waiting) ") + d);
            foreach (var e in Platform.Errors)
                sb.AppendLine("!! " + e.GetType().Name + ": " + e.Message + " " + (Environment.GetEnvironmentVariable("HOST_TRACE") != null ? e.StackTrace : e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()));
            Platform.Errors.Clear();
            return sb.ToString();
        }

        private string Number(Element e, string kind, string text)
        {
            _targets.Add((e, kind, text));
            return $"[{_targets.Count}] ";
        }

        private static void Line(StringBuilder sb, int depth, string text) => sb.Append(' ', depth * 2).AppendLine(text);

        private void Walk(Element e, StringBuilder sb, int depth)
        {
            if (e == null || !_seen.Add(e) || e is VisualElement ve && !ve.IsVisible) return;
            var tappable = Tappable(e);
            string Tap() => tappable ? Number(e, "tap", FirstText(e)) + "tap: " + (FirstText(e) == null && FirstImage(e) is string i ? $"(image {Quote(i)}) " : "") : "";
            switch (e)
            {
                case Label l:
                    Line(sb, depth, Tap() + Quote(l.FormattedText?.ToString() ?? l.Text)); return;
                case Entry en:
                    Line(sb, depth, Number(e, "entry", en.Placeholder) + $"entry {Quote(en.Placeholder)}: {Quote(en.Text)}"); return;
                case Editor ed:
                    Line(sb, depth, Number(e, "entry", ed.Placeholder) + $"editor {Quote(ed.Placeholder)}: {Quote(ed.Text)}"); return;
                case SearchBar s:
                    Line(sb, depth, Number(e, "entry", s.Placeholder) + $"search {Quote(s.Placeholder)}: {Quote(s.Text)}"); return;
                case Picker p:
                    Line(sb, depth, Number(e, "picker", p.Title) + $"picker {Quote(p.Title)}: " + (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? Quote(p.Items[p.SelectedIndex]) : "(none)")
                        + " | " + string.Join(" | ", p.Items.Select((x, i) => $"{i} {x}"))); return;
                case DatePicker dp:
                    Line(sb, depth, Number(e, "date", null) + $"date: {dp.Date:yyyy-MM-dd}"); return;
                case TimePicker tp:
                    Line(sb, depth, Number(e, "time", null) + $"time: {tp.Time:hh\\:mm}"); return;
                case Switch sw:
                    Line(sb, depth, Number(e, "tick", null) + "switch " + (sw.IsToggled ? "on" : "off")); return;
                case Button b:
                    Line(sb, depth, Number(e, "button", b.Text) + $"button {Quote(b.Text)}" + (b.IsEnabled ? "" : " (disabled)")); return;
                case ImageButton ib:
                    Line(sb, depth, Number(e, "button", ib.AutomationId) + "button (image)"); return;
                case ActivityIndicator ai:
                    if (ai.IsRunning) Line(sb, depth, "(busy)"); return;
                case WebView w:
                    Line(sb, depth, "web " + ((w.Source as UrlWebViewSource)?.Url ?? "(html)")); return;
                case Image img when _inItem > 0:
                    var src = img.Source is FileImageSource fs ? fs.File : (img.Source as UriImageSource)?.Uri?.ToString();
                    if (src != null) Line(sb, depth, Tap() + $"image {Quote(src)}");
                    return;
                case ListView lv:
                    RenderListView(lv, sb, depth, Tap()); return;
            }
            if (Get(e, "IsChecked") is bool check && e.GetType().GetProperty("IsChecked")?.CanWrite == true)
            {
                Line(sb, depth, Number(e, "tick", null) + $"check [{(check ? "x" : " ")}] " + Quote(Get(e, "Text") as string ?? Get(e, "Content") as string ?? ""));
                return;
            }
            if (Get(e, "ItemsSource") is IEnumerable && Get(e, "ItemTemplate") is DataTemplate && !(e is Layout<View> l2 && l2.Children.Count > 0))
            {
                RenderItems(e, sb, depth, Tap());
                return;
            }
            var children = ((IElementController)e).LogicalChildren;
            if (children.Count == 0 && Get(e, "Text") is string text && !string.IsNullOrWhiteSpace(text))
            {
                Line(sb, depth, Tap() + Quote(text));
                return;
            }
            var tap = Tap();
            if (tap != "") Line(sb, depth, tap.TrimEnd());
            var inner = tap != "" ? depth + 1 : depth;
            if (e is ContentPage cp) Walk(cp.Content, sb, inner);
            foreach (var child in children.ToList()) Walk(child, sb, inner);
        }

        private void RenderListView(ListView lv, StringBuilder sb, int depth, string tap)
        {
            var items = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            Line(sb, depth, Number(lv, "list", null) + tap + $"list ({Count(lv.ItemsSource)} items)");
            if (lv.Header is View h) Walk(h, sb, depth + 1);
            int global = 0;
            if (lv.IsGroupingEnabled)
                for (int g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    // A group header template's cell is shown as a phone shows it; else the group's name.
                    if (lv.GroupHeaderTemplate != null) RenderCell(group.HeaderContent, -1, sb, depth + 1);
                    else Line(sb, depth + 1, $"group {Quote(group.Name ?? group.HeaderContent?.ToString())}");
                    global++;
                    for (int i = 0; i < group.Count; i++, global++) RenderCell(group[i], global, sb, depth + 2);
                }
            else
                for (int i = 0; i < items.Count; i++) RenderCell(items[i], i, sb, depth + 1);
            if (lv.Footer is View f) Walk(f, sb, depth + 1);
        }

        private void RenderCell(Cell cell, int index, StringBuilder sb, int depth)
        {
            var selected = cell.Parent is ListView lv && lv.SelectedItem != null && Equals(lv.SelectedItem, cell.BindingContext);
            Line(sb, depth, index < 0 ? "group:" : $"{index}:" + (selected ? " (selected)" : ""));
            switch (cell)
            {
                case ViewCell vc: _inItem++; Walk(vc.View, sb, depth + 1); _inItem--; break;
                case TextCell tc: Line(sb, depth + 1, Quote(tc.Text) + (tc.Detail != null ? " " + Quote(tc.Detail) : "")); break;
                case SwitchCell sc: Line(sb, depth + 1, Quote(sc.Text) + (sc.On ? " on" : " off")); break;
                case EntryCell ec: Line(sb, depth + 1, Quote(ec.Label) + ": " + Quote(ec.Text)); break;
            }
        }

        private void RenderItems(Element e, StringBuilder sb, int depth, string tap)
        {
            var source = ((IEnumerable)Get(e, "ItemsSource")).Cast<object>().ToList();
            Line(sb, depth, Number(e, "list", null) + tap + $"list ({source.Count} items)");
            if (Get(e, "Header") is View h) Walk(h, sb, depth + 1);
            var selected = new[] { Get(e, "SelectedItem"), Get(e, "CurrentItem") }.Where(x => x != null).ToList();
            for (int i = 0; i < source.Count; i++)
            {
                var at = Get(e, "SelectedIndex") is int si && si == i || Get(e, "Position") is int pi && pi == i || selected.Contains(source[i]);
                Line(sb, depth + 1, $"{i}:" + (at ? " (selected)" : ""));
                _inItem++;
                Walk(ItemView(e, source[i]), sb, depth + 2);
                _inItem--;
            }
            if (source.Count == 0 && Get(e, "EmptyView") is object empty) Line(sb, depth + 1, empty is View ev ? "(empty) " + FirstText(ev) : "(empty) " + empty);
            if (Get(e, "Footer") is View f) Walk(f, sb, depth + 1);
        }

        /// <summary>The view of an item of a CollectionView/CarouselView/other templated list, made once per item.</summary>
        private static View ItemView(Element list, object item)
        {
            var views = ItemViews.GetOrCreateValue(list);
            if (item == null) return null;
            if (views.TryGetValue(item, out var v)) return v;
            var template = (DataTemplate)Get(list, "ItemTemplate");
            var content = (template is DataTemplateSelector sel ? sel.SelectTemplate(item, list) : template).CreateContent();
            v = content as View ?? (content as ViewCell)?.View;
            if (v == null) return null;
            v.BindingContext = item;
            v.Parent = list;
            return views[item] = v;
        }

        private static int Count(IEnumerable e) => e?.Cast<object>().Count() ?? 0;
        private static string Quote(string s) => s == null ? "\"\"" : "\"" + s.Replace("\n", " ").Replace("\r", "") + "\"";

        private static string FirstText(Element e)
        {
            if (e is Label l) return l.FormattedText?.ToString() ?? l.Text;
            if (e is Button b) return b.Text;
            if (e is ContentPage cp) return FirstText(cp.Content);
            if (e == null) return null;
            foreach (var c in ((IElementController)e).LogicalChildren)
                if (!(c is VisualElement v) || v.IsVisible)
                    if (FirstText(c) is string s && s.Trim() != "") return s;
            return Get(e, "Text") as string;
        }

        private static string FirstImage(Element e) =>
            new[] { e }.Concat(Descendants(e)).OfType<Image>().Select(i => i.Source is FileImageSource f ? f.File : (i.Source as UriImageSource)?.Uri?.ToString()).FirstOrDefault(x => x != null);

        // ---- taps --------------------------------------------------------------------------------------

        private static bool Tappable(Element e) =>
            e is View v && (v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() || EffectCommand(v) != null);

        /// <summary>A tap command set by an effect (XamEffects, AiForms.Effects, the Community Toolkit's TouchEffect).</summary>
        private static (ICommand Command, object Parameter)? EffectCommand(BindableObject b)
        {
            // Read again while assemblies load: an effect's assembly loads with the first page that uses it.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (_effectCommands == null || assemblies.Length != _assembliesSeen)
                (_assembliesSeen, _effectCommands) = (assemblies.Length, assemblies
                .Where(a => a.GetName().Name is string n && (n.StartsWith("XamEffects") || n.StartsWith("AiForms") || n.StartsWith("Xamarin.CommunityToolkit")))
                .SelectMany(a => { try { return a.GetTypes(); } catch { return System.Type.EmptyTypes; } })
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => f.FieldType == typeof(BindableProperty)).Select(f => (BindableProperty)f.GetValue(null))
                .Where(p => p.ReturnType == typeof(ICommand) && !p.PropertyName.Contains("Long")).ToList());
            foreach (var p in _effectCommands)
                if (b.IsSet(p) && b.GetValue(p) is ICommand c)
                {
                    var param = p.DeclaringType.GetField(p.PropertyName + "ParameterProperty", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as BindableProperty;
                    return (c, param != null ? b.GetValue(param) : null);
                }
            return null;
        }

        private static void TapView(View v)
        {
            foreach (var g in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.SendTapped(v);
            if (EffectCommand(v) is var (c, p) && c.CanExecute(p)) c.Execute(p);
        }

        // ---- commands ----------------------------------------------------------------------------------

        /// <summary>Finds a shown element by its number, text, placeholder or x:Name.</summary>
        public Element Find(string target, string kind = null)
        {
            Render();
            var list = _targets.Where(t => kind == null || t.Kind == kind || kind == "tap" && t.Kind is "button" or "toolbar" or "tab" or "tick").ToList();
            if (int.TryParse(target, out var n))
                return n >= 1 && n <= _targets.Count ? _targets[n - 1].Element : throw new ArgumentException($"no element [{n}]");
            var hit = list.FirstOrDefault(t => string.Equals(t.Text?.Trim(), target, StringComparison.OrdinalIgnoreCase))
                      .Element ?? list.FirstOrDefault(t => t.Text?.Contains(target, StringComparison.OrdinalIgnoreCase) == true).Element;
            if (hit != null) return hit;
            foreach (var scope in new Element[] { Page }.Concat(Stand.Popups()).Where(x => x != null))
                if (scope.FindByName(target) is Element named && (kind == null || _targets.Any(t => t.Element == named))) return named;
            throw new ArgumentException($"nothing shown matches \"{target}\"" + (kind != null ? $" ({kind})" : ""));
        }

        private void Act(Action action)
        {
            Dispatcher.Run(action, false);
            Settle();
        }

        /// <summary>The element, unless it or a layout it sits in is disabled (a phone passes no touch through those).</summary>
        private static Element Enabled(string target, Element e)
        {
            for (var p = e; p != null; p = p.Parent)
                if (p is VisualElement ve && !ve.IsEnabled) throw new InvalidOperationException($"\"{target}\" is disabled");
            // A touch on a disabled element throws here, where a phone silently ignores it.
            return e;
        }

        public void Type(string target, string text)
        {
            var e = Enabled(target, Find(target));
            if (!(e is InputView || e is Picker || e is DatePicker || e is TimePicker)) throw new InvalidOperationException("not a field to type in");
            Act(() =>
            {
                // The whole text is set in one assignment, so TextChanged fires once. Typing on a
                // phone changes Text, and fires TextChanged, once per keystroke.
                Focus(e, true);
                switch (e)
                {
                    case DatePicker dp: dp.Date = DateTime.Parse(text); break;
                    case TimePicker tp: tp.Time = TimeSpan.Parse(text); break;
                    case Picker p: p.SelectedIndex = p.Items.IndexOf(text); break;
                    default: Set(e, "Text", text); break;
                }
                Focus(e, false);
            });
        }

        public void Pick(string target, int index)
        {
            var e = Enabled(target, Find(target));
            if (Get(e, "SelectedIndex") == null) throw new InvalidOperationException("not a picker");
            Act(() => Set(e, "SelectedIndex", index));
        }

        public void Tick(string target)
        {
            var e = Enabled(target, Find(target));
            if (e is View tv && Tappable(tv)) { Act(() => TapView(tv)); return; }
            var name = e is RadioButton ? null : Get(e, "IsToggled") is bool ? "IsToggled" : Get(e, "IsChecked") is bool ? "IsChecked" : throw new InvalidOperationException("nothing to tick");
            Act(() => { if (name == null) ((RadioButton)e).IsChecked = true; else Set(e, name, !(bool)Get(e, name)); });
        }

        public void Tap(string target)
        {
            var e = Enabled(target, Find(target, "tap"));
            if (e is Switch || e is RadioButton || Get(e, "IsChecked") is bool) { Tick(target); return; }
            Action tap = e switch
            {
                IButtonController b => b.SendClicked,
                ToolbarItem t => ((IMenuItemController)t).Activate,
                Page p when p.Parent is TabbedPage tp => () => tp.CurrentPage = p,
                SearchBar s => s.OnSearchButtonPressed,
                View v when Tappable(v) => () => TapView(v),
                _ => throw new InvalidOperationException("nothing to tap"),
            };
            Act(tap);
        }

        /// <summary>Taps/selects item <paramref name="index"/> of a list (for a grouped ListView: the index as shown).</summary>
        public void Item(string target, int index)
        {
            var e = Find(target, "list");
            Act(() =>
            {
                if (e is ListView lv) { lv.NotifyRowTapped(index, null); return; }
                var items = ((IEnumerable)Get(e, "ItemsSource")).Cast<object>().ToList();
                var item = items[index];
                var view = ItemView(e, item);
                if (view != null && Tappable(view)) TapView(view);
                else if (e is SelectableItemsView s && s.SelectionMode != SelectionMode.None)
                {
                    if (s.SelectionMode == SelectionMode.Multiple) s.SelectedItems.Add(item); else s.SelectedItem = item;
                }
                else if (!Set(e, "SelectedIndex", index) && !Set(e, "Position", index) && !Set(e, "SelectedItem", item))
                {
                    var inner = view == null ? null : Descendants(view).FirstOrDefault(Tappable) as View;
                    if (inner == null) throw new InvalidOperationException("the item cannot be tapped");
                    TapView(inner);
                }
            });
        }

        /// <summary>The phone's back button.</summary>
        public void Back() => Act(() =>
        {
            var popup = Stand.Popups().LastOrDefault();
            var modal = App.NavigationProxy.ModalStack.LastOrDefault();
            // When nothing handles back at the root page, nothing happens here, whereas Android
            // closes the app.
            if (popup != null) { if (!popup.SendBackButtonPressed()) Stand.PopPopup(); }
            else if (modal != null) { if (!modal.SendBackButtonPressed()) App.MainPage.Navigation.PopModalAsync(); }
            else App.MainPage.SendBackButtonPressed();
        });

        /// <summary>Answers the top dialog: one of its buttons' text, or the text for a prompt.</summary>
        public void Answer(string text)
        {
            var d = Stand.Dialogs().LastOrDefault() ?? throw new InvalidOperationException("no dialog open");
            Act(() => d.Answer(text));
        }

        public void Net(bool on) => Act(() => Stand.SetNetwork(on));

        /// <summary>The file the phone's next file pick returns (as the user choosing it in the picker).</summary>
        public void File(string path) => Xamarin.Essentials.FilePicker.NextFile = System.IO.File.Exists(path) ? Path.GetFullPath(path) : throw new ArgumentException($"no file {path}");

        /// <summary>Runs one console command and answers with the page as text (or the error).</summary>
        public string Do(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException("usage: " + Usage);
            string Rest(int i) => string.Join(' ', line.Trim().Split(' ', i + 1, StringSplitOptions.RemoveEmptyEntries).Skip(i));
            try
            {
                switch (parts[0].ToLowerInvariant())
                {
                    case "type": Type(Arg(1), parts.Length > 2 ? parts[2] : ""); break;
                    case "pick": Pick(Arg(1), int.Parse(Arg(2))); break;
                    case "tick": Tick(Arg(1)); break;
                    case "tap": Tap(Rest(1)); break;
                    case "item": Item(Arg(1), int.Parse(Arg(2))); break;
                    case "back": Back(); break;
                    case "answer": Answer(Rest(1)); break;
                    case "net": Net(Arg(1) == "on"); break;
                    case "file": File(Rest(1)); break;
                    case "show": Settle(); break;
                    default: return "usage: " + Usage + "\n";
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException || ex is FormatException)
            {
                return "?? " + ex.Message + "\n";
            }
            return Render() + News();
        }

        /// <summary>What reached the phone since the last call: the SMS and e-mails the portal sent, and what the app
        /// asked the phone to open, share or pick (Xamarin.Essentials' requests and Device.OpenUri).</summary>
        private string News()
        {
            var sb = new StringBuilder();
            lock (Backend.Sent) for (; _sent < Backend.Sent.Count; _sent++) sb.AppendLine($"-- message to {Backend.Sent[_sent].To}: {Quote(Backend.Sent[_sent].Text)}");
            var requests = Xamarin.Essentials.DeviceRequests.All;
            foreach (var r in requests.Skip(_requests).Concat(Platform.OpenedUris.Skip(_opened).Select(u => "OpenUri: " + u)))
                sb.AppendLine("-- device " + r.Replace("\r", "").Replace("\n", " "));
            (_requests, _opened) = (requests.Count, Platform.OpenedUris.Count);
            return sb.ToString();
        }

        public const string Usage = "type N text | pick N index | tick N | tap N | item N index | back | answer text | file PATH | show | net on|off | quit";

        // ---- helpers -----------------------------------------------------------------------------------

        private static IEnumerable<Element> Descendants(Element e) =>
            ((IElementController)e).LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));

        private static object Get(object o, string name)
        {
            try { return o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(o); }
            catch (AmbiguousMatchException) { return o.GetType().GetProperties().First(p => p.Name == name).GetValue(o); }
        }

        private static bool Set(object o, string name, object value)
        {
            var p = o.GetType().GetProperties().FirstOrDefault(x => x.Name == name && x.CanWrite && x.SetMethod.IsPublic);
            if (p == null) return false;
            p.SetValue(o, Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
            return true;
        }

        private static void Focus(Element e, bool on)
        {
            if (e is VisualElement v) v.SetValue(VisualElement.IsFocusedPropertyKey, on);
        }
    }
}
