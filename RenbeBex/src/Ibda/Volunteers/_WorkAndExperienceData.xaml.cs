/*
 * Reusable Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.Volunteers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _WorkAndExperienceData : ContentView
    {
        public _WorkAndExperienceData()
        {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
