/*
 * StackLayout code-behind whose child views are declared in XAML markup.
 */
namespace RenbeBex.Views.Training.CourseDetails {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _PaymentDetails : global::Xamarin.Forms.StackLayout {
        
        public _PaymentDetails() {
            // Creates the XAML-declared children; skipping it leaves the layout empty.
            this.InitializeComponent();
        }
    }
}
