/*
 * Code-behind for a StackLayout whose content comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenbeBex.Views.Tamyouz.Registration{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class _TamyouzGradesData : global::Xamarin.Forms.StackLayout {
        private TamyouzRegistrationVm _viewModel;
        public _TamyouzGradesData() {
            // Builds the views declared in XAML; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
