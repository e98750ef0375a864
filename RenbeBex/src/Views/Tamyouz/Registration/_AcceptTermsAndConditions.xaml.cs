/*
 * Whenever the binding context becomes an IbdaRegistrationVm, this Grid view gives that view model
 * a new TermsAndConditions object if it has none.
 */
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Registration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _AcceptTermsAndConditions : Grid
    {
        public _AcceptTermsAndConditions()
        {
            InitializeComponent();

            // Runs on every binding context change; contexts of any other type are ignored.
            this.BindingContextChanged += (o, e) =>
            {
                if (BindingContext is IbdaRegistrationVm vm)
                {
                    // An existing object is kept, so state set earlier is not lost.
                    if (vm.TermsAndConditions == null)
                        vm.TermsAndConditions = new Models.TermsAndConditions();
                }
            };
        }


	}
}
