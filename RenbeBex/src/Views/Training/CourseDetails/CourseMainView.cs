/*
 * Wraps a CourseDetailsWithPaymentViewModel in the wizard container view, creating a fresh model
 * when none is passed in.
 */
using RenbeBex.ViewModels.Training;

namespace RenbeBex.Views.Training.CourseDetails
{
    public class CourseMainView : Service.WizardContainerView
    {
        public CourseMainView() : base(new CourseDetailsWithPaymentViewModel())
        {

        }
        public CourseMainView(CourseDetailsWithPaymentViewModel model) : base(model)
        {

        }
    }
}
