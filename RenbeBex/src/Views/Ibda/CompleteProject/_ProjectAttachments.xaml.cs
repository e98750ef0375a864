/*
 * Code-behind for a Xamarin.Forms content view whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.CompleteProject
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _ProjectAttachments : ContentView
	{
		public _ProjectAttachments()
		{
			// Builds the XAML-declared children; named elements are null until this runs.
			InitializeComponent();
		}
	}
}
