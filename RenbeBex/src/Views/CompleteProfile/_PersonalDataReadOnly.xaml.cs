/*
 * Code-behind for a StackLayout whose content comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDataReadOnly : StackLayout
    {
        public _PersonalDataReadOnly()
        {
            // Builds the children declared in XAML; without this call the layout stays empty.
            InitializeComponent();
        }

    }
}
