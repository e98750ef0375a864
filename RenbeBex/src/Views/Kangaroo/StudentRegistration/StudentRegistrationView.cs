/*
 * Student registration view whose behavior comes entirely from the wizard container base class.
 */
using RenbeBex.Views.Service;

namespace RenbeBex.Views.Kangaroo.StudentRegistration
{
    using Xamarin.Forms;
    using ViewModels.Kangaroo;
    
    public class StudentRegistrationView : NewWizardContainerView
    {
        /// <summary>
        /// The view model is passed straight to the base constructor; nothing else is set up here.
        /// </summary>
        public StudentRegistrationView(StudentRegistrationVm vm):base(vm)
        {
            
        }
    }
}
