/*
 * Backs a Xamarin.Forms content view whose whole layout comes from its XAML.
 */
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExamLocation : ContentView
    {
        public _ExamLocation()
        {
            // Loads the children declared in the XAML; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
