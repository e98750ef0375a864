/*
 * A Xamarin.Forms content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.Volunteers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _FieldsData : ContentView
    {
        public _FieldsData()
        {
            // Loads the controls declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
