/*
 * Code-behind for a Grid whose layout comes from paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CoursesDetailsStep : Grid
    {

        public _CoursesDetailsStep()
        {
            // Loads the paired XAML into this grid, which must happen before its named elements
            // are used.
            InitializeComponent();
        }

    }
}
