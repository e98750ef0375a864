/*
 * Code-behind for a Xamarin.Forms page whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.AcountTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountDataView : ContentPage
    {
        public AccountDataView()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // call.
            InitializeComponent();
        }
    }
}
