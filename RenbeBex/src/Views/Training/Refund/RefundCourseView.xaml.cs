/*
 * Compiled XAML page whose bindings read from the participation-requests view model its caller
 * supplies.
 */
using RenbeBex.Common;
using RenbeBex.ViewModels.Training;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Refund
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefundCourseView : ContentPage
    {
        public RefundCourseView(ParticipationRequestsVm vm)
        {
            InitializeComponent();

            // Assigned after InitializeComponent has built the controls, so the XAML bindings
            // resolve against vm.
            BindingContext = vm;
        }
    }
}
