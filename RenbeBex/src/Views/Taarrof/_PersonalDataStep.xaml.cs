/*
 * A Xamarin.Forms view that, whenever its binding context becomes a NominationBaseVm, gives that
 * view model an empty PersonalData object if it has none.
 */
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDataStep : ContentView
    {
        public _PersonalDataStep()
        {
            InitializeComponent();
            BindingContextChanged += (o, e) =>
            {
                if (BindingContext is NominationBaseVm vm)
                {
                    // Only a null PersonalData is replaced, so setting the same view model again
                    // keeps any values already entered.
                    if (vm.PersonalData == null)
                    {
                        vm.PersonalData = new Models.Taarrof.PersonalData();
                    }
                }
            };
        }
    }
}
