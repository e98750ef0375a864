/*
 * A Xamarin.Forms page whose content comes only from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenbeBex.Ibda.CentralExhibitions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CentralExhibitionsSearch : ContentPage
	{
		public CentralExhibitionsSearch()
		{
			// Builds the controls declared in the XAML.
			InitializeComponent ();
		}
	}
}
