/*
 * Code-behind for a compiled-XAML view that derives from ExpanderPanel and takes its layout from
 * the paired XAML.
 */
using Xamarin.Forms.Xaml;
namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ConsultationReadView : ExpanderPanel
    {
        public _ConsultationReadView()
        {
            // Builds the children defined in the XAML, so named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
