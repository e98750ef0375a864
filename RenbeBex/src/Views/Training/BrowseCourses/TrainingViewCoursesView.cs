/*
 * Shows a course-browsing page by passing its view model to the wizard container base.
 */
using RenbeBex.ViewModels.Training;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
namespace RenbeBex.Views.Training.BrowseCourses
{
    public partial class TrainingViewCoursesView : WizardContainerView
    {
        /// <summary>
        /// Parameterless construction builds a view model from -1 and chains here, so both paths
        /// reach base(vm).
        /// </summary>
        public TrainingViewCoursesView() : this(new TrainingViewCoursesVm(-1)) { }

        public TrainingViewCoursesView(TrainingViewCoursesVm vm)
            : base(vm)
        {
        }
    }
}
