/*
 * Code-behind for a Grid whose content is declared in XAML and compiled at build time.
 */
using Xamanimation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SurveySchoolDataStep : Grid
    {
        public _SurveySchoolDataStep()
        {
            // Loads the XAML-declared children; the Grid stays empty until this call runs.
            InitializeComponent();
        }
    }
}
