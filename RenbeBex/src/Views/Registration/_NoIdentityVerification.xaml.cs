using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    // The checked-in _NoIdentityVerification.xaml.g.cs is the build's own output for this XAML (left out of the build);
    // this holds its constructor.
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class _NoIdentityVerification : StackLayout
    {
        public _NoIdentityVerification()
        {
            InitializeComponent();
        }
    }
}
