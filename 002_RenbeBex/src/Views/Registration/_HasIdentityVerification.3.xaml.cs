using RenbeBex.CustomRender;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    public partial class _HasIdentityVerification : StackLayout
    {
    }
}
