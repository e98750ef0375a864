/*
 * Code-behind for a StackLayout whose children are declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IbdaLandingView : StackLayout
    {
        public IbdaLandingView()
        {
            // Builds the XAML-declared children; they don't exist until this runs.
            InitializeComponent();
        }  
    }
}
