/*
 * A StackLayout whose child views come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _QualificationsAndCvView : StackLayout
    {
        public _QualificationsAndCvView()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
