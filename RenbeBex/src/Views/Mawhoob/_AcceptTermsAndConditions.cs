/*
 * A StackLayout-based view whose children come from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using XamEffects;
namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AcceptTermsAndConditions : StackLayout
    {
        public _AcceptTermsAndConditions()
        {
            // Builds the XAML-declared content; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
