/*
 * Backs a build-time-compiled XAML content view whose constructor only loads its markup.
 */
namespace RenbeBex.Views.Bebras.StudentRegistration
{
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class _NewBasicData : global::Xamarin.Forms.ContentView
	{
		public _NewBasicData()
		{
			// Named XAML elements stay null until this runs.
			InitializeComponent();
		}
	}
}
