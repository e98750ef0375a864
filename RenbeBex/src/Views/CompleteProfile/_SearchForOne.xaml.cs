/*
 * Code-behind for a StackLayout view whose children are defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SearchForOne : StackLayout
    {
        public _SearchForOne()
        {
            // Builds the XAML-defined children, which do not exist until this runs.
            InitializeComponent();
        }
    }
}
