/*
 * Code-behind for a StackLayout whose child views are declared in its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.Registration {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddConsultationDetails : StackLayout {
        public _AddConsultationDetails() {
            // Builds the XAML-declared children; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
