/*
 * Code-behind for a StackLayout step whose content is built from its compiled XAML by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Taarrof
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TermsAndConditionsStep : StackLayout
    {
        public _TermsAndConditionsStep()
        {
            InitializeComponent();
        }
    }
}
