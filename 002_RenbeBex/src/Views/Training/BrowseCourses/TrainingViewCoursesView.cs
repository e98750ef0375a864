using RenbeBex.ViewModels.Training;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.ViewModels.Applications;
using RenbeBex.ViewModels.Application;
using Xamarin.Essentials;
namespace RenbeBex.Views.Training.BrowseCourses
{
    /// <summary>
    /// Adds no behavior; layout and logic come from WizardContainerView and the view model.
    /// </summary>
    public class TrainingViewCoursesView : WizardContainerView
    {
        /// <summary>
        /// Only accepts a TrainingViewCoursesVm.
        /// </summary>
        public TrainingViewCoursesView(TrainingViewCoursesVm vm)
            : base(vm)
        {
        }
    }
}
