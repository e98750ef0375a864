/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Sofraa.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalInfoStep : ContentView
    {
        public _PersonalInfoStep()
        {
            // Builds the XAML-declared elements, which the view lacks until this call returns.
            InitializeComponent();
        }
    }
}
