/*
 * Shows a compiled XAML page whose bindings read from a ProjectReadonlyDataVm handed in by the
 * caller.
 */
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectReadonlyDataView : ContentPage
    {
        public ProjectReadonlyDataView(ProjectReadonlyDataVm vm)
        {
            // Set before InitializeComponent so that the XAML bindings resolve against this view
            // model when they are created.
            BindingContext = vm;
            InitializeComponent();
        }
    }
}
