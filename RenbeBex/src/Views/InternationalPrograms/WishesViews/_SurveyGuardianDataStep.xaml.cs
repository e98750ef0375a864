/*
 * Code-behind for a Grid whose layout is defined in compiled XAML and has no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.WishesViews {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SurveyGuardianDataStep : Xamarin.Forms.Grid {
        
        public _SurveyGuardianDataStep() {
            // Builds the child views declared in the XAML; without this call the grid stays empty.
            this.InitializeComponent();
        }
    }
}
