/*
 * Code-behind for a Grid view whose children are declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.CourseRequirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CourseRequirementsList : Grid
    {
        public _CourseRequirementsList()
        {
            // Builds the XAML-declared children; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
