/*
 * Declares a Xamarin.Forms content view with build-time compiled XAML; warning 1591 (missing XML
 * docs) is suppressed.
 */
#pragma warning disable 1591

namespace RenbeBex.Views.CompleteProfile.Tabs {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class __CompleteProfileFake : global::Xamarin.Forms.ContentView {
        
        public __CompleteProfileFake() {
            // Builds the child elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
