/*
 * Code-behind for a Grid whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SurveyStepOne : Grid
    {
        public _SurveyStepOne()
        {
            // Builds the child views declared in the markup; without it the grid stays empty.
            InitializeComponent();
        }
    }
}
