using RenbeBex.Services;
using Xamarin.Forms;

namespace RenbeBex.Views.WebViews.Payment
{
    /// <summary>The payment gateway's page of a session, shown modally; it closes itself when the page
    /// reports the service's payment as done (the caller reloads the bill when it disappears).</summary>
    public class HybridWebViewPage : ContentPage
    {
        public HybridWebViewPage(SessionResult session, ServiceVariable service)
        {
            var web = new HybridWebView { Source = session.Url };
            web.RegisterAction(data =>
            {
                if (data == service.PaymentDoneAction)
                    Device.BeginInvokeOnMainThread(async () => await Navigation.PopModalAsync());
            });
            Content = web;
        }
    }
}
