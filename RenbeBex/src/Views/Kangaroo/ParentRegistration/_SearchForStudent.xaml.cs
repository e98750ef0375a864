/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.ParentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SearchForStudent : ContentView
    {
        public _SearchForStudent()
        {
            // Builds the elements declared in the paired XAML.
            InitializeComponent();
        }
    }
}
