/*
 * Code-behind for a StackLayout view whose layout comes from XAML compiled at build time.
 */
using Xamanimation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace RenbeBex.Views.Training.CourseDetails
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _CourseDetails : StackLayout
	{
		public _CourseDetails()
		{
			// Builds the children declared in the XAML, so it must run before any of them is used.
			InitializeComponent();
		}
	}
}
