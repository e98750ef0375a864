/*
 * Code-behind for a StackLayout whose child views are declared in compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _ProgramDetails : StackLayout
	{
		public _ProgramDetails()
		{
			// Builds the XAML-declared children into this layout.
			InitializeComponent();
		}
	}
}
