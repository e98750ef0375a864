/*
 * Shows a compiled XAML page whose bindings read from the view model passed in by the caller.
 */
using RenbeBex.ViewModels.Tamyouz;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.ExemptFeeRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddExemptRequest : ContentPage
    {
        public AddExemptRequest(ExemptRequestViewModel model)
        {
            try
            {
                InitializeComponent();

                // The bindings declared in the XAML resolve against this model once it is
                // assigned.
                BindingContext = model;
            }
            catch (System.Exception)
            {
            }
        }
    }
}
