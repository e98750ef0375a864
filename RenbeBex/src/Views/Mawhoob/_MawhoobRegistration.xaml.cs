/*
 * Grid-based registration view in which a yes/no lookup selection sets the send button label on
 * its bound MawhoobVm.
 */
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MawhoobRegistration : Grid
    {
        public _MawhoobRegistration()
        {
            InitializeComponent();
        }

        private void YesNoSelection_ItemSelected(LookupValue obj)
        {
            // Any exception, including one from a null obj, is swallowed.
            try
            {
                if (BindingContext is ViewModels.Mawhoob.MawhoobVm vm)
                {
                    // An Id of 1 picks the first label, and any other Id picks the second.
                    vm.SendButtonText = obj.Id == 1 ? "التالي" : "إرسال الطلب";
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
