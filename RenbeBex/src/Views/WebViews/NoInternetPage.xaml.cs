/*
 * Code-behind for a page with no logic of its own; the constructor only builds its XAML content.
 */
using RenbeBex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.WebViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetPage : ContentPage
    {
        public NoInternetPage()
        {
            InitializeComponent();
        }
    }
}
