/*
 * Code-behind for a Grid whose content is built from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : Grid
    {
        public RegistrationPage()
        {
            // Creates the child elements declared in the XAML.
            this.InitializeComponent();
        }
    }
}
