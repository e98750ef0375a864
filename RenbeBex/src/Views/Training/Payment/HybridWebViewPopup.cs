using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using RenbeBex.Services;
using Xamarin.Forms;

namespace RenbeBex.Views.WebViews.Payment
{
    /// <summary>What the payment call sends: the service, the payer and the item billed.</summary>
    public class InvoiceDataModel
    {
        public long ServicesID { get; set; }
        public long UserId { get; set; }
        public long? SystemUniqueID { get; set; }
    }

    /// <summary>The payment session the portal opens for an invoice.</summary>
    public class SessionResult
    {
        public string SessionId { get; set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// Shows the session's payment page. The page reports the end of payment by navigating to an
    /// address holding the service's PaymentDoneAction; the popup then raises OnPaymentDone and closes.
    /// </summary>
    public class HybridWebViewPopup : PopupPage
    {
        public event Action OnPaymentDone;

        public HybridWebViewPopup(SessionResult session, ServiceVariable service)
        {
            var web = new WebView { Source = session?.Url, VerticalOptions = LayoutOptions.FillAndExpand };
            web.Navigating += async (s, e) =>
            {
                if (e.Url == null || !e.Url.Contains(service.PaymentDoneAction)) return;
                e.Cancel = true;
                OnPaymentDone?.Invoke();
                await PopupNavigation.Instance.RemovePageAsync(this);
            };
            Content = web;
        }
    }
}
