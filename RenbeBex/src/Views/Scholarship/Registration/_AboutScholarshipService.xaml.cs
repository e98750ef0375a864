/*
 * Code-behind for a Grid view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AboutScholarshipService : Grid
    {
        public _AboutScholarshipService()
        {
            // Builds the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
