/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;   
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _GuardianData : ContentView
    {
        public _GuardianData ()
        {
            // Builds the controls declared in XAML; without this call the view stays empty.
            InitializeComponent ();
        }
    }
}
