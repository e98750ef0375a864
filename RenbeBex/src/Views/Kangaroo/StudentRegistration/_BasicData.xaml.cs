/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.Kangaroo.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _BasicData : ContentView
    {
        public _BasicData()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
