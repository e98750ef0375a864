/*
 * Xamarin.Forms page built from compiled XAML, with an appearing override whose body runs no code.
 */
using RenbeBex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.WebViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ContentPage
    {
        int count = 1;
        public TestPage()
        {
            // Creates the controls declared in the page's XAML markup.
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
        }
    }
}
