/*
 * Code-behind for a Xamarin.Forms view whose content is defined entirely in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _BasicData : ContentView
    {
        public _BasicData()
        {
            // Builds the controls declared in the XAML; named elements are unset before this runs.
            InitializeComponent();
        }
    }
}
