/*
 * Code-behind for a stack layout whose child views are declared in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.SaudiMother
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalData : StackLayout
    {
        public _PersonalData()
        {
            // Builds the XAML-declared children, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
