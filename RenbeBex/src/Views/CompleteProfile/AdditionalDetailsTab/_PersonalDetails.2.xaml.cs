/*
 * Code-behind for a compiled XAML content view; it only loads its markup in the constructor and
 * adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.AdditionalDetailsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDetails : ContentView
    {
        public _PersonalDetails()
        {
            InitializeComponent();
        }
    }
}
