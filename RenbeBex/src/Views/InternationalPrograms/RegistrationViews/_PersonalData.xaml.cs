/*
 * Code-behind for a Xamarin.Forms content view whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalData : ContentView
    {
        public _PersonalData()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
