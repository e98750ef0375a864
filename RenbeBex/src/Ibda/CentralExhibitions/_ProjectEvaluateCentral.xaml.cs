/*
 * A reusable Xamarin.Forms content view whose layout comes entirely from its compiled XAML markup.
 */
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.CentralExhibitions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectEvaluateCentral: ContentView
    {
        public _ProjectEvaluateCentral()
        {
            // Builds the child elements declared in the XAML before the view is displayed.
            InitializeComponent();
        }
    }
}
