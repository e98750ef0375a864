// Stand-in for Acr.UserDialogs: each dialog waits in UserDialogs.Open until the host answers it; loading state is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum InputType { Default, Number }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text) { Ok = ok; Text = text; }
        public bool Ok { get; }
        public string Text { get; }
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default, CancellationToken? cancelToken = null);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
        void ShowLoading(string title = null);
        void HideLoading();
    }

    /// <summary>A dialog on screen: the host prints it and answers it with Answer (a button or the typed text) or Cancel.</summary>
    public class OpenDialog : IDisposable
    {
        private readonly Action<string, bool> _complete;
        internal OpenDialog(string kind, string title, string message, string[] buttons, Action<string, bool> complete)
        {
            Kind = kind; Title = title; Message = message; _complete = complete;
            Buttons = buttons.Where(b => !string.IsNullOrEmpty(b)).ToList();
        }
        /// <summary>Alert, Confirm, Prompt or ActionSheet.</summary>
        public string Kind { get; }
        public string Title { get; }
        public string Message { get; }
        /// <summary>Confirm: [ok, cancel]; Prompt: [ok, cancel]; ActionSheet: the options, then destructive and cancel.</summary>
        public IReadOnlyList<string> Buttons { get; }
        public string Placeholder { get; internal set; }
        public InputType InputType { get; internal set; }

        /// <summary>Alert: closes it. Confirm: true when the text is the first (ok) button. Prompt: the text entered.
        /// ActionSheet: the option chosen.</summary>
        public void Answer(string buttonOrText) => Close(buttonOrText, false);
        /// <summary>The cancel button (or the dialog dismissed).</summary>
        public void Cancel() => Close(null, true);
        public void Dispose() => Cancel();

        private void Close(string text, bool cancelled)
        {
            lock (UserDialogs.OpenList) { if (!UserDialogs.OpenList.Remove(this)) return; }
            _complete(text, cancelled);
        }
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        internal static readonly List<OpenDialog> OpenList = new List<OpenDialog>();
        /// <summary>Dialogs waiting for an answer, oldest first.</summary>
        public static IReadOnlyList<OpenDialog> Open { get { lock (OpenList) return OpenList.ToList(); } }
        /// <summary>Raised when a dialog opens.</summary>
        public static event Action<OpenDialog> Opened;
        public static bool LoadingVisible { get; private set; }
        public static string LoadingTitle { get; private set; }

        private static Task<T> Show<T>(string kind, string title, string message, string[] buttons, Func<string, bool, T> result, Action<OpenDialog> setup = null)
        {
            var tcs = new TaskCompletionSource<T>();
            var dialog = new OpenDialog(kind, title, message, buttons, (text, cancelled) => tcs.TrySetResult(result(text, cancelled)));
            setup?.Invoke(dialog);
            lock (OpenList) OpenList.Add(dialog);
            Opened?.Invoke(dialog);
            return tcs.Task;
        }

        private static OpenDialog ShowAlert(string message, string title, string okText, out Task task)
        {
            OpenDialog shown = null;
            task = Show<bool>("Alert", title, message, new[] { okText ?? "Ok" }, (t, c) => true, d => shown = d);
            return shown;
        }

        public IDisposable Alert(string message, string title = null, string okText = null) => ShowAlert(message, title, okText, out _);

        /// <summary>
        /// As in every async method of this stub, cancelToken is ignored, so the task ends only
        /// when the host answers or cancels; in Acr.UserDialogs the token dismisses the dialog.
        /// </summary>
        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            ShowAlert(message, title, okText, out var task);
            return task;
        }

        public Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null) => AlertAsync(config.Message, config.Title, config.OkText, cancelToken);

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            okText = okText ?? "Ok";
            return Show("Confirm", title, message, new[] { okText, cancelText ?? "Cancel" },
                (t, c) => !c && string.Equals(t, okText, StringComparison.OrdinalIgnoreCase));
        }

        public Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default, CancellationToken? cancelToken = null)
            => Show("Prompt", title, message, new[] { okText ?? "Ok", cancelText ?? "Cancel" },
                (t, c) => new PromptResult(!c, c ? "" : t ?? ""), d => { d.Placeholder = placeholder; d.InputType = inputType; });

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
            => Show("ActionSheet", title, null, (buttons ?? new string[0]).Concat(new[] { destructive, cancel }).ToArray(),
                (t, c) => c ? cancel : t);

        /// <summary>
        /// Only records the title and visibility and shows nothing, unlike Acr.UserDialogs, which
        /// displays a loading indicator.
        /// </summary>
        public void ShowLoading(string title = null) { LoadingTitle = title; LoadingVisible = true; }

        public void HideLoading() { LoadingVisible = false; LoadingTitle = null; }
    }
}
