/*
 * Code-behind for a Xamarin.Forms view whose content is defined entirely in its XAML, compiled at
 * build time.
 */
using RenbeBex.ViewModels.Training;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CoursesDetailsStepForAllocation : ContentView
    {
        public _CoursesDetailsStepForAllocation()
        {
            // Builds the controls declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
