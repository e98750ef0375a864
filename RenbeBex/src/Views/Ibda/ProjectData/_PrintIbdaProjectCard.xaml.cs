/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ProjectData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PrintIbdaProjectCard : ContentView
	{
		public _PrintIbdaProjectCard ()
		{
			// Builds the XAML-declared elements; named children are null until this returns.
			InitializeComponent ();
		}
	}
}
