/*
 * Reusable Xamarin.Forms view whose layout comes entirely from its build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExamLocationForCoordinator : ContentView
    {
        public _ExamLocationForCoordinator()
        {
            // Builds the XAML-declared controls; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
