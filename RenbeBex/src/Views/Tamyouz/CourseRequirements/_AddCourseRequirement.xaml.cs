/*
 * A Grid-based view whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.CourseRequirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddCourseRequirement : Grid
    {
        public _AddCourseRequirement()
        {
            // Builds the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
