/*
 * Code-behind for the registration submit page: the given view model becomes the binding context
 * before the XAML is loaded, so bindings resolve against it from the start.
 */
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitRegistrationView : ContentPage
    {
        public SubmitRegistrationView(SubmitRegistrationViewModel vm)
        {
            BindingContext = vm;
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
        }
    }
}
