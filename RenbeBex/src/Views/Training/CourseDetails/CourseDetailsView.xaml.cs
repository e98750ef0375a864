/*
 * Shows a course-details page whose compiled XAML binds to a participation-requests view model
 * supplied by the caller.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using RenbeBex.Common;
using RenbeBex.ViewModels.Training;

namespace RenbeBex.Views.Training.CourseDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailsView : ContentPage
    {
        public CourseDetailsView(ViewModels.Training.ParticipationRequestsVm vm)
        {
            InitializeComponent();

            // Bindings declared in the XAML resolve against this caller-supplied view model.
            BindingContext = vm;
        }

    }
}
