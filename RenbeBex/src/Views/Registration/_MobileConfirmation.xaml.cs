/*
 * Code-behind for a StackLayout whose contents come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MobileConfirmation : StackLayout
    {
        public _MobileConfirmation()
        {
            // Builds the XAML-declared child views; skipping it leaves the layout empty.
            InitializeComponent();
        }
    }
}
