/*
 * A registration layout that gives its IbdaRegistrationVm binding context an empty
 * TermsAndConditions object whenever that context is set without one.
 */
using RenbeBex.Models;
using RenbeBex.ViewModels.Ibda;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AcceptTermsAndConditions : StackLayout
    {
        public _AcceptTermsAndConditions()
        {
            InitializeComponent();

            BindingContextChanged += (o, e) =>
            {
                // Other binding context types are ignored, and an existing terms object is kept,
                // so setting the context again does not replace it.
                if (BindingContext is IbdaRegistrationVm vm && vm.TermsAndConditions == null)
                {
                    vm.TermsAndConditions = new TermsAndConditions();
                }
            };
        }
    }
}
