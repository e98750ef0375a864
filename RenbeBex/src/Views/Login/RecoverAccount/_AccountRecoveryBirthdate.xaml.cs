/*
 * Code-behind for a StackLayout whose child views are declared in XAML that is compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.RecoverAccount {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AccountRecoveryBirthdate : StackLayout {
        public _AccountRecoveryBirthdate() {
            // Builds the XAML-declared children; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
