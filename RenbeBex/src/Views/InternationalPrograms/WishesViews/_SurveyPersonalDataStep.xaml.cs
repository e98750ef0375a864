/*
 * Code-behind for a Grid view whose layout comes from XAML compiled at build time.
 */
using RenbeBex.Services.CommonContracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SurveyPersonalDataStep : Grid
    {
        public _SurveyPersonalDataStep()
        {
            // Builds the children declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
