using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using RenbeBex.Enums;
using RenbeBex.BLL.Services.Parameter;
using RenbeBex.Common;
using RenbeBex.ViewModels.Training;
using RenbeBex.Views.Courses;

namespace RenbeBex.Views.Training.CourseDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailsView : ContentPage
    {
        public CourseDetailsView(ViewModels.Training.ParticipationRequestsVm vm)
        {
            InitializeComponent();

            // The buttons and the payment card bind straight to vm; the course card binds to
            // vm.Course.
            BindingContext = vm;
        }

    }
}
