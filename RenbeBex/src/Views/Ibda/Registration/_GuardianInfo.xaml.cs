/*
 * Registration view section that, whenever its binding context becomes an IbdaRegistrationVm,
 * gives that view model a new GuardianInfo if it has none.
 */
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Models.Taarrof;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _GuardianInfo : StackLayout
    {
        public _GuardianInfo()
        {
            InitializeComponent();

            this.BindingContextChanged += (o, e) =>
            {
                // Null contexts or contexts of any other type are ignored.
                if((this.BindingContext as IbdaRegistrationVm) != null)
                {
                    var BindingContext = this.BindingContext as IbdaRegistrationVm;
                    // An existing GuardianInfo is kept, so earlier guardian data is not
                    // overwritten.
                    if (BindingContext.GuardianInfo == null)
                        BindingContext.GuardianInfo = new GuardianInfo();
                }
            };
        }
    }
}
