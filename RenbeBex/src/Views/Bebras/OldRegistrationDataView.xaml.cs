/*
 * Shows a XAML-compiled page whose bindings read from the Bebras registration view model that the
 * caller passes in.
 */
using RenbeBex.ViewModels.Bebras;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldRegistrationDataView : ContentPage
    {
        public OldRegistrationDataView(BebrasRegistrationVm registerationViewModel)
        {
            // Assigned before InitializeComponent, so the XAML elements inherit this view model as
            // their binding source as they are built.
            BindingContext = registerationViewModel;
            InitializeComponent();
        }
    }
}
