using System;
using Xamarin.Forms;

namespace RenbeBex.Views.WebViews
{
    /// <summary>A WebView whose page can call back into the app: the survey page's "return" message
    /// reaches the action registered with RegisterAction.</summary>
    public class HybridWebView : WebView
    {
        private Action<string> _action;

        public void RegisterAction(Action<string> callback) => _action = callback;

        public void Cleanup() => _action = null;

        public void InvokeAction(string data) => _action?.Invoke(data);
    }
}
