/*
 * Compiled XAML content view with no behavior beyond loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _NewStudentSchool : ContentView
	{
		public _NewStudentSchool()
		{
			// Must run first so fields for XAML-named elements are set.
			InitializeComponent();
		}
	}
}
