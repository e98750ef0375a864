/*
 * Grid-based view whose content comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.UniversityScholarship
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _UniversitiesAcceptedIn : Grid
	{
		public _UniversitiesAcceptedIn ()
		{
			InitializeComponent ();
		}
	}
}
