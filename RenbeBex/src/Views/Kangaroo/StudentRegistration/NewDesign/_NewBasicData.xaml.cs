/*
 * Code-behind for a XAML-defined content view whose constructor only loads its compiled layout.
 */
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NewBasicData : ContentView
    {
        public _NewBasicData()
        {
            // Builds the elements declared in the paired XAML; named elements stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
