/*
 * A StackLayout view whose markup is compiled ahead of time and whose constructor only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _InvoiceDetails : global::Xamarin.Forms.StackLayout {
        
        public _InvoiceDetails() {
            // Loads the paired XAML; without this call the layout has no children.
            InitializeComponent();
        }
    }
}
