/*
 * Page whose WebView displays the URL passed to the constructor.
 */
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Registration {	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrintIbdaCard {
		public PrintIbdaCard (string url) {
			InitializeComponent ();
		    // Must run after InitializeComponent, which creates the XAML-named WebView.
		    WebView.Source = new UrlWebViewSource
		    {
		        Url = url

		    };
		}
	}
}
