/*
 * Code-behind for a Grid view whose layout comes from build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalData : Grid
    {
        public _PersonalData()
        {
            // Creates the elements declared in the XAML, so call it before touching them.
            InitializeComponent();
        }
    }
}
