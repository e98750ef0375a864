/*
 * Declares a wizard container view whose constructor only passes a BebrasRegistrationVm to its
 * base.
 */
using RenbeBex.ViewModels.Bebras;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.StudentRegistration
{
    public class StudentRegistrationView : NewWizardContainerView
    {
        /// <summary>
        /// The constructor accepts only this view model type, so callers cannot pass another.
        /// </summary>
        public StudentRegistrationView(BebrasRegistrationVm vm) : base(vm) { }
    }
}
