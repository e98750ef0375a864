/*
 * A StackLayout view whose children are declared in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Localization;
using RenbeBex.CustomRender;
using RenbeBex.UserControls;

namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SaudiMotherData : StackLayout
    {
        public _SaudiMotherData()
        {
            // Builds the XAML-declared children; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
