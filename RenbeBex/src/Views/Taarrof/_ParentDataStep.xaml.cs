/*
 * XAML-compiled layout that, when its binding context becomes a NominationBaseVm without guardian
 * data, gives that view model new guardian and mother records.
 */
using RenbeBex.Models.Taarrof;
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ParentDataStep : StackLayout
    {
        public _ParentDataStep()
        {
            InitializeComponent();

            BindingContextChanged += (o, e) =>
            {
                var vm = BindingContext as NominationBaseVm;
                // Only GuardianInfo is checked, so a missing GuardianInfo also replaces any
                // existing MotherInfo.
                if (vm != null && vm.GuardianInfo == null)
                {
                    vm.GuardianInfo = new GuardianInfo();
                    vm.MotherInfo = new MotherInfo();
                }
            };
        }
    }
}
