/*
 * Code-behind for a page whose content comes entirely from its compiled XAML.
 */
using RenbeBex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AboutAppView : ContentPage
	{
		public AboutAppView ()
		{
			// Builds the XAML-declared controls; without this call the page stays empty.
			InitializeComponent();
		}
	}
}
