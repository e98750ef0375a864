/*
 * Code-behind for a Frame whose content is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.ConsultationReadView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ConsultationData : Frame
    {
        public _ConsultationData()
        {
            // Builds the children declared in the matching XAML; without this call the frame stays
            // empty.
            InitializeComponent();
        }
    }
}
