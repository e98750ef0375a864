/*
 * Compiled XAML page with two constructors, each of which takes a different view model and sets it
 * as the binding context before the XAML controls are built.
 */
using RenbeBex.Common;
using RenbeBex.ViewModels.Kangaroo;
using RenbeBex.Services.Kangaroo.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamanimation;

namespace RenbeBex.Views.Kangaroo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewRegistrationDataView : ContentPage
    {
        public NewRegistrationDataView(KangarooViewViewModel viewModel)
        {
            // The context is assigned before InitializeComponent, so the XAML bindings attach to
            // this view model as the controls are created.
            this.BindingContext = viewModel;
            InitializeComponent();
        }
        public NewRegistrationDataView(RegistrationsToExamViewModel oldRegistration)
        {
            // Same ordering as the first constructor.
            BindingContext = oldRegistration;
            InitializeComponent();
        }
    }
}
