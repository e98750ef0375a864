/*
 * Shows a compiled XAML page bound to a view model that the caller supplies.
 */
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArbitratorProjects : ContentPage
    {
        public ArbitratorProjects(ArbitratorProjectsVm vm)
        {
            InitializeComponent();
            // Child elements without their own context inherit this view model for their bindings.
            BindingContext = vm;
        }
    }
}
