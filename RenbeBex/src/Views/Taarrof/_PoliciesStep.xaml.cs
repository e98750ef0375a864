/*
 * Ensures that a StudentNominationVm bound to this step view has a PoliciesModel, creating an
 * empty one when it is missing.
 */
using RenbeBex.Models;
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PoliciesStep : StackLayout
    {
        public _PoliciesStep()
        {
            InitializeComponent();

            // Runs on every binding context change; other context types are ignored, and an
            // existing PoliciesModel is kept rather than replaced.
            BindingContextChanged += (o, e) =>
            {
                if (BindingContext is StudentNominationVm vm)
                {
                    if (vm.PoliciesModel == null)
                    {
                        vm.PoliciesModel = new PoliciesModel();
                    }
                }
            };
        }
    }
}
