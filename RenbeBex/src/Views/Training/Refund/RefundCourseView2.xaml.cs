/*
 * A refund page whose XAML controls bind to the view model supplied by the caller.
 */
using RenbeBex.ViewModels.Training;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Refund
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefundCourseView2 : ContentPage
    {
        public RefundCourseView2(CourseDetailsWithPaymentViewModel vm)
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against this view model.
            BindingContext = vm;
        }
    }
}
