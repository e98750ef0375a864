/*
 * Grid-based view whose layout comes from a compiled XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CoursesCell : Grid
    {
        public _CoursesCell()
        {
            // Builds the children declared in the XAML; without it the grid is empty.
            InitializeComponent();
        }
    }
}
