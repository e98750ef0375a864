/*
 * Code-behind for a Grid view whose XAML-defined layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _EducationalData : Grid
	{
		public _EducationalData()
		{
			InitializeComponent();
		}
	}
}
