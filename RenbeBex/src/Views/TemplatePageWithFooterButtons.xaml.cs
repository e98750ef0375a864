/*
 * Builds a XAML-compiled content page whose bindings read from the registration view model passed
 * to its constructor.
 */
using RenbeBex.ViewModels.Bebras;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemplatePageWithFooterButtons : ContentPage
    {
        public TemplatePageWithFooterButtons(BebrasRegistrationVm registerationViewModel)
        {
            InitializeComponent();
            // Child elements declared in the XAML inherit this context, so their bindings resolve
            // against that view model.
            base.BindingContext = registerationViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
