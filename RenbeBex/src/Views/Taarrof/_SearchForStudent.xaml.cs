/*
 * Code-behind for a StackLayout whose XAML is compiled at build time and which adds no logic.
 */
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SearchForStudent : StackLayout
    {
        public _SearchForStudent()
        {
            // Builds the children declared in the XAML; they don't exist before this call.
            InitializeComponent();
        }
    }
}
