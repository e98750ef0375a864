/*
 * Xamarin.Forms page whose whole layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedSearchCriteriaView : ContentPage
    {
        public AdvancedSearchCriteriaView()
        {
            // Builds the page from XAML; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
