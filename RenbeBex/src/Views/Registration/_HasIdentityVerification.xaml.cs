/*
 * Code-behind for a StackLayout whose contents are defined in its compiled XAML markup.
 */
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _HasIdentityVerification : StackLayout
    {
        public _HasIdentityVerification()
        {
            // Builds the children declared in the XAML; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
