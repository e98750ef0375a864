/*
 * A StackLayout view built from XAML that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectReadonlyView : StackLayout
    {
        public _ProjectReadonlyView()
        {
            // Builds the children declared in XAML; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
