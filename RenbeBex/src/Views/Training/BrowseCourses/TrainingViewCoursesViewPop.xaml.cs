/*
 * Popup page built on WizardContainerViewPopup, giving its base constructor a
 * CoursesRealocationVm.
 */
using RenbeBex.ViewModels.Training;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    public partial class TrainingViewCoursesViewPop: Service.WizardContainerViewPopup
    {
        /// <summary>
        /// The view model goes straight to the base, with no setup of its own.
        /// </summary>
        public TrainingViewCoursesViewPop(CoursesRealocationVm vm) : base(vm)
        {
        }
    }
}
