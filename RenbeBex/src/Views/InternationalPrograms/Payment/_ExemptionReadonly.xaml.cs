/*
 * A Xamarin.Forms StackLayout whose content comes entirely from its paired XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExemptionReadonly : StackLayout
    {
        public _ExemptionReadonly()
        {
            // Builds the XAML-declared children; without this call the layout would stay empty.
            this.InitializeComponent();
        }
    }
}
