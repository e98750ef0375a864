/*
 * Code-behind for a PanCardView cover-flow carousel whose XAML markup is compiled at build time.
 */
using PanCardView;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TopCards : CoverFlowView
    {
        public _TopCards()
        {
            // Loads the XAML-declared content into this view.
            InitializeComponent();
        }
    }
}
