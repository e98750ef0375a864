/*
 * Builds a XAML-compiled page whose bindings all resolve against a view model supplied by the
 * caller.
 */
using RenbeBex.ViewModels.Qiyas;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Qiyas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QiyasVerificationCodePage : ContentPage
    {
        public QiyasVerificationCodePage(QiyasRequestPageVm qiyasRequestPageVm)
        {
            InitializeComponent();
            // Set after InitializeComponent; the caller's instance is used directly, so this page
            // shares its state.
            BindingContext = qiyasRequestPageVm;
        }
    }
}
