/*
 * Code-behind for a Grid whose content comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AcceptTerms : Grid
    {
        public _AcceptTerms()
        {
            // Loads the children declared in the XAML.
            this.InitializeComponent();
        }
    }
}
