/*
 * A StackLayout whose XAML layout is compiled at build time; its constructor only loads the child
 * views declared in markup.
 */
namespace RenbeBex.Views.Tamyouz.Registration {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _TamyouzPersonalDataReadOnly : Xamarin.Forms.StackLayout {
        public _TamyouzPersonalDataReadOnly() {
            // Creates the XAML-declared children, so named elements must not be used before this
            // call.
            this.InitializeComponent();
        }
    }
}
