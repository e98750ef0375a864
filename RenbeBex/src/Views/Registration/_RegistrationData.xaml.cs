using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    // The checked-in _RegistrationData.xaml.g.cs is the build's own output for this XAML (left out of the build);
    // this holds its constructor.
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class _RegistrationData : StackLayout
    {
        public _RegistrationData()
        {
            InitializeComponent();
        }
    }
}
