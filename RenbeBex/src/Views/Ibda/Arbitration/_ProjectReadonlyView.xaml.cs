/*
 * A StackLayout whose children come from its build-time compiled XAML.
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
            // Creates the XAML-declared children; without it the layout stays empty.
            InitializeComponent();
        }
    }
}
