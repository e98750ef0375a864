/*
 * Code-behind for a reusable Xamarin.Forms view whose layout comes only from its compiled XAML
 * markup.
 */
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExamLocation : ContentView
    {
        public _ExamLocation()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
