/*
 * Code-behind for an expander panel whose content is declared in XAML that is compiled at build
 * time and loaded by the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FinancialRequestResearchDataView : ExpanderPanel
    {
    	public _FinancialRequestResearchDataView()
    	{
            // Builds the child views from the XAML, so fields named in the markup stay null until
            // this call.
            InitializeComponent();
    	}
    }
}
