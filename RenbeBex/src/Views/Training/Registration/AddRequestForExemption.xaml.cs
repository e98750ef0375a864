/*
 * Page for adding an exemption request during training registration, built with or without a
 * registration view model.
 */
using RenbeBex.Common;
using RenbeBex.ViewModels.Training;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRequestForExemption : ContentPage
    {
        public AddRequestForExemption()
        {
            InitializeComponent();
        }

        public AddRequestForExemption(TrainingRegistrationVm vm)
        {
            InitializeComponent();
            // Only this constructor sets a binding context, so XAML bindings resolve against the
            // supplied view model.
            BindingContext = vm;
        }
    }
}
