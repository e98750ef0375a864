/*
 * Code-behind for a StackLayout whose XAML markup is precompiled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _PoliciesStep : StackLayout
	{
		public _PoliciesStep()
		{
			// Builds the child views declared in the markup.
			InitializeComponent ();
		}
	}
}
