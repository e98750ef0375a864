/*
 * Code-behind for a view derived from ExpanderPanel, with its XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ResearchDataView : ExpanderPanel
    {
        public _ResearchDataView()
        {
            // Builds the elements declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
