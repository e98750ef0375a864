/*
 * Xamarin.Forms content view whose constructor only loads its XAML layout, compiled at build time.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Sofraa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileHintView : ContentView
    {
        public FileHintView()
        {
            // Builds the XAML elements; named child elements are null until this call.
            InitializeComponent();
        }
    }
}
