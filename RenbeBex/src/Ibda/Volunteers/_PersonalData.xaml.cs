/*
 * Xamarin.Forms content view whose layout comes from its XAML, compiled at build time.
 */
using RenbeBex.CustomRender;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.Volunteers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalData : ContentView
    {
        public _PersonalData()
        {
            // Builds the XAML-declared controls; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
