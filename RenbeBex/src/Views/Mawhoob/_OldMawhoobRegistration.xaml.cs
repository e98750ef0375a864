/*
 * A StackLayout that, when a yes/no lookup value is chosen, sets the send-button label on its
 * bound MawhoobVm view model.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.Mawhoob;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _OldMawhoobRegistration : StackLayout
    {
        public _OldMawhoobRegistration()
        {
            InitializeComponent();
        }

        private void YesNoSelection_ItemSelected(LookupValue obj)
        {
            try
            {
                // Does nothing unless the BindingContext is a MawhoobVm.
                if (BindingContext is MawhoobVm vm)
                {
                    // Id 1 gives the first label; any other Id gives the second. A null obj
                    // throws, and the empty catch discards it.
                    vm.SendButtonText = obj.Id == 1 ? "التالي" : "إرسال الطلب";
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
