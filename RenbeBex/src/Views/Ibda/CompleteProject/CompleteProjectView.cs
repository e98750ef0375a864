/*
 * Defines a view that adds nothing to WizardContainerView beyond passing a
 * CompleteProjectParentViewModel to its base constructor.
 */
using RenbeBex.Models;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.CompleteProject
{
    public class CompleteProjectView : WizardContainerView
    {

        public CompleteProjectView(ViewModels.Ibda.CompleteProjectParentViewModel vm) : base(vm)
        {         

        }
    }


}
