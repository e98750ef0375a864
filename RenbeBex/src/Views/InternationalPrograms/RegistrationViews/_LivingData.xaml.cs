/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _LivingData : ContentView
    {
        public _LivingData()
        {
            // Builds the controls declared in the XAML; without this call the view stays empty.
            this.InitializeComponent();
        }
    }
}
