/*
 * Xamarin.Forms page code-behind whose constructor only loads its XAML layout, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyRequestsView : ContentPage
    {
        public MyRequestsView()
        {
            // Without this call the page's XAML-declared controls are never created.
            InitializeComponent();
        }
    }
}
