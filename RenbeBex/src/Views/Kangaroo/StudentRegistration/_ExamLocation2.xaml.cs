/*
 * Code-behind for a reusable Xamarin.Forms view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExamLocation2 : ContentView
    {
        public _ExamLocation2()
        {
            // Loads the XAML-defined controls; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
