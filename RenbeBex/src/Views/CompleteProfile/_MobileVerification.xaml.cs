/*
 * A StackLayout view whose content comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MobileVerification : StackLayout
    {
        public _MobileVerification()
        {
            // Builds the children declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
