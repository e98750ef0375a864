/*
 * A Xamarin.Forms Grid whose layout comes from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.UniversityScholarship
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _UniversitiesSubmittedIn : Grid
    {
        public _UniversitiesSubmittedIn()
        {
            // Builds the child views declared in the XAML; without this call the grid stays empty.
            InitializeComponent();

        }
    }
}
