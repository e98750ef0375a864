/*
 * Xamarin.Forms page for an exemption request, built from compiled XAML, and optionally bound to a
 * supplied view model.
 */
using RenbeBex.ViewModels.Training;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewRequestForExemption : ContentPage
    {
        public ViewRequestForExemption()
        {
            InitializeComponent();
        }
        public ViewRequestForExemption(ViewExemptRequestVm vm)
        {
            InitializeComponent();
            // Set after InitializeComponent, so the bindings declared in XAML resolve against this
            // view model.
            BindingContext = vm;
        }
    }
}
