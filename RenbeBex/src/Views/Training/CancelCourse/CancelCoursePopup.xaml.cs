/*
 * Popup page that binds its compiled XAML to whichever of two view models is passed at
 * construction, so the same markup serves both callers.
 */
using RenbeBex.ViewModels.Training;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.CancelCourse
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelCoursePopup : PopupPage
    {
        public CancelCoursePopup(ParticipationRequestsVm vm)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so the bindings declared in the XAML resolve
            // against this view model.
            this.BindingContext = vm;
        }
        public CancelCoursePopup(CourseDetailsWithPaymentViewModel vm)
        {
            InitializeComponent();
            this.BindingContext = vm;
        }
    }
}
