/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.StudentRegistration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _NewStudentSchool : ContentView
	{
        public _NewStudentSchool()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
	}
}
