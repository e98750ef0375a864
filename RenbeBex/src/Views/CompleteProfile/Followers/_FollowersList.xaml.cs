/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time and
 * loaded when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followers {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _FollowersList : global::Xamarin.Forms.ContentView {
        
        public _FollowersList() {
            // Builds the child elements declared in the paired XAML; without this call the view
            // stays empty.
            this.InitializeComponent();
        }
    }
}
