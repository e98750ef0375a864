/*
 * Code-behind for a XAML content view; its markup is compiled ahead of time and loaded on
 * construction.
 */
namespace RenbeBex.Ibda.CentralExhibitions
{
    using RenbeBex.MarkupExtension;
    using RenbeBex.UserControls;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectDataTabView : ContentView
    {
        public _ProjectDataTabView()
        {
            // Builds the elements declared in XAML, so named elements are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
