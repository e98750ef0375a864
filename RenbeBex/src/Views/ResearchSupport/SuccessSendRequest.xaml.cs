/*
 * A StackLayout whose content is defined in its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessSendRequest : StackLayout
    {
        public SuccessSendRequest()
        {
            // Builds the XAML-defined children; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
