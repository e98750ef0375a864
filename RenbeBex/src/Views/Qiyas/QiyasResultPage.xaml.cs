/*
 * Displays a result page whose XAML bindings read from the request view model instance handed in
 * by the caller.
 */
using RenbeBex.ViewModels.Qiyas;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Qiyas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QiyasResultPage : ContentPage
    {
        public QiyasResultPage(QiyasRequestPageVm qiyasRequestPageVm)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so the bindings built from the XAML resolve
            // against this view model.
            BindingContext = qiyasRequestPageVm;
        }
    }
}
