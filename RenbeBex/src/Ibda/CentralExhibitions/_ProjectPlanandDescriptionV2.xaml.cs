/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.CentralExhibitions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectPlanandDescriptionV2 : ContentView
    {
        public _ProjectPlanandDescriptionV2()
        {
            // Builds the child controls from the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
