/*
 * Code-behind for a StackLayout whose child views are defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeBex.CustomRender;
using RenbeBex.Behaviors;

namespace RenbeBex.Views.Taarrof
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _MotherInfo : StackLayout
    {
		public _MotherInfo ()
		{
			// Builds the XAML children; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
