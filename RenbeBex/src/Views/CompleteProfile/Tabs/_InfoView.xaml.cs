/*
 * Code-behind for a Xamarin.Forms ContentView whose layout is declared in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _InfoView : ContentView
    {
        #region Constructors
        public _InfoView()
        {
            // Builds the XAML-declared child elements; skipping it leaves the view empty.
            InitializeComponent();
        }
        #endregion
    }
}
