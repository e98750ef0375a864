/*
 * Code-behind for a StackLayout whose content is defined entirely by its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.Comments {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddReplyBox : StackLayout {
        public _AddReplyBox() {
            // Builds the child views declared in the paired XAML; without this call the layout
            // stays empty.
            InitializeComponent();
        }
    }
}
