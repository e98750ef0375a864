/*
 * A StackLayout whose child views come entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NidSearchValidation : StackLayout
    {
        public _NidSearchValidation()
        {
            // Builds the child views from the XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}
