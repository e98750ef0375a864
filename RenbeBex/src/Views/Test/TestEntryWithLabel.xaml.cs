/*
 * Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Test
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestEntryWithLabel : ContentView
	{
		public TestEntryWithLabel ()
		{
			// Creates the XAML-declared children, which exist only after this call.
			InitializeComponent ();
		}
	}
}
