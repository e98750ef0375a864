/*
 * Code-behind for a content view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Test
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TamyouzMissedAttachments : ContentView
    {
        public _TamyouzMissedAttachments()
        {
            // Builds the XAML-defined children; without it the view stays empty.
            InitializeComponent();
        }
    }
}
