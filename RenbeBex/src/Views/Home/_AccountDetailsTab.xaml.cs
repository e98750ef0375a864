/*
 * Code-behind for a StackLayout whose content is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamEffects;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AccountDetailsTab : StackLayout
    {
        public _AccountDetailsTab()
        {
            // Builds the child views declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }

    }
}
