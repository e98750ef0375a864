/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Sofraa.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _EducationalInfoStep2 : ContentView
    {
        public _EducationalInfoStep2 ()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent ();
        }
    }
}
