/*
 * A Xamarin.Forms content view with no logic of its own; its layout comes from XAML compiled at
 * build time.
 */
using Lottie.Forms;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NewExamLocation : ContentView
    {
        public _NewExamLocation()
        {
            // Builds the elements declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
