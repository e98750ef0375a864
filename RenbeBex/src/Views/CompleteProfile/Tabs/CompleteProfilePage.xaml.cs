/*
 * Code-behind for a Xamarin.Forms page whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompleteProfilePage : ContentPage
    {
        public CompleteProfilePage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
