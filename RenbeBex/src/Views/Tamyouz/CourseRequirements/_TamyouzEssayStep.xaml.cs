/*
 * Code-behind for a Grid whose children and layout are declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.CourseRequirements
{

    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class _TamyouzEssayStep : Grid
    {
        public _TamyouzEssayStep()
        {
            // Builds the XAML-declared content; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
