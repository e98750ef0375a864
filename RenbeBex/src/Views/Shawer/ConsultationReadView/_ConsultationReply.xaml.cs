/*
 * A Xamarin.Forms Frame whose content comes from its paired XAML file, compiled ahead of time.
 */
using System.Runtime.CompilerServices;
using RenbeBex.Helpers;
using RenbeBex.Views.Shawer.ConsultationReadView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.Shawer.ConsultationReadView {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ConsultationReply : Frame {
        
        public _ConsultationReply() {
            // Builds the XAML-declared children, so named elements exist only after this call
            // returns.
            this.InitializeComponent();
        }
    }
}
