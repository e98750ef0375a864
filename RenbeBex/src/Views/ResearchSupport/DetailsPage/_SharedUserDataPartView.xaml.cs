/*
 * Code-behind for an ExpanderPanel whose content is declared in XAML that is compiled ahead of
 * time.
 */
using RenbeBex.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SharedUserDataPartView : ExpanderPanel
    {
        public _SharedUserDataPartView()
        {
            // Builds the XAML-declared elements; named children stay null until this runs.
            InitializeComponent();
        }
    }
}
