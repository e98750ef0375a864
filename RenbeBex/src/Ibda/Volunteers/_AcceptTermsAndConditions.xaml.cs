/*
 * StackLayout view whose contents come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.Volunteers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AcceptTermsAndConditions : StackLayout
    {
        public _AcceptTermsAndConditions()
        {
            // Creates the children declared in the XAML.
            InitializeComponent();
        }
    }
}
