using RenbeBex.UserControls;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TamyouzEducationalData : StackLayout
    {
    }
}
