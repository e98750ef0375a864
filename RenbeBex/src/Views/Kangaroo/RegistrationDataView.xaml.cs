/*
 * Code-behind for a Xamarin.Forms page that shows registration data, bound either to a supplied
 * KangarooViewViewModel or to a new one loaded from an earlier registration.
 */
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.ViewModels.Kangaroo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationDataView : ContentPage
    {
        public RegistrationDataView(KangarooViewViewModel viewModel)
        {
            BindingContext = viewModel;
            InitializeComponent();
        }

        public RegistrationDataView(RegistrationsToExamViewModel oldRegistration)
        {
            // The XAML binds a KangarooViewViewModel (CurrentRegistration and its commands), so the registration is shown through one.
            var viewModel = new KangarooViewViewModel();
            // Constructors cannot await, so loading starts without waiting and the page is bound
            // before it finishes.
            _ = viewModel.InitializeDataAsync(oldRegistration);
            BindingContext = viewModel;
            this.InitializeComponent();
        }
    }
}
