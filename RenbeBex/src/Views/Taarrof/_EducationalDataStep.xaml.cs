/*
 * Code-behind for a XAML view that, whenever its binding context becomes a NominationBaseVm, gives
 * that view model an EducationInfo if it has none.
 */
using RenbeBex.Models.Taarrof;
using RenbeBex.ViewModels.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _EducationalDataStep : ContentView
    {
        public _EducationalDataStep ()
        {
			InitializeComponent ();
            BindingContextChanged += (o, e) =>
            {
                if (BindingContext is NominationBaseVm nominationVm)
                {
                    // Only a null value is replaced, so education data already on the view model
                    // is kept when the context is set again.
                    if (nominationVm.EducationInfo is null)
                    {
                        nominationVm.EducationInfo = new EducationInfo();
                    }
                }
            };
		}
	}
}
