/*
 * Code-behind for a reusable Xamarin.Forms content view whose layout is declared in XAML.
 */
using RenbeBex.ViewModels.Kangaroo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.ParentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CompactRegistrationData : ContentView
    {
        public _CompactRegistrationData()
        {
            // Builds the controls declared in the paired XAML; without this call the view shows
            // nothing.
            InitializeComponent();
        }
    }
}
