/*
 * Xamarin.Forms view whose content is defined in XAML that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.CentralExhibitions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectDataTabView : ContentView
    {
        public _ProjectDataTabView()
        {
            // Builds the XAML-defined children, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
