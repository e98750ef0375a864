/*
 * Code-behind for a stack layout whose content is declared in XAML compiled at build time.
 */
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Winners
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IbdaWinnersView : StackLayout
    {
        public IbdaWinnersView()
        {
            // Builds the children declared in the XAML; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
