/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SupportRequestView : Xamarin.Forms.ContentPage
    {
        public SupportRequestView()
        {
            // Builds the XAML-declared controls, which exist only after this call.
            InitializeComponent();
        }
    }
}
