/*
 * Code-behind for a StackLayout whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ServiceConditions : StackLayout
    {
        public _ServiceConditions()
        {
            // Loads the paired XAML; its named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
