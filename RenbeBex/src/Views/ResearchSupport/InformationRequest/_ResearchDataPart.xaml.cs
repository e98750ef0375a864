/*
 * Code-behind for a StackLayout declared in XAML; the constructor only builds the markup.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.InformationRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ResearchDataPart : StackLayout
    {
        public _ResearchDataPart()
        {
            // Creates the children declared in XAML; named elements stay null until this runs.
            InitializeComponent();

        }

    }
}
