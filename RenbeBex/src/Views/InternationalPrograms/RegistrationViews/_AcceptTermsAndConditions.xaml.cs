/*
 * Gives the registration view model a new TermsAndConditions object when its binding context
 * becomes an IbdaRegistrationVm that has none.
 */
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AcceptTermsAndConditions : ContentView
    {
        public _AcceptTermsAndConditions()
        {
            InitializeComponent();

            // Runs on every binding context change, not only the first.
            BindingContextChanged += (o, ac) =>
            {
                var viewModel = BindingContext as IbdaRegistrationVm;

                // A context of any other type gives null and is skipped, and an existing
                // TermsAndConditions is kept rather than replaced.
                if (viewModel != null && viewModel.TermsAndConditions == null)
                {
                    viewModel.TermsAndConditions = new Models.TermsAndConditions();
                }
            };
        }
    }
}
